// Stands in for the Unity engine: Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		// Object fields that the prefab leaves unset on purpose (none): instantiating keeps them null.
		internal HashSet<string> m_None;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		internal override string GetName() => m_GameObject != null ? m_GameObject.m_Name : m_Name;
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.m_Name = value; else m_Name = value; }
		public bool active { get => m_GameObject.active; set => m_GameObject.active = value; }

		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(string type) => m_GameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type) => m_GameObject.GetComponentsInChildren(type);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentsInChildren(type, includeInactive);

		public Animation animation => m_GameObject.animation;
		public Renderer renderer => m_GameObject.renderer;
		public AudioSource audio => m_GameObject.audio;
		public Camera camera => m_GameObject.camera;
		public Collider collider => m_GameObject.collider;
		public Rigidbody rigidbody => m_GameObject.rigidbody;
		public ParticleSystem particleSystem => m_GameObject.particleSystem;
		public GUIText guiText => m_GameObject.guiText;
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Scene.EnabledChanged(this);
			}
		}
	}
}
