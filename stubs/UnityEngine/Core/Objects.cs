// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull (Object o) => ReferenceEquals (o, null) || o.destroyed;

		// Fake null: a destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) => IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !IsNull (o);

		public override bool Equals (object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode () => base.GetHashCode ();
		public override string ToString () => destroyed ? "null" : name + " (" + GetType ().FullName + ")";

		internal Object ShallowCopy () => (Object)MemberwiseClone ();

		public static T Instantiate<T> (T original) where T : Object => (T)EngineHost.Clone (original, null);
		public static T Instantiate<T> (T original, Transform parent) where T : Object => (T)EngineHost.Clone (original, parent);
		public static Object Instantiate (Object original) => EngineHost.Clone (original, null);

		// At the end of the frame.
		public static void Destroy (Object obj) => EngineHost.Destroy (obj);

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
				return;
			if (go.transform.parent != null)
				Debug.LogWarning ("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else
				go.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object => (T)FindObjectOfType (typeof (T));
		public static Object FindObjectOfType (Type type) { Object[] all = FindObjectsOfType (type); return all.Length > 0 ? all [0] : null; }
		public static T[] FindObjectsOfType<T> () where T : Object => Array.ConvertAll (FindObjectsOfType (typeof (T)), o => (T)o);

		// Components on active objects of the loaded scenes (not prefabs).
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object> ();
			foreach (GameObject root in EngineHost.RootObjects ())
				foreach (Component c in root.GetComponentsInChildren<Component> ())
					if (type.IsInstanceOfType (c))
						found.Add (c);
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component> ();
		internal bool activeSelfValue = true, prefab, kept;
		readonly Transform tr;

		public GameObject (string name)
		{
			this.name = name;
			// Every GameObject built here gets a RectTransform as its transform. In Unity, a new
			// GameObject gets a plain Transform, and RectTransform is used only for UI objects.
			tr = new RectTransform ();
			tr.go = this;
			comps.Add (tr);
			EngineHost.roots.Add (this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => ActiveInTree && !IsPrefab;

		// Active itself and through all its parents (prefab or not).
		internal bool ActiveInTree {
			get {
				for (Transform t = tr; t != null; t = t.parentValue)
					if (!t.go.activeSelfValue)
						return false;
				return true;
			}
		}

		internal bool IsPrefab {
			get {
				for (Transform t = tr; t != null; t = t.parentValue)
					if (t.go.prefab)
						return true;
				return false;
			}
		}

		public void SetActive (bool value)
		{
			if (activeSelfValue == value)
				return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			EngineHost.ActiveChanged (this, before);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type))
				return tr;
			foreach (RequireComponent req in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (req.m_Type0) == null)
					AddComponent (req.m_Type0);
			// A class marked DisallowMultipleComponent is instantiated again here even when the
			// object already has one. Unity refuses to add a second instance of such a component.
			var c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			comps.Add (c);
			EngineHost.Added (c);
			return c;
		}

		public T GetComponent<T> () { foreach (Component c in comps) if (c is T t) return t; return default (T); }
		public Component GetComponent (Type type) { foreach (Component c in comps) if (type.IsInstanceOfType (c)) return c; return null; }
		public T[] GetComponents<T> () { var l = new List<T> (); foreach (Component c in comps) if (c is T t) l.Add (t); return l.ToArray (); }

		public T GetComponentInChildren<T> () { T[] all = GetComponentsInChildren<T> (); return all.Length > 0 ? all [0] : default (T); }

		// Depth first; only objects active in the hierarchy count.
		public T[] GetComponentsInChildren<T> ()
		{
			var l = new List<T> ();
			if (ActiveInTree)
				Collect (tr, l);
			return l.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> l)
		{
			foreach (Component c in t.go.comps)
				if (c is T x)
					l.Add (x);
			foreach (Transform child in t.children)
				if (child.go.activeSelfValue)
					Collect (child, l);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = tr; t != null; t = t.parentValue)
				if (t.go.ActiveInTree) {
					T c = t.go.GetComponent<T> ();
					if (c != null)
						return c;
				}
			return default (T);
		}

		// Calls the method on every Behaviour of this object (private included); an inactive object takes none.
		public void SendMessage (string methodName) => SendMessage (methodName, null);

		public void SendMessage (string methodName, object value)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray ())
					if (c is Behaviour && !c.destroyed)
						any |= EngineHost.Call (c, methodName, value, true);
			if (!any)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		// An active object by name, or by path "parent/child" ("/root/child" from a root).
		public static GameObject Find (string name)
		{
			string[] parts = name.Split ('/');
			foreach (GameObject root in EngineHost.RootObjects ()) {
				GameObject found = FindIn (root.transform, parts);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindIn (Transform t, string[] parts)
		{
			if (!t.go.activeSelfValue)
				return null;
			Transform p = t;
			int i = parts.Length - 1;
			for (; i >= 0 && p != null && parts [i] != "" && p.go.name == parts [i]; i--)
				p = p.parentValue;
			if (i < 0 || (i == 0 && parts [0] == "" && p == null))
				return t.go;
			foreach (Transform child in t.children) {
				GameObject found = FindIn (child, parts);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, onEnabled, started; // Awake sent; OnEnable sent (and no OnDisable since); Start sent

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T> () => go.GetComponent<T> ();
		public T[] GetComponents<T> () => go.GetComponents<T> ();
		public T GetComponentInChildren<T> () => go.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () => go.GetComponentsInChildren<T> ();
		public T GetComponentInParent<T> () => go.GetComponentInParent<T> ();
		public void SendMessage (string methodName, object value) => go.SendMessage (methodName, value);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value)
					return;
				enabledValue = value;
				EngineHost.EnabledChanged (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) => Debug.Log (message);

		public void Invoke (string methodName, float time) => EngineHost.AddTimer (this, methodName, time, -1);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => EngineHost.AddTimer (this, methodName, time, repeatRate);
		public void CancelInvoke (string methodName) => EngineHost.timers.RemoveAll (t => t.owner == this && t.method == methodName);

		public Coroutine StartCoroutine (IEnumerator routine) => EngineHost.StartCoroutine (this, routine);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;   // what the routine yielded last
		internal int frame;     // the frame it yielded in
		internal float until;   // WaitForSeconds: the time to resume at
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A coroutine waits on it while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext () => keepWaiting;
		public void Reset () { }
	}

	public static class Time
	{
		internal static float levelLoadTime;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad => time - levelLoadTime;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message ?? "Null");
		/// <summary>
		/// Warnings, errors and exceptions are written to the console exactly as Log writes them,
		/// with no mark of their severity. Unity tags each message with its log type.
		/// </summary>
		public static void LogWarning (object message) => Log (message);
		public static void LogError (object message) => Log (message);
		public static void LogException (Exception exception) => Log (exception);
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The header text is dropped in this stub. Unity's Header attribute keeps it in its header
	/// field.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)] public class Header : Attribute { public Header (string header) { } }
	[AttributeUsage (AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

	// AddComponent adds the required components first when they are missing.
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
