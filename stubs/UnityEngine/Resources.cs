// Stands in for the Unity engine: Resources, TextAsset and AssetBundle, loaded from Assets/Resources/.
//
// Resources.Load(path[, type]) looks in <Assets>/Resources/ for:
//   <path>.prefab                                   -> a GameObject prefab (format below)
//   <path>.txt/.xml/.bytes/.json/.csv/.html/.htm    -> a TextAsset (bytes and text of the file)
//   <path>.png/.jpg/.tga (Texture2D, width/height from a PNG header), .mat (Material), .mp3/.ogg/.wav (AudioClip),
//   .anim (AnimationClip), .shader (Shader), .asset/.fnt (TextAsset): placeholder files, their content unused
//   but for PNG sizes.
// Where nothing fits the asked type, it returns a blank placeholder of that type named after the path
// (missing art); an untyped load of a path with no file gives null, as the engine does. The same path and type give the same object until Reset.
//
// Prefab file: one XML element tree.
//   <GameObject name="Root" active="true" tag="Untagged" layer="5" position="0,0,0" rotation="0,0,0" scale="1,1,1">
//     <Component type="TypeName" enabled="true">               type: full or simple class name
//       <Field name="f" value="12"/>                           a field or settable property; values: numbers,
//                                                              bools, enums (names), strings, "x,y[,z[,w]]" for
//                                                              vectors/quaternions/rects, "r,g,b[,a]" or #RRGGBB[AA]
//       <Field name="g" ref="Child/Grandchild"/>               an object of the tree by path from the root ("." =
//                                                              the root); for a Component field the component of
//                                                              the field's type (or component="TypeName")
//       <Field name="h" asset="Path/In/Resources"/>            Resources.Load(path, field type)
//       <Field name="n"/>                                      an object field left unset (none): it stays null
//       <Field name="list"><Item value="a"/><Item ref="X"/></Field>  an array or List<T>
//       <Field name="obj" type="ClassName"><Field .../></Field>      a nested object (also as <Item type=..>)
//     </Component>
//     <GameObject name="Child"> ... </GameObject>
//   </GameObject>
// Attributes other than name are optional. Every GameObject has its Transform; it is not listed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		public TextAsset() { }
		public byte[] bytes => m_Bytes;
		public string text => System.Text.Encoding.UTF8.GetString(m_Bytes);
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] TextExt = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".asset", ".fnt" };

		internal static void Reset() { lock (s_Cache) s_Cache.Clear(); }

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + type.FullName;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out Object o) && !o.m_Destroyed) return o;
				o = LoadFile(path, type) ?? (type == typeof(Object) ? null : Placeholder(path, type));
				if (o != null) s_Cache[key] = o;
				return o;
			}
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_Done = true };
		public static void UnloadAsset(Object assetToUnload) { }

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> l = Scene.FindObjects(type, true);
			lock (s_Cache)
				foreach (Object o in s_Cache.Values)
				{
					if (o.m_Destroyed || l.Contains(o)) continue;
					if (type.IsInstanceOfType(o)) l.Add(o);
					if (o is GameObject g && g.m_IsAsset)
						foreach (Component c in g.Collect<Component>(true, true))
							if (type.IsInstanceOfType(c) && !l.Contains(c)) l.Add(c);
				}
			Array a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}

		// Unity's resource paths ignore case; so does this lookup.
		static string Find(string path, params string[] exts)
		{
			string dir = Path.Combine(Application.AssetsPath, "Resources");
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string next = Path.Combine(dir, parts[i]);
				if (!Directory.Exists(next))
					next = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
				if (next == null) return null;
				dir = next;
			}
			if (!Directory.Exists(dir)) return null;
			string name = parts[parts.Length - 1];
			foreach (string e in exts)
			{
				string f = Path.Combine(dir, name + e);
				if (File.Exists(f)) return f;
				f = Array.Find(Directory.GetFiles(dir), x => string.Equals(Path.GetFileName(x), name + e, StringComparison.OrdinalIgnoreCase));
				if (f != null) return f;
			}
			return null;
		}

		static Object LoadFile(string path, Type type)
		{
			string f;
			if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
			{
				if ((f = Find(path, ".prefab")) != null)
				{
					GameObject go = Prefab.Load(f);
					go.m_Name = Path.GetFileNameWithoutExtension(f);
					if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
					return go;
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)) && (f = Find(path, TextExt)) != null)
				return new TextAsset { m_Name = Path.GetFileNameWithoutExtension(f), m_Bytes = File.ReadAllBytes(f) };
			if (type.IsAssignableFrom(typeof(Texture2D)) && (f = Find(path, ".png", ".jpg", ".tga")) != null)
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(f));
				t.m_Name = Path.GetFileNameWithoutExtension(f);
				return t;
			}
			if (type.IsAssignableFrom(typeof(Material)) && (f = Find(path, ".mat")) != null)
				return new Material((Shader)null) { m_Name = Path.GetFileNameWithoutExtension(f) };
			if (type.IsAssignableFrom(typeof(AudioClip)) && (f = Find(path, ".mp3", ".ogg", ".wav")) != null)
			{
				AudioClip c = AudioClip.Blank(Path.GetFileNameWithoutExtension(f));
				c.m_Length = AudioClip.LengthOf(File.ReadAllBytes(f));
				return c;
			}
			if (type.IsAssignableFrom(typeof(AnimationClip)) && (f = Find(path, ".anim")) != null)
				return new AnimationClip { m_Name = Path.GetFileNameWithoutExtension(f) };
			if (type.IsAssignableFrom(typeof(Shader)) && (f = Find(path, ".shader")) != null)
				return Shader.Find(Path.GetFileNameWithoutExtension(f));
			return null;
		}

		internal static Object Placeholder(string path, Type type)
		{
			string name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Scene.s_BuildingAsset++;
				GameObject go;
				try { go = new GameObject(name); } finally { Scene.s_BuildingAsset--; }
				if (typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : go.AddComponent(type);
				return go;
			}
			if (type == typeof(AudioClip)) return AudioClip.Blank(name);
			if (type == typeof(Shader)) return Shader.Find(name);
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type.IsAbstract) return null;
			Object o;
			if (type == typeof(Texture2D)) o = new Texture2D(2, 2);
			else if (type == typeof(Material)) o = new Material((Shader)null);
			else o = (Object)Activator.CreateInstance(type, true);
			o.m_Name = name;
			return o;
		}
	}

	internal static class Prefab
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject Load(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			List<KeyValuePair<Component, XmlElement>> pending = new List<KeyValuePair<Component, XmlElement>>();
			GameObject root;
			Scene.s_BuildingAsset++;
			try
			{
				root = Build(doc.DocumentElement, null, pending);
				foreach (KeyValuePair<Component, XmlElement> p in pending)
					foreach (XmlElement fe in p.Value.SelectNodes("Field"))
						SetMember(p.Key, fe, root);
			}
			finally { Scene.s_BuildingAsset--; }
			return root;
		}

		static GameObject Build(XmlElement e, Transform parent, List<KeyValuePair<Component, XmlElement>> pending)
		{
			GameObject g = new GameObject(e.GetAttribute("name"));
			Transform t = g.transform;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			if (e.HasAttribute("active")) g.m_ActiveSelf = bool.Parse(e.GetAttribute("active"));
			if (e.HasAttribute("tag")) g.m_Tag = e.GetAttribute("tag");
			if (e.HasAttribute("layer")) g.layer = int.Parse(e.GetAttribute("layer"), CultureInfo.InvariantCulture);
			if (e.HasAttribute("position")) t.m_LocalPosition = (Vector3)Parse(e.GetAttribute("position"), typeof(Vector3));
			if (e.HasAttribute("rotation")) t.m_LocalRotation = Quaternion.Euler((Vector3)Parse(e.GetAttribute("rotation"), typeof(Vector3)));
			if (e.HasAttribute("scale")) t.m_LocalScale = (Vector3)Parse(e.GetAttribute("scale"), typeof(Vector3));
			foreach (XmlNode n in e.ChildNodes)
			{
				if (!(n is XmlElement ce)) continue;
				if (ce.Name == "Component")
				{
					Type type = Scene.FindType(ce.GetAttribute("type"));
					if (type == null) { Debug.LogError("Prefab " + g.m_Name + ": no type " + ce.GetAttribute("type")); continue; }
					Component c = type == typeof(Transform) ? g.transform : Scene.AddComponent(g, type);
					if (c is Behaviour b && ce.HasAttribute("enabled")) b.m_Enabled = bool.Parse(ce.GetAttribute("enabled"));
					pending.Add(new KeyValuePair<Component, XmlElement>(c, ce));
				}
				else if (ce.Name == "GameObject") Build(ce, t, pending);
			}
			return g;
		}

		static void SetMember(object target, XmlElement fe, GameObject root)
		{
			string name = fe.GetAttribute("name");
			if (fe.Attributes.Count == 1 && !fe.HasChildNodes && target is Component c)
			{
				(c.m_None ??= new HashSet<string>()).Add(name);
				return;
			}
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Value(fe, f.FieldType, root)); return; }
				PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Value(fe, p.PropertyType, root)); return; }
			}
			Debug.LogError("Prefab: " + target.GetType().Name + " has no member " + name);
		}

		static object Value(XmlElement e, Type type, GameObject root)
		{
			if (e.HasAttribute("ref"))
			{
				string path = e.GetAttribute("ref");
				Transform t = path == "." || path == "" ? root.transform : root.transform.Find(path);
				if (t == null) { Debug.LogError("Prefab: no object " + path); return null; }
				if (e.HasAttribute("component")) return t.m_GameObject.GetComponent(Scene.FindType(e.GetAttribute("component")));
				if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return t.m_GameObject;
				return t.m_GameObject.GetComponent(type);
			}
			if (e.HasAttribute("asset")) return Resources.Load(e.GetAttribute("asset"), type == typeof(object) ? typeof(Object) : type);
			if (e.HasAttribute("value")) return Parse(e.GetAttribute("value"), type);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (XmlElement ie in e.SelectNodes("Item")) items.Add(Value(ie, et, root));
				if (!type.IsArray) return items;
				Array a = Array.CreateInstance(et, items.Count);
				items.CopyTo(a, 0);
				return a;
			}
			Type ot = e.HasAttribute("type") ? Scene.FindType(e.GetAttribute("type")) : type;
			object o = Activator.CreateInstance(ot, true);
			foreach (XmlElement fe in e.SelectNodes("Field")) SetMember(o, fe, root);
			return o;
		}

		internal static object Parse(string s, Type type)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			if (type == typeof(string) || type == typeof(object)) return s;
			if (type.IsEnum) return Enum.Parse(type, s, true);
			if (type == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(s, type, ci);
			if (type == typeof(Color) && s.StartsWith("#"))
			{
				uint v = uint.Parse(s.Substring(1), NumberStyles.HexNumber);
				if (s.Length == 7) v = (v << 8) | 0xFF;
				return new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
			}
			float[] f = Array.ConvertAll(s.Split(','), x => float.Parse(x.Trim(), ci));
			float At(int i, float d) => i < f.Length ? f[i] : d;
			if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
			if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
			if (type == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
			if (type == typeof(Quaternion)) return f.Length == 3 ? Quaternion.Euler(f[0], f[1], f[2]) : new Quaternion(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
			if (type == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
			if (type == typeof(Rect)) return new Rect(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
			throw new FormatException("Prefab: can't read " + type.Name + " from '" + s + "'");
		}
	}

	public class AssetBundle : Object
	{
		public static AssetBundle CreateFromFile(string path) => File.Exists(path) ? new AssetBundle { m_Name = Path.GetFileName(path) } : null;
		// A bundle's object is a placeholder: for an icon's bundle (an image's name) a blank texture, else an avatar
		// part, a blank object with a child that holds a SkinnedMeshRenderer without bones.
		public Object Load(string name)
		{
			if (name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
				return Resources.Placeholder(Path.GetFileNameWithoutExtension(name), typeof(Texture2D));
			Scene.s_BuildingAsset++;
			try
			{
				GameObject part = new GameObject(name), skin = new GameObject(name);
				skin.AddComponent<SkinnedMeshRenderer>();
				skin.transform.m_Parent = part.transform;
				part.transform.m_Children.Add(skin.transform);
				return part;
			}
			finally { Scene.s_BuildingAsset--; }
		}
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
