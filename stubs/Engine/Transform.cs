// Stand-in for the engine's Transform and RectTransform. World space equals screen pixels: a
// position is the parent's position plus the local one (scale and rotation only size rects).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local;
		Vector3 scale = Vector3.one;
		Vector3 euler;

		internal void CopyHierarchyFrom(Transform old)
		{
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (var c in children) c.parentTransform = this;
			local = old.local; scale = old.scale; euler = old.euler;
		}

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale
		{
			get
			{
				var p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
			}
		}
		public Vector3 localEulerAngles { get { return euler; } set { euler = value; } }
		/// <summary>
		/// Returns and sets the same local angles as localEulerAngles, so a parent's rotation is
		/// never added in. In Unity, eulerAngles is the world rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }
		public Quaternion rotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// A root transform always reports 0 here. Unity gives a root its index among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public void SetAsLastSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Add(this); } }
		public void SetAsFirstSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Insert(0, this); } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Runtime.ActivationChanged(gameObject, !was);
		}

		public bool IsChildOf(Transform p)
		{
			for (var t = this; t != null; t = t.parentTransform) if (t == p) return true;
			return false;
		}

		/// <summary>A child by name, or a path of names below this one.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
		public void Translate(Vector3 v) { position = position + v; }
		public void Rotate(Vector3 eulers) { euler = euler + eulers; }
		public void Rotate(float x, float y, float z) { euler = euler + new Vector3(x, y, z); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		/// <summary>
		/// Always centred on the transform, with pivot and anchors ignored. Unity offsets the rect
		/// by minus pivot times size and stretches it between anchors that differ.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		/// <summary>This rect in world (screen) space, its size scaled by the scales above it.</summary>
		internal Rect WorldRect
		{
			get
			{
				var s = lossyScale;
				float w = Mathf.Abs(sizeDelta.x * s.x), h = Mathf.Abs(sizeDelta.y * s.y);
				var p = position;
				return new Rect(p.x - w / 2, p.y - h / 2, w, h);
			}
		}
	}
}
