// Stand-in for the engine's built-in components and assets: audio, animator, sprites and
// renderers, particles, 2D colliders, the attributes, the social API. Art and sound are blank
// placeholders with a name and a length.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>Marks the root of the UI; the player shows and hit-tests what lies under it.</summary>
	public sealed class Canvas : Behaviour { }

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays for its clip's length of real time; nothing is heard.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float level = 1;
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public bool mute, loop, playOnAwake;
		float endsAt = -1;

		public bool isPlaying { get { return clip != null && (loop ? endsAt >= 0 : Time.realtimeSinceStartup < endsAt); } }
		public void Play() { endsAt = Time.realtimeSinceStartup + (clip != null ? clip.length : 0); }
		/// <summary>
		/// Does nothing in this stub and leaves isPlaying unchanged, while Unity plays the given
		/// clip once.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { endsAt = -1; }
	}

	/// <summary>Keeps the state and parameters it is given; no clip runs.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;

		public void Play(string stateName) { state = stateName; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// The trigger stays true here until something else overwrites it, while Unity clears a
		/// trigger when a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public sealed class Sprite : Object
	{
		public readonly Texture2D texture = new Texture2D();
		public Sprite() { }
		public Sprite(string name) { this.name = name; texture.name = name; }
	}

	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
		public Bounds bounds
		{
			get
			{
				// Unity gives the world bounds of what the renderer draws; this stub uses the
				// RectTransform's world rect, or a zero-size box at the position for a plain
				// transform.
				var r = transform is RectTransform rt ? rt.WorldRect : new Rect(transform.position.x, transform.position.y, 0, 0);
				return new Bounds(new Vector3(r.center.x, r.center.y, 0), new Vector3(r.width, r.height, 0));
			}
		}
	}

	public sealed class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public bool useWorldSpace = true;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public int positionCount { get { return positions.Length; } set { SetVertexCount(value); } }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Marks a body that takes part in contacts; with gravity it falls each frame until
	/// it touches a collider that is not a trigger.</summary>
	public sealed class Rigidbody2D : Component
	{
		public float gravityScale;
		public bool isKinematic;
		internal float velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>() ?? gameObject.GetComponent<Rigidbody2D>(); } }

		/// <summary>The box in world space: the object's rect, or a point for plain transforms.</summary>
		internal virtual Rect Bounds
		{
			get
			{
				var r = transform is RectTransform rt ? rt.WorldRect : new Rect(transform.position.x, transform.position.y, 1, 1);
				return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			}
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		/// <summary>Zero means the size of the object's rect.</summary>
		public Vector2 size;

		internal override Rect Bounds
		{
			get
			{
				var r = base.Bounds;
				if (size.x <= 0 || size.y <= 0) return r;
				var s = transform.lossyScale;
				float w = Mathf.Abs(size.x * s.x), h = Mathf.Abs(size.y * s.y);
				return new Rect(r.center.x - w / 2, r.center.y - h / 2, w, h);
			}
		}
	}

	public class Collision2D
	{
		public Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}

	/// <summary>The platform's social service: nobody is signed in; reports are recorded and printed.</summary>
	public static class Social
	{
		public static readonly List<string> Reports = new List<string>();
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reports.Add("achievement " + achievementID + " " + progress);
			Console.WriteLine("Social achievement " + achievementID + " " + progress);
			if (callback != null) callback(localUser.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Reports.Add("score " + board + " " + score);
			Console.WriteLine("Social score " + board + " " + score);
			if (callback != null) callback(localUser.authenticated);
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { string userName { get; } }
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
