// Stands in for the Unity engine: GameObject (name, layer, activation, components, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		internal string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_Name = name;
			m_IsAsset = Scene.s_BuildingAsset > 0;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			if (!m_IsAsset) Scene.AddRoot(this);
		}

		public Transform transform => (Transform)m_Components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for any
		/// other value.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => !m_IsAsset && ActiveChain();
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Scene.ActivationChanged(this, now);
		}

		public Component AddComponent(Type componentType) => Scene.AddComponent(this, componentType);
		public T AddComponent<T>() where T : Component => (T)Scene.AddComponent(this, typeof(T));
		public Component AddComponent(string className) => Scene.AddComponent(this, Scene.FindType(className));

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T t) return t;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}
		public T[] GetComponents<T>() => Collect<T>(false, false).ToArray();
		public T GetComponentInChildren<T>() { List<T> l = Collect<T>(true, false); return l.Count > 0 ? l[0] : default(T); }
		public T[] GetComponentsInChildren<T>() => Collect<T>(true, false).ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(true, includeInactive).ToArray();
		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect<Component>(true, includeInactive).FindAll(c => type.IsInstanceOfType(c)).ToArray();

		internal List<T> Collect<T>(bool children, bool includeInactive)
		{
			List<T> l = new List<T>();
			CollectInto(l, children, includeInactive);
			return l;
		}
		internal bool ActiveChain()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
				if (!t.m_GameObject.m_ActiveSelf) return false;
			return !m_Destroyed;
		}
		void CollectInto<T>(List<T> l, bool children, bool includeInactive)
		{
			if (children && !includeInactive && !ActiveChain()) return;
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T t) l.Add(t);
			if (children)
				foreach (Transform ch in transform.m_Children)
					if (!ch.m_Destroyed) ch.m_GameObject.CollectInto(l, true, includeInactive);
		}

		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public GUIText guiText => GetComponent<GUIText>();

		public static GameObject Find(string name) => Scene.Find(name);

		public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);
	}
}
