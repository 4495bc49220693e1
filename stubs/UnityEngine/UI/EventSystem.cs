// Stand-in for Unity's EventSystem, its pointer events and handlers (one touch pointer, screen == world).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive () { return enabled && gameObject.activeInHierarchy; }
	}

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }

		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		GameObject pressed, click, drag, enter;

		void OnEnable () { current = this; }

		void OnDisable ()
		{
			if (current == this)
				current = null;
		}

		// Every Graphic under the point that takes raycasts, topmost (last drawn) first.
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear ();
			var hits = new List<GameObject> ();
			foreach (GameObject root in EngineHost.RootObjects ())
				Collect (root.transform, eventData.position, hits);
			// A canvas of a higher sorting order draws over the others.
			hits = hits.OrderBy (SortingOrder).ToList ();
			for (int i = hits.Count - 1; i >= 0; i--)
				raycastResults.Add (new RaycastResult { gameObject = hits [i] });
		}

		static int SortingOrder (GameObject g)
		{
			Canvas c = g.GetComponentInParent<Canvas> ();
			return c != null ? c.sortingOrder : 0;
		}

		static void Collect (Transform t, Vector2 p, List<GameObject> hits)
		{
			if (!t.gameObject.activeSelf)
				return;
			foreach (Graphic g in t.GetComponents<Graphic> ()) {
				if (!g.enabled || !g.raycastTarget)
					continue;
				Vector3 c = t.position, s = t.lossyScale;
				Rect r = ((RectTransform)t).rect;
				// The point is tested against the unrotated rect, scaled about the object's
				// position, with no camera, unlike Unity's graphic raycaster, which takes rotation
				// and the canvas camera into account.
				float x = (p.x - c.x) / s.x, y = (p.y - c.y) / s.y;
				if (x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height) {
					hits.Add (t.gameObject);
					break;
				}
			}
			for (int i = 0; i < t.childCount; i++)
				Collect (t.GetChild (i), p, hits);
		}

		// The pointer as a touch: down, drag, exit when it leaves its object, up, click on the same object.
		void Update ()
		{
			if (current != this || Input.touchCount == 0)
				return;
			var data = new PointerEventData (this) { position = Input.mousePosition };
			var results = new List<RaycastResult> ();
			RaycastAll (data, results);
			GameObject hit = results.Count > 0 ? results [0].gameObject : null;
			if (Input.GetMouseButtonDown (0)) {
				SetEnter (hit, data);
				pressed = ExecuteHierarchy<IPointerDownHandler> (hit, h => h.OnPointerDown (data)) ?? GetEventHandler<IPointerClickHandler> (hit);
				click = GetEventHandler<IPointerClickHandler> (hit);
				drag = GetEventHandler<IDragHandler> (hit);
				return;
			}
			if (Input.GetMouseButton (0)) {
				// OnDrag comes on any frame the touch moved, with no drag threshold and no begin
				// or end drag calls, unlike Unity's input modules.
				if (Input.GetTouch (0).phase == TouchPhase.Moved)
					Execute<IDragHandler> (drag, h => h.OnDrag (data));
				SetEnter (hit, data);
				return;
			}
			Execute<IPointerUpHandler> (pressed, h => h.OnPointerUp (data));
			if (click != null && click == GetEventHandler<IPointerClickHandler> (hit))
				Execute<IPointerClickHandler> (click, h => h.OnPointerClick (data));
			pressed = click = drag = null;
			SetEnter (null, data);
		}

		// Sends exit to the objects the pointer left: from the old one up to the first parent shared with the new one.
		void SetEnter (GameObject target, PointerEventData data)
		{
			// Only exit calls are sent, unlike Unity, which also sends enter calls to the objects
			// the pointer reaches.
			if (target == enter)
				return;
			for (Transform t = enter != null ? enter.transform : null; t != null; t = t.parent) {
				if (target != null && target.transform.IsChildOf (t))
					break;
				Execute<IPointerExitHandler> (t.gameObject, h => h.OnPointerExit (data));
			}
			enter = target;
		}

		static bool Execute<T> (GameObject go, System.Action<T> call) where T : class, IEventSystemHandler
		{
			if (go == null)
				return false;
			bool any = false;
			foreach (Component c in go.GetComponents<Component> ()) {
				T h = c as T;
				if (h != null && Eligible (c)) {
					call (h);
					any = true;
				}
			}
			return any;
		}

		static GameObject ExecuteHierarchy<T> (GameObject go, System.Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
				if (Execute (t.gameObject, call))
					return t.gameObject;
			return null;
		}

		static GameObject GetEventHandler<T> (GameObject go) where T : class, IEventSystemHandler
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
				foreach (Component c in t.GetComponents<Component> ())
					if (c is T && Eligible (c))
						return t.gameObject;
			return null;
		}

		static bool Eligible (Component c)
		{
			Behaviour b = c as Behaviour;
			return b == null || (b.enabled && b.gameObject.activeInHierarchy);
		}
	}
}
