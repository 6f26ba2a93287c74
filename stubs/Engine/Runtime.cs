// Stand-in for the engine's player loop: lifecycle messages, frames on virtual time, coroutines,
// Invoke, deferred Destroy, 2D trigger and collision checks, and scene (re)loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Drives registered scripts one fixed-length frame at a time: Start for new scripts, one
	/// FixedUpdate plus box-overlap physics while time runs, Update, coroutine steps, due Invokes,
	/// tweens, then queued destroys and any requested reload. Static lists hold the objects,
	/// scripts, coroutines, Invokes and contacts, and LoadScene empties them before SceneBuilder
	/// runs.
	/// </summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitingOn;
	}

	/// <summary>The loop that a real engine runs: one call of Frame() is one frame.</summary>
	public static class Runtime
	{
		public const float FrameTime = 0.02f;

		internal static bool loading;
		internal static int frame;
		static int orderCounter;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool reloadPending;

		/// <summary>Builds the scene; called at start and on every Application.LoadLevel.</summary>
		public static Action SceneBuilder;
		/// <summary>Exceptions thrown by game code during frames, as the engine would log them.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		class InvokeEntry { public MonoBehaviour target; public string name; public float at; public float repeat; public int frame; }

		internal static int NextOrder() { return orderCounter++; }
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Register(MonoBehaviour mb) { scripts.Add(mb); }

		internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList(); }
		internal static IEnumerable<Component> ActiveComponents()
		{
			return ActiveObjects().SelectMany(o => o.components).Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToList();
		}
		public static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		/// <summary>Clears the world and builds the scene anew, as loading it in the engine would.</summary>
		public static void LoadScene()
		{
			foreach (var mb in scripts.ToList())
				if (!mb.destroyed && mb.awoken && mb.isActiveAndEnabled && !mb.gameObject.asset) Safe(() => Call(mb, "OnDisable"));
			// Scene objects are only marked destroyed here, so OnDestroy is not sent on a scene
			// load, unlike Unity, which sends it to each object it unloads.
			foreach (var go in objects.Where(o => !o.asset)) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.RemoveAll(o => o.destroyed);
			scripts.RemoveAll(m => m.destroyed);
			coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); touching.Clear();
			LeanTween.cancelAll();
			reloadPending = false;
			loading = true;
			try { SceneBuilder(); }
			finally { loading = false; }
			foreach (var go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		}

		internal static void RequestReload() { reloadPending = true; }

		/// <summary>Awake on first activation, then OnEnable when enabled.</summary>
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (loading) return;
			foreach (var o in go.Subtree(true).ToList())
			{
				if (!o.selfActive && o != go) continue;
				foreach (var mb in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive) { if (o.activeInHierarchy) Wake(mb); }
					else if (mb.awoken && mb.enabled)
					{
						Call(mb, "OnDisable");
						StopCoroutines(mb, c => true);
					}
				}
			}
		}

		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			var m = Messages.Pick(mb.GetType(), name, arg);
			if (m != null) Messages.Invoke(mb, m, arg);
		}

		/// <summary>Runs game code; an exception is logged and kept, and the caller goes on.</summary>
		internal static void Safe(Action a)
		{
			try { a(); }
			catch (Exception e) { Exceptions.Add(e); Debug.LogError(e.ToString()); }
		}

		/// <summary>Runs one frame of FrameTime seconds (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			frame++;
			Time.Advance(FrameTime);
			foreach (var mb in scripts.ToList())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; Safe(() => Call(mb, "Start")); }
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times per frame to keep a fixed physics rate.
			if (Time.timeScale > 0)
			{
				foreach (var mb in scripts.ToList())
					if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Safe(() => Call(mb, "FixedUpdate"));
				Physics();
			}
			foreach (var mb in scripts.ToList())
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Safe(() => Call(mb, "Update"));
			foreach (var c in coroutines.ToList())
				if (!c.done && c.resumeFrame <= frame && Time.time >= c.resumeAt && (c.waitingOn == null || c.waitingOn.done)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var e in invokes.ToList())
			{
				if (e.frame >= frame || Time.time < e.at || !invokes.Contains(e)) continue;
				if (e.target.destroyed) { invokes.Remove(e); continue; }
				if (e.repeat < 0) invokes.Remove(e); else e.at += Mathf.Max(e.repeat, 0.0001f);
				var m = Messages.Pick(e.target.GetType(), e.name, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
				else Safe(() => Messages.Invoke(e.target, m, null));
			}
			Safe(() => LeanTween.Update(Time.deltaTime, FrameTime));
			Input.EndFrame();
			foreach (var d in destroyQueue.ToList())
				if (Time.time >= d.at) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			if (reloadPending) LoadScene();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waitingOn = null;
			bool moved = false;
			try { moved = c.routine.MoveNext(); }
			catch (Exception e) { Exceptions.Add(e); Debug.LogError(e.ToString()); }
			if (!moved) { c.done = true; return; }
			c.resumeFrame = frame + 1;
			c.resumeAt = 0;
			// Any other yielded value, an IEnumerator included, just resumes next frame here,
			// whereas Unity runs a yielded IEnumerator as a nested coroutine and waits for it.
			switch (c.routine.Current)
			{
				case WaitForSeconds w: c.resumeAt = Time.time + w.seconds; break;
				case Coroutine inner: c.waitingOn = inner; c.resumeFrame = frame; break;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && !c.done && match(c)).ToList()) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, name = name, at = Time.time + time, repeat = repeat, frame = frame });
		}

		internal static void CancelInvoke(MonoBehaviour target, string name)
		{
			invokes.RemoveAll(e => e.target == target && (name == null || e.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour target, string name)
		{
			return invokes.Any(e => e.target == target && e.name == name);
		}

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add((obj, Time.time + t)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Safe(() => go.SetActive(false));
				foreach (var o in go.Subtree(true).ToList())
				{
					o.destroyed = true;
					foreach (var c in o.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
				}
				var t = go.transform;
				if (t.parentTransform != null) t.parentTransform.children.Remove(t);
				objects.RemoveAll(o => o.destroyed);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.isActiveAndEnabled) Safe(() => Call(mb, "OnDisable"));
					Forget(mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Forget(MonoBehaviour mb)
		{
			if (mb.awoken && scripts.Contains(mb)) Safe(() => Call(mb, "OnDestroy"));
			scripts.Remove(mb);
			StopCoroutines(mb, c => true);
			invokes.RemoveAll(e => e.target == mb);
		}

		/// <summary>Sends a message to every script of every live object, as the engine does for
		/// application events such as OnApplicationPause.</summary>
		public static void BroadcastAll(string message, object arg = null)
		{
			foreach (var mb in scripts.ToList())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Safe(() => Call(mb, message, arg));
		}

		/// <summary>Box overlap of every pair of enabled colliders on active objects; raises the
		/// enter and exit messages on both sides when a pair starts or stops touching.</summary>
		static void Physics()
		{
			var colliders = ActiveObjects().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
			Gravity(colliders);
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var a = colliders[i]; var b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Bounds.Overlaps(b.Bounds)) continue;
					now.Add((a, b));
				}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Contact(pair.Item1, pair.Item2, true);
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Contact(pair.Item1, pair.Item2, false);
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>Bodies with gravity fall until they rest on a solid collider below them, just
		/// touching it so that the contact is reported; one that overlaps what is below it is
		/// pushed up onto it.</summary>
		static void Gravity(List<Collider2D> colliders)
		{
			// Only a vertical fall is simulated, at a fixed 2000 units per second squared times
			// gravityScale rather than Unity's Physics2D.gravity vector.
			const float g = 2000f;
			foreach (var body in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(b => b != null && b.gravityScale > 0 && !b.isKinematic).Distinct().ToList())
			{
				var own = body.GetComponent<Collider2D>().Bounds;
				float floor = float.MinValue;
				foreach (var c in colliders)
				{
					if (c.isTrigger || c.gameObject == body.gameObject) continue;
					var r = c.Bounds;
					if (r.xMax > own.xMin && r.xMin < own.xMax && r.center.y < own.center.y) floor = Mathf.Max(floor, r.yMax);
				}
				body.velocity += g * body.gravityScale * Time.deltaTime;
				float drop = body.velocity * Time.deltaTime;
				if (own.yMin - drop <= floor)
				{
					drop = own.yMin - (floor - 0.5f);
					body.velocity = 0;
				}
				var p = body.transform.position;
				body.transform.position = new Vector3(p.x, p.y - drop, p.z);
			}
		}

		static void Contact(Collider2D a, Collider2D b, bool enter)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			// Solid contacts raise only OnCollisionEnter2D: the exit and Stay messages are never
			// sent, unlike Unity.
			if (!trigger && !enter) return;
			if (a.attachedRigidbody == null && b.attachedRigidbody == null) return;
			string message = trigger ? (enter ? "OnTriggerEnter2D" : "OnTriggerExit2D") : "OnCollisionEnter2D";

			foreach (var (self, other) in new[] { (a, b), (b, a) })
			{
				if (self.destroyed) continue;
				object arg = trigger ? (object)other : new Collision2D(other);
				foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) Safe(() => Call(mb, message, arg));
			}
		}
	}
}
