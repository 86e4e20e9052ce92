// Stands in for NGUI's EventDelegate: the callback lists of buttons, toggles, inputs, sliders and tweens.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Serializable like NGUI's: a binding to a MonoBehaviour's method by name survives Instantiate
// (the clone's target is the cloned component) and can be written in a prefab file.
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public bool oneShot;
	[NonSerialized] Callback mCallback;

	EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
		MonoBehaviour mb = call != null ? call.Target as MonoBehaviour : null;
		if (mb != null)
		{
			mTarget = mb;
			mMethodName = call.Method.Name;
		}
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	Callback callback
	{
		get
		{
			if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
			{
				for (Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
				{
					// Only parameterless void methods bind here, unlike NGUI's EventDelegate,
					// which also binds methods with arguments from its parameter list.
					MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (m != null && m.ReturnType == typeof(void)) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
				}
			}
			return mCallback;
		}
	}

	bool Matches(Callback call)
	{
		if (call == null) return false;
		if (mCallback != null) return mCallback == call;
		return mTarget != null && call.Target == (object)mTarget && call.Method.Name == mMethodName;
	}

	public bool Execute()
	{
		// A binding whose target was destroyed does nothing.
		if ((object)mTarget != null && mTarget == null) return false;
		Callback call = callback;
		if (call == null) return false;
		call();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { list.RemoveAt(i); continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	/// <summary>
	/// Returns nothing, unlike NGUI's Set, which returns the new EventDelegate.
	/// </summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		if (callback != null) list.Add(new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Matches(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		Callback call = ev.callback;
		foreach (EventDelegate d in list)
			if (d != null && (d == ev || d.Matches(call))) return;
		EventDelegate del = new EventDelegate(ev.mTarget, ev.mMethodName);
		del.mCallback = call;
		del.oneShot = oneShot;
		list.Add(del);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
