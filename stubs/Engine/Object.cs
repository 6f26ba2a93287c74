// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): hierarchy, activation, lookups, messages, Instantiate and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Cloner.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Runtime.QueueDestroy(obj, t); }
		/// <summary>
		/// An empty body in this stub, while Unity moves the object so that it survives loading
		/// another scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var c in Runtime.ActiveComponents()) if (c is T t) return t;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Runtime.ActiveComponents().Where(type.IsInstanceOfType).ToList();
			var array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		/// <summary>An asset outlives scene loads, as the engine's Resources do.</summary>
		internal bool asset;
		Transform root;

		/// <summary>
		/// This stub accepts any string, while Unity throws when a tag is set that is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get { return root; } }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			root = rect ? new RectTransform() : new Transform();
			root.Attach(this);
			Runtime.Register(this);
		}

		internal void ReplaceTransform(Transform t)
		{
			var old = root;
			t.Attach(this);
			t.CopyHierarchyFrom(old);
			components[components.IndexOf(old)] = t;
			components.RemoveAt(components.Count - 1);
			root = t;
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && !destroyed && (root.parentTransform == null || root.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Runtime.ActivationChanged(this, !was);
		}

		public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			foreach (var go in Subtree(false)) { var c = go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Subtree(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (var t = root; t != null; t = t.parentTransform)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Objects of this subtree in depth-first order; inactive ones only when asked.</summary>
		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in root.children.ToList())
				foreach (var go in child.gameObject.Subtree(includeInactive)) yield return go;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			if (typeof(T) == typeof(RectTransform))
			{
				if (!(root is RectTransform)) ReplaceTransform(new RectTransform());
				return root as T;
			}
			var c = new T();
			Messages.SerializedDefaults(c);
			c.Attach(this);
			if (c is MonoBehaviour mb && activeInHierarchy && !Runtime.loading) Runtime.Wake(mb);
			return c;
		}

		public Component AddComponent(Type type)
		{
			// Unlike the generic form, this does not special-case RectTransform: asking for one
			// attaches a second transform, while Unity replaces the object's Transform with a
			// RectTransform.
			var c = (Component)Activator.CreateInstance(type);
			Messages.SerializedDefaults(c);
			c.Attach(this);
			if (c is MonoBehaviour mb && activeInHierarchy && !Runtime.loading) Runtime.Wake(mb);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			int n = activeInHierarchy ? Messages.Deliver(this, methodName, value) : 0;
			if (n == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			int n = 0;
			foreach (var go in Subtree(false).ToList()) n += Messages.Deliver(go, methodName, parameter);
			if (n == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.Trim('/').Split('/');
				foreach (var go in Runtime.ActiveObjects())
					if (go.transform.parentTransform == null && go.name == parts[0])
					{
						var t = go.transform.Find(string.Join("/", parts.Skip(1)));
						if (parts.Length == 1) return go;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Runtime.ActiveObjects().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// An undefined tag simply finds nothing and gives null here, while Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Runtime.ActiveObjects().FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Runtime.ActiveObjects().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		internal virtual void Attach(GameObject go) { owner = go; go.components.Add(this); }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { owner.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { owner.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && !Runtime.loading && mb.awoken)
					Runtime.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly int order = Runtime.NextOrder();

		internal override void Attach(GameObject go) { base.Attach(go); Runtime.Register(this); }

		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Pick(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var args = m.GetParameters().Length == 1 ? new[] { Messages.Convert(value, m.GetParameters()[0].ParameterType) } : new object[0];
			return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Runtime.StopCoroutines(this, c => true); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Finds methods by name on a script's type chain (any access) and calls them.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return cache[(type, name)] = list.OrderBy(m => m.GetParameters().Length).ToArray();
		}

		/// <summary>The one overload a message calls: with a value the one-parameter form first.</summary>
		internal static MethodInfo Pick(Type type, string name, object value)
		{
			var all = Find(type, name);
			if (all.Length == 0) return null;
			return value != null ? all.Last() : all.First();
		}

		/// <summary>What the engine's serializer gives a new script: no serialized field is null.
		/// Strings are empty, arrays and lists empty, serializable events created.</summary>
		internal static void SerializedDefaults(Component c)
		{
			var type = c.GetType();
			if (type.Assembly == typeof(Object).Assembly) return;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					// Only public fields are filled, and a field of a serializable class of the
					// game's own is left null, while Unity's serializer also fills private
					// SerializeField fields and creates such class instances.
					if (f.IsInitOnly || f.GetValue(c) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract && (ft == typeof(UnityEngine.Events.UnityEvent) || ft.IsDefined(typeof(SerializableAttribute), false) || ft.Assembly == typeof(Object).Assembly))
						f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		/// <summary>Calls the message on each script of the object while it is still active; a
		/// receiver's exception is logged and the sender goes on, as in the engine.</summary>
		internal static int Deliver(GameObject go, string name, object value)
		{
			int n = 0;
			foreach (var c in go.components.ToList())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed || !go.activeInHierarchy) continue;
				var m = Pick(c.GetType(), name, value);
				if (m == null) continue;
				n++;
				Runtime.Safe(() => Invoke(mb, m, value));
			}
			return n;
		}

		internal static object Invoke(object target, MethodInfo m, object value)
		{
			var ps = m.GetParameters();
			try { return m.Invoke(target, ps.Length == 1 ? new[] { Convert(value, ps[0].ParameterType) } : new object[0]); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}
