// Stands in for the Unity engine: legacy Animation, AnimationState, AnimationClip, AnimationCurve (time advances with frames; nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0 }

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (curve != null && curve.length > 0) length = Math.Max(length, curve.keys[curve.length - 1].time);
		}
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		internal float m_StartTime, m_Offset;
		internal bool m_Enabled;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float length => clip != null ? clip.length : 0f;
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get => m_Enabled; set { if (value && !m_Enabled) m_StartTime = Time.time; m_Enabled = value; } }
		public float time
		{
			get => m_Enabled ? m_Offset + (Time.time - m_StartTime) * speed : m_Offset;
			set { m_Offset = value; m_StartTime = Time.time; }
		}
		internal WrapMode Wrap => wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode != WrapMode.Default ? m_Owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default;
		internal bool Running => m_Enabled && (Wrap == WrapMode.Loop || Wrap == WrapMode.PingPong || Wrap == WrapMode.ClampForever || (speed >= 0 ? time < length : time > 0));
		public static implicit operator bool(AnimationState s) => !ReferenceEquals(s, null);
		public void AddMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		internal override void AfterClone()
		{
			List<AnimationState> old = m_States;
			m_States = new List<AnimationState>();
			foreach (AnimationState s in old) AddState(s.clip, s.name).wrapMode = s.wrapMode;
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			AnimationState s = m_States.Find(x => x.name == name);
			if (s == null) { s = new AnimationState { m_Owner = this, name = name }; m_States.Add(s); }
			s.clip = c;
			return s;
		}

		public AnimationState this[string name] => m_States.Find(s => s.name == name);
		public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
		public void AddClip(AnimationClip clip, string newName) { if (clip != null) AddState(clip, newName); }
		/// <summary>
		/// The frame range is ignored and the whole clip is added under the new name; Unity builds
		/// a clip from only those frames.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);
		public void RemoveClip(AnimationClip clip) => m_States.RemoveAll(s => s.clip == clip);
		public AnimationClip GetClip(string name) => this[name]?.clip;

		public bool isPlaying => m_States.Exists(s => s.Running);

		AnimationState Default()
		{
			if (clip == null) return m_States.Count > 0 ? m_States[0] : null;
			return m_States.Find(s => s.clip == clip) ?? AddState(clip, clip.name);
		}
		bool Start(AnimationState s, PlayMode mode)
		{
			if (s == null) return false;
			foreach (AnimationState o in m_States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.m_Enabled = false; o.m_Offset = 0; }
			s.m_Offset = 0; s.m_StartTime = Time.time; s.m_Enabled = true; s.weight = 1f;
			return true;
		}
		public bool Play() => Start(Default(), PlayMode.StopSameLayer);
		public bool Play(string animation) => Start(this[animation], PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode) => Start(this[animation], mode);
		/// <summary>
		/// Both CrossFade overloads switch at once with no fade; Unity fades the others out over
		/// fadeLength, 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void Blend(string animation) => Blend(animation, 1f);
		/// <summary>
		/// The weight is set at once; Unity blends toward targetWeight over a fade length.
		/// </summary>
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; if (s != null) { if (!s.m_Enabled) s.enabled = true; s.weight = targetWeight; } }
		public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers);
		/// <summary>
		/// This plays the state at once and returns that same state; Unity waits for the others to
		/// finish and returns a new copy.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public void Stop() { foreach (AnimationState s in m_States) { s.m_Enabled = false; s.m_Offset = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.m_Enabled = false; s.m_Offset = 0; } }
	}

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	public sealed class AnimationCurve
	{
		Keyframe[] m_Keys;
		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public Keyframe[] keys { get => (Keyframe[])m_Keys.Clone(); set { m_Keys = (Keyframe[])(value ?? new Keyframe[0]).Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); } }
		public int length => m_Keys.Length;
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }
		/// <summary>
		/// Times outside the keys clamp to the end values, and preWrapMode and postWrapMode are
		/// ignored, unlike Unity, which loops or ping-pongs by them.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i + 1 < m_Keys.Length; i++)
			{
				Keyframe a = m_Keys[i], b = m_Keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0) return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return last.value;
		}
	}
}
