// Stands in for the Unity engine: UnityEngine.Object (fake-null rules of a destroyed object, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Destroyed objects equal null and convert to false; each object takes an id from a shared
	/// counter, which is also its hash, and Destroy, Instantiate and DontDestroyOnLoad hand off to
	/// Scene and Cloner.
	/// </summary>
	public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int s_NextId;
		internal bool m_Destroyed;
		internal string m_Name = "";
		internal int m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextId);

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) { m_Name = value; }
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
		public override int GetHashCode() => m_InstanceId;
		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Cloner.Clone(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);

		public static void Destroy(Object obj) => Scene.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
		public static void DestroyObject(Object obj) => Scene.Destroy(obj, 0);
		public static void DestroyImmediate(Object obj) => Scene.DestroyNow(obj, false);
		public static void DontDestroyOnLoad(Object target) => Scene.DontDestroyOnLoad(target);

		internal Object ShallowClone() => (Object)MemberwiseClone();
		internal virtual void AfterClone() { }
		internal void NewId() { m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextId); m_Destroyed = false; }
	}
}
