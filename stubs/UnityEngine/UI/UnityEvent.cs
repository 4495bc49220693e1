// Stand-in for Unity's UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	// A listener on an engine object keeps that object and method, as Unity's inspector calls do,
	// so Instantiate points the copy's listeners at the copied objects.
	[Serializable]
	public abstract class UnityEventBase
	{
		[Serializable]
		internal sealed class Call { public Object target; public MethodInfo method; public Delegate action; }

		internal List<Call> calls = new List<Call> ();

		internal void Add (Delegate d) { calls.Add (new Call { target = d.Target as Object, method = d.Method, action = d }); }

		internal static Delegate Bound (Call c)
		{
			if (!ReferenceEquals (c.target, null) && !ReferenceEquals (c.action.Target, c.target))
				c.action = Delegate.CreateDelegate (c.action.GetType (), c.target, c.method);
			return c.action;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { Add (call); }

		public void Invoke ()
		{
			foreach (Call c in calls.ToArray ())
				((UnityAction)Bound (c)) ();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { Add (call); }

		public void Invoke (T0 arg0)
		{
			foreach (Call c in calls.ToArray ())
				((UnityAction<T0>)Bound (c)) (arg0);
		}
	}
}
