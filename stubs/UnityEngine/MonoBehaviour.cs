// Stands in for the Unity engine: MonoBehaviour (coroutines, Invoke) and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Script base whose coroutines and delayed Invoke calls run on the stub's own schedulers;
	/// StopCoroutine by name stops only the coroutines started by that name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_StartQueued;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Messages.Call(this, methodName, value, value != null, false) as IEnumerator;
			if (e == null) { Debug.LogError("StartCoroutine: no coroutine '" + methodName + "'"); return null; }
			Coroutine c = Coroutines.Start(this, e);
			if (c != null) c.m_MethodName = methodName;
			return c;
		}
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_MethodName == methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);
		public void CancelInvoke() => Invokes.Cancel(this);
	}

	public sealed class SerializeField : System.Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : System.Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : System.Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : System.Attribute { }
}
