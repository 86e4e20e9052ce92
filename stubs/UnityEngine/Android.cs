// Stands in for the Unity engine: the Android bridge (AndroidJavaObject/AndroidJavaClass).
// Calls go to a Java-side stand-in registered by Java class name in AndroidJavaRegistry (not a Unity API):
// a registered object answers static and instance calls of that class with its public method of the call's
// name and argument count (fields/properties answer Get/GetStatic); a registered System.Type
// answers static calls with its static members, and `new AndroidJavaObject(name, args)` makes an instance of it.
// Without a stand-in (or member) a call returns the default value (an AndroidJavaObject without a stand-in
// where one is asked for).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJavaRegistry
	{
		static readonly Dictionary<string, object> s_Impl = new Dictionary<string, object>();

		public static void Register(string javaClass, object impl) { lock (s_Impl) s_Impl[javaClass] = impl; }
		internal static object Get(string javaClass) { lock (s_Impl) return javaClass != null && s_Impl.TryGetValue(javaClass, out object o) ? o : null; }
		internal static void Reset() { lock (s_Impl) s_Impl.Clear(); }

		// What com.unity3d.player.UnityPlayer.UnitySendMessage does: GameObject.Find(name).SendMessage(method, message) on the next frame.
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			PlayerLoopHost.Post(() =>
			{
				GameObject go = GameObject.Find(gameObjectName);
				if (go == null) Debug.LogWarning("UnitySendMessage: no object " + gameObjectName);
				else go.SendMessage(methodName, message);
			});
		}
	}

	public class AndroidJavaObject
	{
		internal object m_Impl;

		internal AndroidJavaObject(object impl, bool bound) { m_Impl = impl; }
		public AndroidJavaObject(string className, params object[] args)
		{
			object impl = AndroidJavaRegistry.Get(className);
			m_Impl = impl is Type t ? Create(t, args) : impl;
		}

		static object Create(Type t, object[] args)
		{
			try { return Activator.CreateInstance(t, Unwrap(args)); }
			catch (MissingMethodException) { return Activator.CreateInstance(t); }
		}

		static object[] Unwrap(object[] args)
		{
			if (args == null) return new object[0];
			object[] r = (object[])args.Clone();
			for (int i = 0; i < r.Length; i++) if (r[i] is AndroidJavaObject j && j.m_Impl != null) r[i] = j.m_Impl;
			return r;
		}

		Type ImplType => m_Impl as Type ?? m_Impl?.GetType();
		object Target => m_Impl is Type ? null : m_Impl;

		object Dispatch(string name, object[] args, out bool found)
		{
			found = false;
			Type t = ImplType;
			if (t == null) return null;
			args = Unwrap(args);
			BindingFlags f = BindingFlags.Public | (Target != null ? BindingFlags.Instance | BindingFlags.Static : BindingFlags.Static);
			foreach (MethodInfo m in t.GetMethods(f))
			{
				if (m.Name != name) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				object[] conv = new object[args.Length];
				bool ok = true;
				for (int i = 0; i < ps.Length && ok; i++) ok = TryConvert(args[i], ps[i].ParameterType, out conv[i]);
				if (!ok) continue;
				found = true;
				try { return m.Invoke(m.IsStatic ? null : Target, conv); }
				catch (TargetInvocationException e) { throw new AndroidJavaException((e.InnerException ?? e).Message, e.InnerException ?? e); }
			}
			return null;
		}

		static bool TryConvert(object v, Type to, out object r)
		{
			r = v;
			if (v == null) return !to.IsValueType;
			if (to.IsInstanceOfType(v)) return true;
			try { r = Convert.ChangeType(v, to); return true; } catch (Exception) { return false; }
		}

		T Result<T>(object r, bool found)
		{
			if (r is T t) return t;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)(found && r == null ? null : new AndroidJavaObject(r, true));
			if (r == null) return default(T);
			return (T)Convert.ChangeType(r, typeof(T));
		}

		object GetMember(string name, out bool found)
		{
			found = false;
			Type t = ImplType;
			if (t == null) return null;
			BindingFlags f = BindingFlags.Public | BindingFlags.Static | (Target != null ? BindingFlags.Instance : 0);
			FieldInfo fi = t.GetField(name, f);
			if (fi != null) { found = true; return fi.GetValue(fi.IsStatic ? null : Target); }
			PropertyInfo pi = t.GetProperty(name, f);
			if (pi != null && pi.CanRead) { found = true; return pi.GetValue(pi.GetGetMethod().IsStatic ? null : Target); }
			return null;
		}

		public void Call(string methodName, params object[] args) => Dispatch(methodName, args, out _);
		public T Call<T>(string methodName, params object[] args) { object r = Dispatch(methodName, args, out bool f); return Result<T>(r, f); }
		public T Get<T>(string fieldName) { object r = GetMember(fieldName, out bool f); return Result<T>(r, f); }
		public T GetStatic<T>(string fieldName) { object r = GetMember(fieldName, out bool f); return Result<T>(r, f); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(AndroidJavaRegistry.Get(className), true) { }
	}

	public sealed class AndroidJavaException : Exception
	{
		internal AndroidJavaException(string message, Exception inner) : base(message, inner) { }
	}
}
