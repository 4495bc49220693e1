// Stand-in for Unity's player loop, object life cycle (messages, Instantiate, Destroy, coroutines, Invoke) and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Timer { public MonoBehaviour owner; public string method; public float at, rate; }

		sealed class RefEq : IEqualityComparer<object>
		{
			public new bool Equals (object a, object b) => ReferenceEquals (a, b);
			public int GetHashCode (object o) => RuntimeHelpers.GetHashCode (o);
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<Behaviour> pendingStart = new List<Behaviour> ();
		static readonly List<Object> pendingDestroy = new List<Object> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static readonly MethodInfo memberwiseClone = typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static int loading; // > 0 while a scene is built or a hierarchy cloned: Awake/OnEnable wait
		static float fixedTime;
		static Collider hovered;

		// The device's network: System.Net requests follow the hosts map too.
		static EngineHost ()
		{
			System.Net.WebRequest.DefaultWebProxy = new HostProxy ();
		}

		// One frame of the player loop.
		public static void Step (float deltaTime)
		{
			Time.frameCount++;
			Time.time += deltaTime;
			Input.NextFrame ();
			RunStarts ();
			// Runs as many fixed steps as Time.time has moved on, however long the frame, while
			// Unity limits this catch-up with Time.maximumDeltaTime.
			for (Time.deltaTime = Time.fixedDeltaTime; fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f; fixedTime += Time.fixedDeltaTime)
				Broadcast ("FixedUpdate");
			Time.deltaTime = deltaTime;
			MouseOver ();
			Broadcast ("Update");
			RunTimers ();
			RunCoroutines (false);
			Broadcast ("LateUpdate");
			Broadcast ("OnGUI");
			RunCoroutines (true);
			while (pendingDestroy.Count > 0) {
				Object[] list = pendingDestroy.ToArray ();
				pendingDestroy.Clear ();
				foreach (Object o in list)
					DestroyNow (o);
			}
			SceneManager.LoadPending ();
		}

		// Every live root object: the scene's and the DontDestroyOnLoad ones, not prefabs.
		public static IEnumerable<GameObject> RootObjects () => roots.FindAll (g => !g.destroyed && !g.prefab);

		// Destroys everything (prefabs too), forgets the build scenes, input and time.
		public static void Reset ()
		{
			foreach (GameObject g in roots.ToArray ())
				DestroyNow (g);
			roots.Clear ();
			timers.Clear ();
			coroutines.Clear ();
			pendingStart.Clear ();
			pendingDestroy.Clear ();
			hovered = null;
			loading = 0;
			SceneManager.Clear ();
			Time.time = Time.deltaTime = Time.levelLoadTime = fixedTime = 0;
			Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			Input.Reset ();
		}

		// The hierarchy becomes an asset: no messages, not found, survives scene loads; Instantiate copies it.
		public static void MakePrefab (GameObject go)
		{
			bool before = go.activeInHierarchy;
			go.prefab = true;
			ActiveChanged (go, before);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod (Type type, string name, int args)
		{
			if (methods.TryGetValue ((type, name, args), out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof (Object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (Fields))
					if (mi.Name == name && mi.GetParameters ().Length == args && !mi.IsGenericMethodDefinition) {
						m = mi;
						break;
					}
			return methods [(type, name, args)] = m;
		}

		// Calls m on c; an exception is logged, as Unity does, and the loop goes on.
		internal static object Invoke (Component c, MethodInfo m, object arg)
		{
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters ();
			if (ps.Length == 1 && arg == null && ps [0].ParameterType.IsValueType)
				arg = Activator.CreateInstance (ps [0].ParameterType);
			try {
				return m.Invoke (c, ps.Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogError ("Failed to call function " + m.Name + " of class " + c.GetType ().Name + ": " + e.Message);
			}
			return null;
		}

		// The message by name (with arg when given); send: SendMessage, which also takes a method of the other arity.
		internal static bool Call (Component c, string name, object arg = null, bool send = false)
		{
			int n = arg == null ? 0 : 1;
			MethodInfo m = FindMethod (c.GetType (), name, n) ?? (send ? FindMethod (c.GetType (), name, 1 - n) : null);
			if (m == null)
				return false;
			if (Invoke (c, m, arg) is IEnumerator e && c is MonoBehaviour mb)
				StartCoroutine (mb, e);
			return true;
		}

		// To every behaviour of the active objects that has it: enabled and started ones, or all.
		static void Broadcast (string name, object arg = null, bool all = false)
		{
			var list = new List<Behaviour> ();
			foreach (GameObject g in RootObjects ())
				Gather (g, name, arg == null ? 0 : 1, list);
			foreach (Behaviour b in list)
				if (!b.destroyed && b.go.activeInHierarchy && (all || (b.started && b.enabledValue)))
					Call (b, name, arg);
		}

		static void Gather (GameObject g, string name, int args, List<Behaviour> list)
		{
			if (!g.activeSelfValue)
				return;
			foreach (Component c in g.comps)
				if (c is Behaviour b && FindMethod (b.GetType (), name, args) != null)
					list.Add (b);
			foreach (Transform t in g.transform.children)
				Gather (t.go, name, args, list);
		}

		// OnMouseOver each frame to the nearest box under the pointer; OnMouseExit when it leaves.
		static void MouseOver ()
		{
			// The pointer position is compared directly with each collider's bounds, with no
			// camera ray, and the collider with the lowest min.z wins, while Unity casts a ray
			// from the camera and takes the nearest hit.
			Vector3 p = Input.mousePosition;
			Collider best = null;
			foreach (Collider c in Object.FindObjectsOfType<Collider> ()) {
				Bounds b = c.bounds;
				if (c.enabled && p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && (best == null || b.min.z < best.bounds.min.z))
					best = c;
			}
			if (hovered != best) {
				if (hovered)
					SendMouse (hovered, "OnMouseExit");
				if (best)
					SendMouse (best, "OnMouseEnter");
				hovered = best;
			}
			if (best)
				SendMouse (best, "OnMouseOver");
		}

		static void SendMouse (Collider c, string name)
		{
			foreach (Component b in c.go.comps.ToArray ())
				if (b is Behaviour be && be.enabledValue && !be.destroyed)
					Call (b, name);
		}

		// ---- life cycle ----

		internal static void Added (Component c)
		{
			if (c.go.activeInHierarchy)
				Wake (c);
		}

		// Awake once, then OnEnable when enabled; Start waits for the next frame.
		static void Wake (Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.destroyed || loading > 0)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabledValue && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) {
				b.onEnabled = true;
				Call (b, "OnEnable");
				if (!b.started)
					pendingStart.Add (b);
			}
		}

		static void Activate (GameObject g)
		{
			foreach (Component c in g.comps.ToArray ()) {
				if (!g.activeInHierarchy || loading > 0)
					return;
				Wake (c);
			}
			foreach (Transform t in g.transform.children.ToArray ())
				if (t.go.activeSelfValue)
					Activate (t.go);
		}

		static void Deactivate (GameObject g)
		{
			foreach (Transform t in g.transform.children.ToArray ())
				if (t.go.activeSelfValue)
					Deactivate (t.go);
			foreach (Component c in g.comps.ToArray ())
				if (c is Behaviour b && b.onEnabled) {
					b.onEnabled = false;
					Call (b, "OnDisable");
				}
		}

		// After SetActive, SetParent or MakePrefab: OnEnable/OnDisable down the hierarchy, coroutines stop.
		internal static void ActiveChanged (GameObject g, bool before)
		{
			bool after = g.activeInHierarchy;
			if (after && !before)
				Activate (g);
			else if (before && !after) {
				Deactivate (g);
				StopDead ();
			}
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (!b.awoken || b.destroyed || !b.go.activeInHierarchy)
				return;
			if (b.enabledValue)
				Wake (b);
			else if (b.onEnabled) {
				b.onEnabled = false;
				Call (b, "OnDisable");
			}
		}

		static void RunStarts ()
		{
			while (pendingStart.Count > 0) {
				Behaviour[] list = pendingStart.ToArray ();
				pendingStart.Clear ();
				foreach (Behaviour b in list)
					if (!b.started && !b.destroyed && b.onEnabled && b.go.activeInHierarchy) {
						b.started = true;
						Call (b, "Start");
					}
			}
		}

		internal static void Destroy (Object o)
		{
			if (o != null && !pendingDestroy.Contains (o))
				pendingDestroy.Add (o);
		}

		// OnDisable, then OnDestroy (to the awoken ones), then gone: equal to null from now on.
		internal static void DestroyNow (Object o)
		{
			if (o == null)
				return;
			if (o is GameObject g) {
				if (g.activeInHierarchy)
					Deactivate (g);
				Transform t = g.transform;
				if (t.parentValue != null)
					t.parentValue.children.Remove (t);
				else
					roots.Remove (g);
				Kill (g);
			} else if (o is Transform)
				Debug.LogError ("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) {
				if (c is Behaviour b && b.onEnabled) {
					b.onEnabled = false;
					Call (b, "OnDisable");
				}
				if (c.awoken)
					Call (c, "OnDestroy");
				c.go.comps.Remove (c);
				c.destroyed = true;
			} else
				o.destroyed = true;
			StopDead ();
		}

		static void Kill (GameObject g)
		{
			foreach (Component c in g.comps.ToArray ()) {
				if (c.awoken)
					Call (c, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform t in g.transform.children.ToArray ())
				Kill (t.go);
			g.destroyed = true;
		}

		// Coroutines of inactive or destroyed objects stop; Invoke timers of destroyed ones too.
		static void StopDead ()
		{
			foreach (Coroutine c in coroutines)
				if (!c.owner || !c.owner.go.activeInHierarchy)
					c.done = true;
			timers.RemoveAll (t => !t.owner);
		}

		// ---- Invoke ----

		internal static void AddTimer (MonoBehaviour owner, string method, float time, float rate)
		{
			timers.Add (new Timer { owner = owner, method = method, at = Time.time + time, rate = rate });
		}

		static void RunTimers ()
		{
			foreach (Timer t in timers.ToArray ()) {
				if (t.at > Time.time || !timers.Contains (t))
					continue;
				if (t.rate > 0)
					t.at += t.rate;
				else
					timers.Remove (t);
				MethodInfo m = FindMethod (t.owner.GetType (), t.method, 0);
				if (m == null)
					Debug.LogError ("Trying to Invoke method: " + t.owner.GetType ().Name + "." + t.method + " couldn't be called.");
				Invoke (t.owner, m, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Resume (c);
			return c;
		}

		// Runs the routine to its next yield and notes what it waits for.
		static void Resume (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception ex) {
				Debug.LogException (ex);
				more = false;
			}
			if (c.done)
				return;
			if (!more) {
				c.done = true;
				foreach (Coroutine p in coroutines.ToArray ())
					if (!p.done && p.wait == c)
						Resume (p);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator e && !(y is CustomYieldInstruction))
				y = StartCoroutine (c.owner, e);
			if (y is WaitForSeconds w)
				c.until = Time.time + w.seconds;
			c.wait = y;
			c.frame = Time.frameCount;
		}

		static bool Ready (Coroutine c, bool endOfFrame)
		{
			if (c.wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (c.wait is Coroutine child)
				return child.done;
			if (c.frame >= Time.frameCount)
				return false;
			if (c.wait is WaitForSeconds)
				return Time.time >= c.until;
			return !(c.wait is CustomYieldInstruction y) || !y.keepWaiting;
		}

		static void RunCoroutines (bool endOfFrame)
		{
			StopDead ();
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && Ready (c, endOfFrame))
					Resume (c);
			coroutines.RemoveAll (c => c.done);
		}

		// ---- Instantiate ----

		internal static Object Clone (Object original, Transform parent)
		{
			if (original is Component oc) {
				var g = (GameObject)Clone (oc.go, parent);
				return g.comps [oc.go.comps.IndexOf (oc)];
			}
			if (!(original is GameObject src)) {
				Object o = original.ShallowCopy ();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object> (new RefEq ());
			var pairs = new List<KeyValuePair<Component, Component>> ();
			GameObject root;
			loading++;
			try {
				root = CopyTree (src, null, map, pairs);
				foreach (var p in pairs)
					CopyFields (p.Key, p.Value, map);
			} finally {
				loading--;
			}
			root.name = src.name + "(Clone)";
			if (parent != null)
				root.transform.SetParent (parent, false);
			else {
				root.transform.position = src.transform.position;
				root.transform.eulerAngles = src.transform.eulerAngles;
			}
			if (root.activeInHierarchy && loading == 0)
				Activate (root);
			return root;
		}

		static GameObject CopyTree (GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var g = new GameObject (s.name) { activeSelfValue = s.activeSelfValue };
			Transform st = s.transform, gt = g.transform;
			map [s] = g;
			map [st] = gt;
			gt.lp = st.lp;
			gt.ls = st.ls;
			gt.le = st.le;
			((RectTransform)gt).sizeDelta = ((RectTransform)st).sizeDelta;
			((RectTransform)gt).pivot = ((RectTransform)st).pivot;
			if (parent != null) {
				roots.Remove (g);
				gt.parentValue = parent;
				parent.children.Add (gt);
			}
			foreach (Component c in s.comps)
				if (!(c is Transform)) {
					var n = (Component)Activator.CreateInstance (c.GetType (), true);
					n.go = g;
					g.comps.Add (n);
					map [c] = n;
					pairs.Add (new KeyValuePair<Component, Component> (c, n));
				}
			foreach (Transform t in st.children)
				CopyTree (t.go, gt, map, pairs);
			return g;
		}

		// All fields of the component's own classes; references into the copied hierarchy point to the copy.
		static void CopyFields (Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabledValue = b.enabledValue;
			// Every field of the script's own classes is copied, private and non-serialized ones
			// too, while Unity's Instantiate copies only serialized fields and leaves the rest at
			// the values a new instance starts with.
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Fields))
					f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		// Engine objects are remapped (or shared when outside); arrays, lists and [Serializable] classes are copied as Unity's serializer would.
		static object CopyValue (object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v.GetType ().IsValueType)
				return v;
			if (map.TryGetValue (v, out object done))
				return done;
			if (v is Object)
				return v;
			Type t = v.GetType ();
			if (v is Array a && a.Rank == 1) {
				var copy = (Array)a.Clone ();
				map [v] = copy;
				if (!t.GetElementType ().IsValueType)
					for (int i = 0; i < a.Length; i++)
						copy.SetValue (CopyValue (a.GetValue (i), map), i);
				return copy;
			}
			bool list = t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>);
			// Objects of other types, such as a Dictionary or any other class from the core
			// library, are shared with the original here, while Unity does not serialize them, so
			// its clone keeps the one its own field initializer makes.
			if (!list && (!t.IsSerializable || t.Assembly == typeof (object).Assembly))
				return v;
			object c = memberwiseClone.Invoke (v, null);
			map [v] = c;
			for (Type k = t; k != null && k != typeof (object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields (Fields))
					f.SetValue (c, CopyValue (f.GetValue (v), map));
			return c;
		}

		// ---- scenes ----

		// Runs a scene's build with Awake/OnEnable held back until it returns, then sends them.
		internal static void Build (Action build)
		{
			loading++;
			try {
				build ();
			} finally {
				loading--;
			}
			foreach (GameObject g in RootObjects ())
				if (g.activeSelfValue)
					Activate (g);
		}

		internal static void LevelWasLoaded (int index) => Broadcast ("OnLevelWasLoaded", index, true);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static int active = -1, pending = -1;

		// The host's: a build scene; its index is the order of registration.
		public static void AddBuildScene (string name, Action build) => scenes.Add (new KeyValuePair<string, Action> (name, build));

		public static Scene GetActiveScene () => new Scene { buildIndex = active, name = active >= 0 ? scenes [active].Key : "" };

		// At the end of the frame.
		public static void LoadScene (string sceneName)
		{
			// Only a registered scene name matches here, while Unity's LoadScene also accepts the
			// scene's path.
			int i = scenes.FindIndex (s => s.Key == sceneName);
			if (i < 0)
				Debug.LogError ("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			else
				pending = i;
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
				Debug.LogError ("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
			else
				pending = sceneBuildIndex;
		}

		// Destroys all but DontDestroyOnLoad objects and prefabs, builds the scene, then OnLevelWasLoaded (not for the first scene).
		internal static void LoadPending ()
		{
			if (pending < 0)
				return;
			int i = pending;
			bool first = active < 0;
			pending = -1;
			foreach (GameObject g in EngineHost.RootObjects ())
				if (!g.kept)
					EngineHost.DestroyNow (g);
			active = i;
			Time.levelLoadTime = Time.time;
			EngineHost.Build (scenes [i].Value);
			if (!first)
				EngineHost.LevelWasLoaded (i);
		}

		internal static void Clear ()
		{
			scenes.Clear ();
			active = pending = -1;
		}
	}
}
