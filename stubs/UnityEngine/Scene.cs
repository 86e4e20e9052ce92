// Stands in for the Unity engine: the scene (objects, script lifecycle, destruction, level loads) and message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static int s_BuildingAsset;
		internal static readonly List<Transform> Roots = new List<Transform>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static string s_PendingLevel;
		static AsyncOperation s_PendingLevelOp;
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static void Reset()
		{
			foreach (GameObject go in AllGameObjects(true)) MarkDestroyed(go);
			Roots.Clear(); s_Behaviours.Clear(); s_StartQueue.Clear(); s_DestroyQueue.Clear();
			s_PendingLevel = null; s_PendingLevelOp = null;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
		}

		internal static void AddRoot(GameObject go) { if (Roots.FindIndex(t => ReferenceEquals(t, go.transform)) < 0) Roots.Add(go.transform); }
		internal static void RemoveRoot(GameObject go) { RemoveRef(Roots, go.transform); }
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		internal static Type FindType(string name)
		{
			if (name == null) return null;
			lock (s_Types)
			{
				if (s_Types.TryGetValue(name, out Type t)) return t;
				List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
				all.Sort((x, y) => IsSystem(x).CompareTo(IsSystem(y)));
				foreach (Assembly a in all)
				{
					t = a.GetType(name, false);
					if (t == null && !a.IsDynamic)
					{
						try { foreach (Type x in a.GetTypes()) if (x.Name == name && x.DeclaringType == null) { t = x; break; } }
						catch (ReflectionTypeLoadException) { }
					}
					if (t != null) break;
				}
				s_Types[name] = t;
				return t;
			}
		}

		static bool IsSystem(Assembly a) { string n = a.GetName().Name; return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard"; }

		// ---- components and lifecycle ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) { Debug.LogError("AddComponent: type not found"); return null; }
			if (type == typeof(Transform)) return go.transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent: can't add " + type.Name); return null; }
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (!go.m_IsAsset)
			{
				Register(c);
				if (go.activeInHierarchy && c is MonoBehaviour mb) Activate(mb);
			}
			return c;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Lifecycle(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			Messages.Lifecycle(mb, "OnEnable");
			if (!mb.m_Started && !mb.m_StartQueued) { mb.m_StartQueued = true; s_StartQueue.Add(mb); }
		}

		static void Disable(MonoBehaviour mb)
		{
			Messages.Lifecycle(mb, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_Awoken) return;
			if (!mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Enable(mb); else Disable(mb);
		}

		internal static void ActivationChanged(GameObject go, bool now)
		{
			if (go.m_IsAsset) return;
			if (now) ActivateTree(go); else DeactivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.m_ActiveSelf || go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) Activate(mb);
			foreach (Transform ch in go.transform.m_Children.ToArray())
				if (go.activeInHierarchy) ActivateTree(ch.m_GameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			if (go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
				{
					if (mb.m_Awoken && mb.m_Enabled) Disable(mb);
					Coroutines.StopAll(mb);
				}
			foreach (Transform ch in go.transform.m_Children.ToArray())
				if (ch.m_GameObject.m_ActiveSelf) DeactivateTree(ch.m_GameObject);
		}

		// Called on a freshly built clone: registers it in the scene and wakes it.
		internal static void Spawn(GameObject root)
		{
			foreach (GameObject g in Tree(root))
			{
				g.m_IsAsset = false;
				foreach (Component c in g.m_Components) Register(c);
			}
			if (root.transform.m_Parent == null) AddRoot(root);
			if (root.activeInHierarchy) ActivateTree(root);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> l = new List<GameObject>();
			void Walk(GameObject g) { l.Add(g); foreach (Transform c in g.transform.m_Children) Walk(c.m_GameObject); }
			Walk(root);
			return l;
		}

		// ---- frame phases ----
		internal static void RunStarts()
		{
			while (s_StartQueue.Count > 0)
			{
				MonoBehaviour[] batch = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
					mb.m_Started = true;
					Messages.Lifecycle(mb, "Start");
				}
			}
		}

		internal static void RunUpdate(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
					Messages.Lifecycle(mb, message);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
					Messages.Lifecycle(mb, message, arg);
		}

		internal static void EndOfFrame()
		{
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel; AsyncOperation op = s_PendingLevelOp;
				s_PendingLevel = null; s_PendingLevelOp = null;
				foreach (Transform r in Roots.ToArray())
					if (!r.m_GameObject.m_DontDestroy) DestroyNow(r.m_GameObject, false);
				Application.s_LoadedLevelName = level;
				BuildLevel(level);
				if (op != null) op.m_Done = true;
			}
			List<KeyValuePair<Object, float>> due = s_DestroyQueue.FindAll(e => Time.Reached(e.Value));
			s_DestroyQueue.RemoveAll(e => Time.Reached(e.Value));
			foreach (KeyValuePair<Object, float> e in due) DestroyNow(e.Key, false);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
		}

		internal static AsyncOperation LoadLevel(string name)
		{
			s_PendingLevel = name ?? "";
			s_PendingLevelOp = new AsyncOperation();
			return s_PendingLevelOp;
		}

		// A level's placeholder, where one exists: Assets/Scenes/<level>.prefab in the prefab form, whose root's children
		// (the objects the code finds in that level, no art) become the level's root objects.
		static void BuildLevel(string level)
		{
			string file = System.IO.Path.Combine(Application.AssetsPath, "Scenes", level + ".prefab");
			// A level with no prefab file still loses every root object not marked
			// DontDestroyOnLoad, because EndOfFrame destroys them before calling here, and its
			// name is still recorded as the loaded level, so the result is an empty scene with no
			// error; Unity instead logs an error and loads nothing for a level that is not in the
			// build.
			if (!System.IO.File.Exists(file)) return;
			GameObject holder = (GameObject)Cloner.Clone(Prefab.Load(file));
			foreach (Transform t in holder.transform.m_Children.ToArray()) t.SetParent(null, true);
			DestroyNow(holder, false);
		}

		// ---- destruction ----
		static bool IsAsset(Object o) => (o is GameObject g && g.m_IsAsset) || (o is Component c && c.m_GameObject != null && c.m_GameObject.m_IsAsset);

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (IsAsset(obj)) { Debug.LogError("Destroy of an asset refused"); return; }
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.time + t : float.MinValue));
		}

		internal static void DestroyNow(Object obj, bool allowAssets)
		{
			if (obj == null) return;
			if (IsAsset(obj) && !allowAssets) { Debug.LogError("Destroy of an asset refused"); return; }
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy) DeactivateTree(go);
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Messages.Lifecycle(mb, "OnDestroy");
			Transform t = go.transform;
			if (t.m_Parent != null) RemoveRef(t.m_Parent.m_Children, t); else RemoveRoot(go);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
					if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb); }
				MarkDestroyed(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is Transform) { Debug.LogError("Destroy of the Transform of '" + c.name + "' refused"); return; }
			if (c is MonoBehaviour mb)
			{
				if (mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy) Disable(mb);
				if (mb.m_Awoken) Messages.Lifecycle(mb, "OnDestroy");
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb);
			}
			RemoveRef(c.m_GameObject.m_Components, c);
			c.m_Destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (go == null) return;
			go.transform.root.m_GameObject.m_DontDestroy = true;
		}

		// ---- search ----
		internal static List<GameObject> AllGameObjects(bool includeInactive)
		{
			List<GameObject> l = new List<GameObject>();
			void Walk(GameObject g)
			{
				if (g.m_Destroyed || (!includeInactive && !g.m_ActiveSelf)) return;
				l.Add(g);
				foreach (Transform c in g.transform.m_Children) Walk(c.m_GameObject);
			}
			foreach (Transform r in Roots.ToArray()) Walk(r.m_GameObject);
			return l;
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in AllGameObjects(false))
			{
				if (g.m_Name != parts[0] || (rootOnly && g.transform.m_Parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(parts[1]);
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}

		internal static List<Object> FindObjects(Type type, bool includeInactive)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in AllGameObjects(includeInactive))
			{
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
			}
			return l;
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out MethodInfo[] found)) return found;
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
							&& !l.Exists(x => x.GetParameters().Length == m.GetParameters().Length))
							l.Add(m);
				found = l.ToArray();
				s_Cache[key] = found;
				return found;
			}
		}

		static MethodInfo Pick(MethodInfo[] ms, object arg, bool hasArg)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0) zero = m;
				else if (arg == null ? !p[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(p[0].ParameterType) != null : p[0].ParameterType.IsInstanceOfType(arg)) one = m;
			}
			return hasArg ? one ?? zero : zero ?? one;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object arg, bool autoCoroutine)
		{
			object r;
			try { r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			if (autoCoroutine && r is IEnumerator e2 && !mb.m_Destroyed) { Coroutines.Start(mb, e2); return null; }
			return r;
		}

		internal static void Lifecycle(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return;
			MethodInfo m = Pick(ms, arg, arg != null);
			if (m != null) Invoke(mb, m, arg, true);
		}

		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, bool autoCoroutine)
		{
			MethodInfo m = Pick(Methods(mb.GetType(), name), arg, hasArg);
			if (m == null) { Debug.LogError("Invoke: no method " + mb.GetType().Name + "." + name); return null; }
			return Invoke(mb, m, arg, autoCoroutine);
		}

		static bool SendTo(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				MethodInfo m = Pick(Methods(mb.GetType(), name), arg, hasArg);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, arg, true);
			}
			return any;
		}

		static void NoReceiver(GameObject go, string name, bool any, SendMessageOptions options)
		{
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage: no receiver of " + name + " on " + go.m_Name);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			NoReceiver(go, name, SendTo(go, name, arg, hasArg), options);
		}
	}
}
