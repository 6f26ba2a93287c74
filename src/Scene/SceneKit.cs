using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small builders for the shapes the scene repeats: rect nodes, panels, labels, buttons wired as
/// the inspector would wire them, prefab templates and blank art.
/// </summary>
public static class SceneKit
{
	/// <summary>Inactive holder of the prefab templates, outside the Canvas.</summary>
	public static Transform Prefabs;

	public static GameObject Node (string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		GameObject go = new GameObject (name);
		go.AddComponent<RectTransform> ();
		go.transform.SetParent (parent, false);
		RectTransform rt = (RectTransform)go.transform;
		rt.anchoredPosition = new Vector2 (x, y);
		rt.sizeDelta = new Vector2 (w, h);
		return go;
	}

	public static T Add<T> (string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100) where T : Component, new()
	{
		return Node (name, parent, x, y, w, h).AddComponent<T> ();
	}

	/// <summary>A full-screen panel with a backing image.</summary>
	public static GameObject Panel (string name, Transform parent, bool active = true)
	{
		GameObject go = Node (name, parent, 0, 0, Screen.width, Screen.height);
		go.AddComponent<Image> ();
		go.SetActive (active);
		return go;
	}

	/// <summary>A panel kept as a prefab template.</summary>
	public static GameObject Template (string name)
	{
		return Panel (name, Prefabs);
	}

	public static Text Label (Transform parent, string name, string text, float x = 0, float y = 0, float w = 800, float h = 80)
	{
		Text label = Add<Text> (name, parent, x, y, w, h);
		label.text = text;
		return label;
	}

	/// <summary>A button whose click calls method on target, as a persistent inspector call.</summary>
	public static Button Button (Transform parent, string name, string label, Object target, string method, object arg = null, float x = 0, float y = 0, float w = 500, float h = 120)
	{
		GameObject go = Node (name, parent, x, y, w, h);
		go.AddComponent<Image> ();
		Button button = go.AddComponent<Button> ();
		if (target != null)
			button.onClick.AddPersistentListener (target, method, arg);
		if (label != null)
			Label (go.transform, "Text", label, 0, 0, w, h);
		return button;
	}

	/// <summary>A button inside a prefab that reaches a public method on the Game object through
	/// a GameProxy, since a prefab cannot point at the scene.</summary>
	public static Button ProxyButton (Transform parent, string name, string label, string message, float x = 0, float y = 0, float w = 500, float h = 120)
	{
		Button button = Button (parent, name, label, null, null, null, x, y, w, h);
		GameProxy proxy = button.gameObject.AddComponent<GameProxy> ();
		button.onClick.AddPersistentListener (proxy, "ProxyMessage", message);
		return button;
	}

	/// <summary>A video player that shows its clip in the given raw image.</summary>
	public static PlayMovie Movie (RawImage image, bool loop = false)
	{
		PlayMovie movie = image.gameObject.AddComponent<PlayMovie> ();
		movie.video = image;
		movie.shouldLoop = loop;
		return movie;
	}

	public static Image Picture (Transform parent, string name, string art, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		Image image = Add<Image> (name, parent, x, y, w, h);
		image.sprite = Art (art);
		return image;
	}

	/// <summary>The game's colours, in the order the colour-blind patterns follow.</summary>
	public static readonly Color[] Palette = {
		Color.red, Color.yellow, new Color (0.5f, 1f, 0.5f, 1f), Color.blue,
		new Color (0f, 0.5f, 0.5f, 1f), new Color (0.5f, 0f, 0.5f, 1f), new Color (0f, 0.4f, 0f, 1f)
	};

	/// <summary>A colour-blind overlay that picks its pattern by colour (or by the digit in the
	/// pattern name when directly controlled).</summary>
	public static TrainAccessibility ColourPattern (Transform parent, int count, bool directlyControlled = false)
	{
		Image image = Add<Image> ("Pattern", parent, 0, 0, 60, 60);
		image.enabled = false;
		image.raycastTarget = false;
		TrainAccessibility pattern = image.gameObject.AddComponent<TrainAccessibility> ();
		pattern.isDirectlyControlled = directlyControlled;
		for (int i = 0; i < count; i++) {
			pattern.patterns.Add (Art ("Pattern " + (i + 1)));
			pattern.colors.Add (Palette [i]);
		}
		return pattern;
	}

	/// <summary>A colour-blind overlay shown with one sprite while the player is colour-blind.</summary>
	public static GeneralAccessibility Overlay (Transform parent, string pattern)
	{
		Image image = Add<Image> ("Pattern", parent, 0, 0, 60, 60);
		image.raycastTarget = false;
		GeneralAccessibility overlay = image.gameObject.AddComponent<GeneralAccessibility> ();
		overlay.spriteOverlay = Art (pattern);
		return overlay;
	}

	/// <summary>An EventTrigger entry calling method on target, as the inspector holds it.</summary>
	public static void OnPointer (GameObject go, UnityEngine.EventSystems.EventTriggerType type, Object target, string method)
	{
		UnityEngine.EventSystems.EventTrigger trigger = go.GetComponent<UnityEngine.EventSystems.EventTrigger> () ?? go.AddComponent<UnityEngine.EventSystems.EventTrigger> ();
		UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry ();
		entry.eventID = type;
		entry.callback.AddPersistentListener (target, method);
		trigger.triggers.Add (entry);
	}

	/// <summary>A box collider, and a kinematic body so that its contacts are reported.</summary>
	public static BoxCollider2D Collider (GameObject go, bool trigger, bool body = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.isTrigger = trigger;
		if (body)
			go.AddComponent<Rigidbody2D> ().isKinematic = true;
		return box;
	}

	/// <summary>Blank art: a sprite with a name.</summary>
	public static Sprite Art (string name)
	{
		return new Sprite (name);
	}

	public static Sprite[] Arts (string prefix, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites [i] = Art (prefix + i);
		return sprites;
	}

	/// <summary>A blank sound of the given length.</summary>
	public static AudioClip Sound (string name, float length = 0.5f)
	{
		return new AudioClip (name, length);
	}

	public static AudioSource Speaker (string name, Transform parent)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		return go.AddComponent<AudioSource> ();
	}
}
