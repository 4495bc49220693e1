// Stand-in for Unity's Input (mouse, touches, keys), fed by the host through InputHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Space = 32, Escape = 27, X = 120, Z = 122,
		UpArrow = 273, DownArrow = 274, LeftShift = 304, LeftControl = 306,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The host's side: queues input; Input.NextFrame applies it at the start of the next frame.
	public static class InputHost
	{
		public static void Press (Vector2 screenPos) { Input.queue.Add (new Input.Event { kind = 0, pos = screenPos }); }
		public static void Release () { Input.queue.Add (new Input.Event { kind = 1 }); }
		public static void KeyDown (KeyCode key) { Input.queue.Add (new Input.Event { kind = 2, key = key }); }
		public static void KeyUp (KeyCode key) { Input.queue.Add (new Input.Event { kind = 3, key = key }); }
	}

	public static class Input
	{
		internal struct Event { public int kind; public Vector2 pos; public KeyCode key; }

		internal static readonly List<Event> queue = new List<Event> ();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static bool pressed, pressedNow, releasedNow, moved;
		static Vector2 pointer;

		// Called by the engine at the start of each frame: at most one change per key and for the pointer.
		internal static void NextFrame ()
		{
			down.Clear ();
			up.Clear ();
			pressedNow = releasedNow = moved = false;
			bool pointerDone = false;
			int i = 0;
			for (; i < queue.Count; i++) {
				Event e = queue [i];
				if (e.kind < 2) {
					if (pointerDone)
						break;
					pointerDone = true;
					if (e.kind == 0) {
						moved = pressed && pointer != e.pos;
						pressedNow = !pressed;
						pressed = true;
						pointer = e.pos;
					} else if (pressed) {
						pressed = false;
						releasedNow = true;
					}
				} else {
					if (down.Contains (e.key) || up.Contains (e.key))
						break;
					if (e.kind == 2 && held.Add (e.key))
						down.Add (e.key);
					else if (e.kind == 3 && held.Remove (e.key))
						up.Add (e.key);
				}
			}
			queue.RemoveRange (0, i);
		}

		// Forgets all input (the engine's Reset).
		internal static void Reset ()
		{
			queue.Clear ();
			held.Clear ();
			down.Clear ();
			up.Clear ();
			pressed = pressedNow = releasedNow = moved = false;
			pointer = Vector2.zero;
		}

		public static Vector3 mousePosition { get { return new Vector3 (pointer.x, pointer.y, 0); } }

		/// <summary>
		/// Only button 0 exists here, and any other button reads as up, unlike Unity, which reports
		/// the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && pressed; }

		public static bool GetMouseButtonDown (int button) { return button == 0 && pressedNow; }

		public static bool GetMouseButtonUp (int button) { return button == 0 && releasedNow; }

		/// <summary>
		/// The held pointer counts as one touch, and so does the frame of its release, unlike Unity
		/// on desktop, where the mouse gives no touches.
		/// </summary>
		public static int touchCount { get { return pressed || releasedNow ? 1 : 0; } }

		public static Touch GetTouch (int index)
		{
			if (index != 0 || touchCount == 0)
				throw new System.ArgumentException ("Index out of bounds.");
			TouchPhase phase = pressedNow ? TouchPhase.Began : releasedNow ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = pointer, phase = phase };
		}

		public static bool GetKey (KeyCode key) { return held.Contains (key); }

		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }

		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
	}
}
