// Stands in for the Unity engine: Instantiate (deep copy of an object tree, references inside it remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("Instantiate of null");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src == null)
			{
				Object o = original.ShallowClone();
				o.NewId();
				o.m_Name = original.m_Name + "(Clone)";
				o.AfterClone();
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Scene.s_BuildingAsset++;
			try
			{
				root = CopyTree(src, null, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
					if (p.Key is Component c && !(c is Transform)) { CopyFields(c, (Component)p.Value, map); ((Component)p.Value).AfterClone(); }
				if (src.m_IsAsset) FillBlanks(root);
			}
			finally { Scene.s_BuildingAsset--; }
			root.m_Name = src.m_Name + "(Clone)";
			Scene.Spawn(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.m_Name);
			map[src] = g;
			g.m_Tag = src.m_Tag; g.layer = src.layer; g.hideFlags = src.hideFlags;
			g.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, t = g.transform;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_None = c.m_None;
				Scene.Attach(g, n);
				map[c] = n;
			}
			foreach (Transform ch in st.m_Children)
				if (!ch.m_Destroyed) CopyTree(ch.m_GameObject, t, map);
			return g;
		}

		static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine";

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					if (!engine && !Serialized(f)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map, 0));
				}
			}
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			// Every struct counts as serializable here, while Unity serializes a custom struct
			// only when it is marked [Serializable]. So a field of an unmarked struct is copied
			// into a clone here but not by Unity.
			if (t.IsValueType) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Remap(e, map, depth + 1));
				return n;
			}
			if (depth > 8 || !SerializableType(t)) return v;
			// One plain serializable object reached through two fields maps to a single shared
			// copy here. Unity serializes plain classes inline, so its clone holds two separate
			// copies.
			if (map.TryGetValue(v, out object done)) return done;
			object copy = New(t);
			map[v] = copy;
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(Fields))
					if (Serialized(f)) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
			return copy;
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// A prefab leaves some serialized GameObject/Component fields of the project's scripts unset (missing art):
		// each gets a blank child object named after the field, carrying a component of the field's type, but for
		// the fields the prefab sets to none and the types the host names in PlayerLoopHost.UnfilledTypes.
		// Unity's serializer also leaves no serialized string, array, list or serializable class null.
		// A blank child's own script is filled the same way, unless its type is already on the chain of blanks above it.
		static void FillBlanks(GameObject root)
		{
			List<GameObject> todo = Scene.Tree(root);
			Dictionary<GameObject, List<Type>> chain = new Dictionary<GameObject, List<Type>>();
			for (int i = 0; i < todo.Count; i++)
			{
				GameObject g = todo[i];
				foreach (Component c in g.m_Components.ToArray())
				{
					if (IsEngineType(c.GetType())) continue;
					for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(Fields))
							if (Serialized(f) && f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
								f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : New(f.FieldType));
					if (c.GetType().Assembly == typeof(Object).Assembly) continue;
					for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(Fields))
						{
							Type ft = f.FieldType;
							if (!Serialized(f) || f.IsDefined(typeof(HideInInspector), true) || (c.m_None != null && c.m_None.Contains(f.Name))) continue;
							if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract
								&& ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))) continue;
							if (Array.Exists(PlayerLoopHost.UnfilledTypes, u => u.IsAssignableFrom(ft))) continue;
							if (f.GetValue(c) is Object cur && cur) continue;
							GameObject child = new GameObject(f.Name);
							child.layer = g.layer;
							child.transform.m_Parent = g.transform;
							g.transform.m_Children.Add(child.transform);
							object value = ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : (object)Scene.AddComponent(child, ft);
							f.SetValue(c, value);
							List<Type> above = chain.TryGetValue(g, out List<Type> l) ? new List<Type>(l) : new List<Type>();
							above.Add(c.GetType());
							if (above.Contains(ft)) continue;
							chain[child] = above;
							todo.Add(child);
						}
				}
			}
		}
	}
}
