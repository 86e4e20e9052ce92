// Stands in for the Unity engine: coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Only isDone exists here, and it is set internally; Unity's AsyncOperation also has progress
	/// and allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone => m_Done;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_ResumeFrame;
		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static void Reset() { s_All.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine on inactive object '" + owner.name + "'");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner };
			c.m_Stack.Push(routine);
			s_All.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_All.ToArray())
				if (c.m_Owner == (object)owner && !c.m_Done && match(c)) Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner) => Stop(owner, c => true);

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Stack.Clear();
			s_All.Remove(c);
			foreach (Coroutine w in s_All.ToArray())
				if (w.m_Wait == c && !w.m_Done) { w.m_Wait = null; Step(w); }
		}

		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Owner.m_Destroyed) { Finish(c); return; }
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				c.m_ResumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w) c.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.Reached(c.m_WaitUntil) && Time.frameCount >= c.m_ResumeFrame;
			if (w is Coroutine sub) return sub.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			return Time.frameCount >= c.m_ResumeFrame;
		}

		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}
	}

	internal static class Invokes
	{
		class Entry { public MonoBehaviour mb; public string method; public float due; }
		static readonly List<Entry> s_All = new List<Entry>();

		internal static void Reset() { s_All.Clear(); }
		internal static void Add(MonoBehaviour mb, string method, float time) =>
			s_All.Add(new Entry { mb = mb, method = method, due = Time.time + time });
		internal static void Cancel(MonoBehaviour mb) => s_All.RemoveAll(e => e.mb == (object)mb);

		internal static void Run()
		{
			foreach (Entry e in s_All.ToArray())
			{
				if (!s_All.Contains(e)) continue;
				if (e.mb.m_Destroyed) { s_All.Remove(e); continue; }
				if (!Time.Reached(e.due)) continue;
				s_All.Remove(e);
				Messages.Call(e.mb, e.method, null, false, true);
			}
		}
	}
}
