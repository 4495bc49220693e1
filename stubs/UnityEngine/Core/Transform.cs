// Stand-in for Unity's Transform/RectTransform (plain: rotation does not move children), Camera, BoxCollider, Animator and Renderer.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform> ();
		internal Vector3 lp, ls = Vector3.one, le; // local position, scale, Euler angles

		internal Transform () { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale => parentValue == null ? ls : Vector3.Scale (parentValue.lossyScale, ls);

		public Vector3 position {
			get { return parentValue == null ? lp : parentValue.position + Vector3.Scale (parentValue.lossyScale, lp); }
			set { lp = parentValue == null ? value : Divide (value - parentValue.position, parentValue.lossyScale); }
		}

		static Vector3 Divide (Vector3 a, Vector3 b) => new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		static Vector3 Wrap (Vector3 e) => new Vector3 (Mathf.Repeat (e.x, 360), Mathf.Repeat (e.y, 360), Mathf.Repeat (e.z, 360));

		public Vector3 eulerAngles {
			// Parent and local angles add axis by axis here, unlike Unity, which composes the two
			// rotations as quaternions; the results agree only for turns about one axis.
			get { return parentValue == null ? Wrap (le) : Wrap (parentValue.eulerAngles + le); }
			set { le = parentValue == null ? value : value - parentValue.eulerAngles; }
		}
		public Quaternion rotation => Quaternion.Euler (eulerAngles);

		/// <summary>
		/// Adds to the local angles only, unlike Unity, which turns the object about its own axes.
		/// </summary>
		public void Rotate (Vector3 eulers) { le += eulers; }
		public void Translate (Vector3 translation) { position += translation; }

		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS (position, rotation, lossyScale);

		public Transform parent { get { return parentValue; } set { SetParent (value, true); } }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public bool IsChildOf (Transform p) { for (Transform t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator () => children.ToArray ().GetEnumerator ();

		// worldPositionStays keeps world position, scale and rotation; else the local values stay.
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (p == parentValue || (p != null && p.IsChildOf (this)))
				return;
			Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
			bool before = go.activeInHierarchy;
			if (parentValue != null)
				parentValue.children.Remove (this);
			else
				EngineHost.roots.Remove (go);
			parentValue = p;
			if (p != null)
				p.children.Add (this);
			else
				EngineHost.roots.Add (go);
			if (worldPositionStays) {
				position = pos;
				ls = p == null ? scale : Divide (scale, p.lossyScale);
				eulerAngles = euler;
			}
			EngineHost.ActiveChanged (go, before);
		}

		List<Transform> Siblings => parentValue != null ? parentValue.children : EngineHost.roots.ConvertAll (g => g.transform);

		public int GetSiblingIndex () => Siblings.IndexOf (this);

		public void SetSiblingIndex (int index)
		{
			if (parentValue == null) {
				EngineHost.roots.Remove (go);
				EngineHost.roots.Insert (Mathf.Clamp (index, 0, EngineHost.roots.Count), go);
			} else {
				parentValue.children.Remove (this);
				parentValue.children.Insert (Mathf.Clamp (index, 0, parentValue.children.Count), this);
			}
		}

		public void SetAsLastSibling () => SetSiblingIndex (int.MaxValue);

		// A child by name, or by path "child/grandchild"; inactive ones too.
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.Find (c => c.go.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	// Every object's transform. Pivot at the center: the rect is sizeDelta around the position.
	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta { get; set; } = new Vector2 (100, 100);
		public Vector2 pivot { get; set; } = new Vector2 (0.5f, 0.5f);
		public Rect rect => new Rect (-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);

		public void SetSizeWithCurrentAnchors (Axis axis, float size)
		{
			sizeDelta = axis == Axis.Horizontal ? new Vector2 (size, sizeDelta.y) : new Vector2 (sizeDelta.x, size);
		}
	}

	public static class RectTransformUtility
	{
		// Screen space == world space here, so the camera is not needed.
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position, s = rect.lossyScale;
			// Always true, with the rect's rotation and the camera ignored, unlike Unity, which
			// projects the point onto the rect's plane.
			localPoint = new Vector2 (s.x == 0 ? 0 : (screenPoint.x - p.x) / s.x, s.y == 0 ? 0 : (screenPoint.y - p.y) / s.y);
			return true;
		}
	}

	// Screen pixels and world units are the same here: the points pass through.
	public sealed class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint (Vector3 position) => position;
	}

	public class Collider : Component
	{
		/// <summary>
		/// Fixed at true with no setter, unlike Unity, where it can be set.
		/// </summary>
		public bool enabled { get; } = true;
		public virtual Bounds bounds => new Bounds (transform.position, Vector3.zero);
	}

	// OnMouseOver/OnMouseExit go to the object whose box is under the pointer (nearest first).
	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 s = Vector3.Scale (size, transform.lossyScale);
				// Ignores rotation, unlike Unity, whose bounds enclose the rotated box.
				return new Bounds (transform.position, new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)));
			}
		}
	}

	// Plays nothing: prints the triggers it is given.
	public sealed class Animator : Behaviour
	{
		public void SetTrigger (string name)
		{
			Debug.Log ("Animator " + gameObject.name + ": trigger " + name);
		}
	}

	public class Renderer : Component
	{
		Material m;
		public Material material => m ?? (m = new Material ());
	}

	public sealed class MeshRenderer : Renderer { }
}
