// Stands in for NGUI's tweens: UITweener, TweenPosition, TweenScale, TweenAlpha, TweenTransform, TweenHeight and UIPlayTween.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;

	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// Progress 0..1 and the sign of the way it moves; the wait for delay starts on the first step.
	float mFactor;
	float mSign = 1f;
	bool mStarted;
	float mStartAt;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Start() { Step(); }

	protected void Update() { Step(); }

	void Step()
	{
		float now = ignoreTimeScale ? RealTime.time : Time.time;
		float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mStartAt = now + delay;
		}
		if (now < mStartAt) return;

		bool done = false;
		if (duration <= 0f) mFactor = mSign > 0f ? 1f : 0f;
		else mFactor += mSign * dt / duration;

		// Either end always finishes the tween here; NGUI's UITweener also has a style field whose
		// Loop and PingPong modes keep it running.
		if (duration <= 0f || mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			done = true;
		}

		Sample(mFactor, done);
		if (!done) return;
		enabled = false;
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = null; }
		}
	}

	/// <summary>
	/// Only clamping is applied here; NGUI's Sample also eases the factor by the tween's method and
	/// animationCurve before OnUpdate, so motion in this stub stays linear.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void Play() { Play(true); }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mSign = forward ? 1f : -1f;
		enabled = true;
		Step();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIRect mRect;

	public float value
	{
		get { UIRect r = cachedRect; return r != null ? r.alpha : 1f; }
		set { UIRect r = cachedRect; if (r != null) r.alpha = value; }
	}

	UIRect cachedRect
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			return mRect;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;
	UIWidget mWidget;

	public int value
	{
		get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget != null ? mWidget.height : 0; }
		set { if (mWidget == null) mWidget = GetComponent<UIWidget>(); if (mWidget != null) mWidget.height = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	// Without a from, the tween starts where the object stood when it first moved.
	bool mCaptured;
	Vector3 mPos;
	Quaternion mRot;
	Vector3 mScale;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		Transform t = transform;
		if (from == null && !mCaptured)
		{
			mCaptured = true;
			mPos = t.position;
			mRot = t.rotation;
			mScale = t.localScale;
		}
		Vector3 pos = from != null ? from.position : mPos;
		Quaternion rot = from != null ? from.rotation : mRot;
		Vector3 scale = from != null ? from.localScale : mScale;
		t.position = pos * (1f - factor) + to.position * factor;
		t.localScale = scale * (1f - factor) + to.localScale * factor;
		t.rotation = Quaternion.Slerp(rot, to.rotation, factor);
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool resetOnPlay;
	public bool includeChildren;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		// The target is always activated first here; NGUI's UIPlayTween, with ifDisabledOnPlay at
		// its default, returns without playing when the target is inactive.
		NGUITools.SetActive(go, true);
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		mActive = 0;
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			++mActive;
			EventDelegate.Add(tw.onFinished, OnFinished, true);
			if (resetOnPlay) tw.ResetToBeginning();
			tw.Play(forward);
		}
	}

	void OnFinished()
	{
		if (--mActive == 0) EventDelegate.Execute(onFinished);
	}

	// NGUI's default trigger: a click on the object plays its tweens forward.
	void OnClick()
	{
		if (enabled) Play(true);
	}
}
