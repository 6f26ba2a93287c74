// The console player that stands in for the engine's player on a device: it builds the scene,
// runs frames on virtual time and turns commands (show, tap, press, release, drag, swipe, type,
// key, wait, quit) into pointer, touch and key input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Player
	{
		readonly Dictionary<GameObject, int> pressed = new Dictionary<GameObject, int>();
		List<GameObject> hovered = new List<GameObject>();

		/// <summary>Sets the data folder and the seed, builds the scene and runs its first frame.</summary>
		public Player(Action buildScene, int seed = 1, string dataDir = null, bool online = true)
		{
			Internet.Start(online);
			Application.persistentDataPath = dataDir ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Application.persistentDataPath);
			Random.InitState(seed);
			Time.timeScale = 1;
			Input.Reset();
			Application.QuitRequested = false;
			Runtime.Exceptions.Clear();
			Debug.Errors.Clear();
			Runtime.SceneBuilder = buildScene;
			Runtime.LoadScene();
			Runtime.Frame();
		}

		public void Frames(int n) { for (int i = 0; i < n; i++) Runtime.Frame(); }
		public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / Runtime.FrameTime))); }

		/// <summary>A target: a path from a root, an object's name, or the text shown on it; the
		/// first active match, on the Canvas before elsewhere.</summary>
		public GameObject Find(string target)
		{
			if (target.Contains("/")) { var byPath = GameObject.Find(target); if (byPath != null) return byPath; }
			var ui = UiObjects().ToList();
			int hash = target.LastIndexOf('#');
			if (hash > 0 && int.TryParse(target.Substring(hash + 1), out int n))
				return ui.Concat(Runtime.ActiveObjects()).Distinct().Where(o => o.name == target.Substring(0, hash)).Skip(n - 1).FirstOrDefault();
			return ui.FirstOrDefault(o => o.name == target)
				?? ui.FirstOrDefault(o => o.GetComponent<Text>() is Text t && t.text.Trim() == target)
				?? ui.FirstOrDefault(o => o.GetComponent<Text>() is Text t && string.Equals(t.text.Trim(), target, StringComparison.OrdinalIgnoreCase))
				?? Runtime.ActiveObjects().FirstOrDefault(o => o.name == target);
		}

		GameObject Need(string target) { return Find(target) ?? throw new ArgumentException("no such target: " + target); }

		static IEnumerable<GameObject> UiObjects()
		{
			return Runtime.ActiveObjects().Where(o => o.transform.parent == null && o.GetComponent<Canvas>() != null)
				.SelectMany(o => o.Subtree(false));
		}

		/// <summary>Every active object under the Canvas, indented, with its text and marks.</summary>
		public string Show()
		{
			var sb = new StringBuilder();
			foreach (var root in Runtime.ActiveObjects().Where(o => o.transform.parent == null && o.GetComponent<Canvas>() != null))
				Describe(root, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			var text = go.GetComponent<Text>();
			if (text != null && text.enabled && text.text != "") sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
			var button = go.GetComponent<Button>();
			if (button != null) sb.Append(button.interactable && button.enabled ? " [button]" : " [button] [off]");
			var toggle = go.GetComponent<Toggle>();
			if (toggle != null) sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
			var input = go.GetComponent<InputField>();
			if (input != null) sb.Append(" [input \"").Append(input.text).Append("\"]");
			var image = go.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null) sb.Append(" [sprite ").Append(image.sprite.name).Append(']');
			if (image != null && image.enabled && image.color != Color.white) sb.Append(" [color ").Append(image.color).Append(']');
			var slider = go.GetComponent<Slider>();
			if (slider != null) sb.Append(" [slider ").Append(Number(slider.value)).Append(']');
			if (image != null && image.enabled && image.fillAmount < 1) sb.Append(" [fill ").Append(Number(image.fillAmount)).Append(']');
			var scale = go.transform.localScale;
			if (scale.x != 1 || scale.y != 1) sb.Append(" [scale ").Append(Number(scale.x)).Append(scale.y != scale.x ? "," + Number(scale.y) : "").Append(']');
			var at = go.transform.position;
			sb.Append(" @").Append(Mathf.RoundToInt(at.x)).Append(',').Append(Mathf.RoundToInt(at.y));
			sb.Append('\n');
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, sb);
		}

		static string Number(float value) { return value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture); }

		static Vector2 Center(GameObject go) { return go.transform.position; }

		/// <summary>The first object from this one upwards that takes the event.</summary>
		static GameObject Handler(GameObject go, EventTriggerType type)
		{
			for (var t = go == null ? null : go.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponents<MonoBehaviour>().Any(c => Handles(c, type))) return t.gameObject;
			return null;
		}

		static bool Handles(MonoBehaviour c, EventTriggerType type)
		{
			if (c is EventTrigger) return true;
			switch (type)
			{
				case EventTriggerType.PointerClick: return c is Button || c is Toggle || c is IPointerClickHandler;
				case EventTriggerType.PointerDown: return c is IPointerDownHandler || c is Selectable;
				case EventTriggerType.PointerUp: return c is IPointerUpHandler || c is Selectable;
				case EventTriggerType.PointerEnter: return c is IPointerEnterHandler;
				case EventTriggerType.PointerExit: return c is IPointerExitHandler;
				case EventTriggerType.Drag: return c is IDragHandler;
				default: return false;
			}
		}

		/// <summary>Runs the event on the handler's scripts; exceptions are logged as the engine's
		/// event system logs them.</summary>
		static void Raise(GameObject go, EventTriggerType type, Vector2 at)
		{
			if (go == null || !go.activeInHierarchy) return;
			var data = new PointerEventData { position = at };
			foreach (var c in go.GetComponents<MonoBehaviour>().ToList())
			{
				Runtime.Safe(() =>
				{
					if (c is EventTrigger et && et.isActiveAndEnabled) et.Raise(type, data);
					else if (type == EventTriggerType.PointerClick && c is Button b && b.isActiveAndEnabled && b.interactable) b.onClick.Invoke();
					else if (type == EventTriggerType.PointerClick && c is Toggle tg && tg.isActiveAndEnabled && tg.interactable) tg.isOn = !tg.isOn;
					else if (type == EventTriggerType.PointerClick && c is IPointerClickHandler ch) ch.OnPointerClick(data);
					else if (type == EventTriggerType.PointerDown && c is IPointerDownHandler dh) dh.OnPointerDown(data);
					else if (type == EventTriggerType.PointerUp && c is IPointerUpHandler uh) uh.OnPointerUp(data);
					else if (type == EventTriggerType.PointerEnter && c is IPointerEnterHandler eh) eh.OnPointerEnter(data);
					else if (type == EventTriggerType.PointerExit && c is IPointerExitHandler xh) xh.OnPointerExit(data);
					else if (type == EventTriggerType.Drag && c is IDragHandler gh) gh.OnDrag(data);
				});
			}
		}

		/// <summary>The topmost raycast target under the point, in drawing order.</summary>
		static GameObject HitTest(Vector2 at)
		{
			GameObject hit = null;
			foreach (var go in UiObjects())
			{
				var g = go.GetComponent<Graphic>();
				if (g != null && g.enabled && g.raycastTarget && go.transform is RectTransform rt && rt.WorldRect.Contains(at)) hit = go;
			}
			return hit;
		}

		/// <summary>Pointer enter and exit for what lies under the point, and for its parents.</summary>
		void Hover(Vector2 at)
		{
			var now = new List<GameObject>();
			for (var t = HitTest(at)?.transform; t != null; t = t.parent) now.Add(t.gameObject);
			foreach (var go in hovered.Except(now).ToList()) Raise(go, EventTriggerType.PointerExit, at);
			foreach (var go in now.Except(hovered).ToList()) Raise(go, EventTriggerType.PointerEnter, at);
			hovered = now;
		}

		public void Tap(string target) { Tap(Need(target)); }

		public void Tap(GameObject go)
		{
			Press(go);
			Release(go);
		}

		public void Press(string target) { Press(Need(target)); }

		void Press(GameObject go)
		{
			var at = Center(go);
			pressed[go] = Input.PointerDown(at);
			Raise(Handler(go, EventTriggerType.PointerDown), EventTriggerType.PointerDown, at);
			// OnMouseDown goes straight to the pressed object whenever it has a Collider2D,
			// whatever lies over it, while Unity sends it only to the collider that its raycast
			// from the camera hits under the mouse.
			if (go.GetComponent<Collider2D>() != null) go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			Runtime.Frame();
		}

		/// <summary>A finger on something that has gone since is still lifted.</summary>
		public void Release(string target)
		{
			var gone = Find(target) == null ? pressed.Keys.FirstOrDefault(g => g.name == target) : null;
			if ((object)gone == null) { Release(Need(target)); return; }
			Input.PointerUp(pressed[gone]);
			pressed.Remove(gone);
			Runtime.Frame();
		}

		void Release(GameObject go)
		{
			var at = Center(go);
			if (pressed.TryGetValue(go, out var id)) { Input.PointerUp(id); pressed.Remove(go); }
			Raise(Handler(go, EventTriggerType.PointerUp), EventTriggerType.PointerUp, at);
			// The click is raised on release even if this object never took the press, unlike
			// Unity's event system, which clicks only when the pointer goes up over the same
			// object that took the down.
			Raise(Handler(go, EventTriggerType.PointerClick), EventTriggerType.PointerClick, at);
			if (go.GetComponent<Collider2D>() != null) go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			Runtime.Frame();
		}

		/// <summary>Down on the first target, moving over each next one in small steps (raising
		/// enter and exit on what it passes, and drag on what was grabbed), up on the last.</summary>
		public void Drag(params string[] path) { Drag(path.Select(Need).ToArray()); }

		public void Drag(params GameObject[] path)
		{
			Vector2 start = Center(path[0]), end = start;
			int id = Input.PointerDown(start);
			var down = Handler(path[0], EventTriggerType.PointerDown);
			var dragged = Handler(path[0], EventTriggerType.Drag);
			Raise(down, EventTriggerType.PointerDown, start);
			// Handles and Raise have no branch for BeginDrag, EndDrag or Drop, so these three
			// reach only EventTrigger components here, whereas Unity's event system also calls
			// OnBeginDrag, OnEndDrag and OnDrop on scripts that implement those handler
			// interfaces.
			Raise(dragged, EventTriggerType.BeginDrag, start);
			Hover(start);
			Runtime.Frame();
			const int steps = 12;
			foreach (var next in path.Skip(1))
			{
				Vector2 from = end;
				end = Center(next);
				for (int i = 1; i <= steps; i++)
				{
					var at = from + (end - from) * (i / (float)steps);
					Input.PointerMove(id, at);
					Hover(at);
					Raise(dragged, EventTriggerType.Drag, at);
					Runtime.Frame();
				}
			}
			Input.PointerUp(id);
			Raise(down, EventTriggerType.PointerUp, end);
			Raise(Handler(HitTest(end), EventTriggerType.Drop), EventTriggerType.Drop, end);
			Raise(dragged, EventTriggerType.EndDrag, end);
			Hover(new Vector2(-10000, -10000));
			Runtime.Frame();
		}

		public void Swipe(string direction)
		{
			var dirs = new Dictionary<string, Vector2> { { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) }, { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) } };
			if (!dirs.TryGetValue(direction, out var d)) throw new ArgumentException("swipe up, down, left or right");
			var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			int id = Input.PointerDown(start);
			Runtime.Frame();
			for (int i = 1; i <= 8; i++) { Input.PointerMove(id, start + d * (60f * i)); Runtime.Frame(); }
			Input.PointerUp(id);
			Runtime.Frame();
		}

		public void Type(string target, string text)
		{
			var go = Need(target);
			var field = go.GetComponent<InputField>() ?? go.GetComponentInParent<InputField>() ?? go.GetComponentInChildren<InputField>() ?? throw new ArgumentException("no input field at " + target);
			field.text = text;
			field.onEndEdit.Invoke(text);
			Runtime.Frame();
		}

		public void Key(string key)
		{
			if (key != "escape") throw new ArgumentException("only key escape is known");
			Input.PressKey(KeyCode.Escape);
			Runtime.Frame();
		}

		/// <summary>Runs one command line; the text it prints is handed back. A bad command or an
		/// unknown target gives a one-line error.</summary>
		public string Do(string line)
		{
			var args = Split(line);
			if (args.Count == 0 || args[0].StartsWith("#")) return "";
			try
			{
				switch (args[0])
				{
					case "show": return Show();
					case "tap": Tap(Arg(args, 1)); break;
					case "press": Press(Arg(args, 1)); break;
					case "release": Release(Arg(args, 1)); break;
					case "drag": Arg(args, 2); Drag(args.Skip(1).ToArray()); break;
					case "swipe": Swipe(Arg(args, 1)); break;
					case "type": Type(Arg(args, 1), string.Join(" ", args.Skip(2))); break;
					case "key": Key(Arg(args, 1)); break;
					case "wait": Wait(float.Parse(Arg(args, 1), System.Globalization.CultureInfo.InvariantCulture)); break;
					case "quit": Quit(); break;
					default: return "error: unknown command " + args[0] + "\n";
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException) { return "error: " + e.Message + "\n"; }
			return "";
		}

		static string Arg(List<string> args, int i) { return i < args.Count ? args[i] : throw new ArgumentException(args[0] + " needs " + i + " argument(s)"); }

		static List<string> Split(string line)
		{
			var list = new List<string>();
			var sb = new StringBuilder();
			bool quoted = false, any = false;
			foreach (var ch in line.Trim())
			{
				if (ch == '"') { quoted = !quoted; any = true; continue; }
				if (ch == ' ' && !quoted) { if (any) list.Add(sb.ToString()); sb.Clear(); any = false; continue; }
				sb.Append(ch);
				any = true;
			}
			if (any) list.Add(sb.ToString());
			return list;
		}

		public void Quit() { Application.Quit(); }

		/// <summary>Reads commands one a line until quit or the end of the input.</summary>
		public void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!Application.QuitRequested && (line = input.ReadLine()) != null)
			{
				output.Write(Do(line));
				output.Flush();
			}
			Quit();
		}

		/// <summary>The command line: [--seed N] [--data DIR] [--offline].</summary>
		public static int Main(Action buildScene, string[] args)
		{
			int seed = 1;
			string data = null;
			bool online = true;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
				else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--offline") online = false;
			}
			new Player(buildScene, seed, data, online).Run(Console.In, Console.Out);
			return 0;
		}
	}
}
