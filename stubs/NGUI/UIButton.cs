// Stands in for NGUI's UIWidgetContainer, UIButtonColor, UIButton, UIImageButton and UIButtonScale.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	protected State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>
	/// Only stores the state here; NGUI's UIButtonColor also tweens the target's color to that
	/// state's color.
	/// </summary>
	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}

	protected virtual void OnPress(bool isPressed)
	{
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	[SerializeField] string mHoverSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] string mDisabledSprite;

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			// No collider counts as enabled here; NGUI's UIButton then reports false.
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; if (mState == State.Normal) SetSprite(value); }
	}

	public string hoverSprite
	{
		get { return mHoverSprite; }
		set { mHoverSprite = value; if (mState == State.Hover) SetSprite(value); }
	}

	public string pressedSprite
	{
		get { return mPressedSprite; }
		set { mPressedSprite = value; if (mState == State.Pressed) SetSprite(value); }
	}

	public string disabledSprite
	{
		get { return mDisabledSprite; }
		set { mDisabledSprite = value; if (mState == State.Disabled) SetSprite(value); }
	}

	public override void SetState(State state, bool instant)
	{
		// The sprite shown before any state change is the normal one unless one was given.
		if (string.IsNullOrEmpty(mNormalSprite) && targetSprite != null) mNormalSprite = targetSprite.spriteName;
		base.SetState(state, instant);
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(mHoverSprite); break;
			case State.Pressed: SetSprite(mPressedSprite); break;
			case State.Disabled: SetSprite(mDisabledSprite); break;
		}
	}

	protected override void OnPress(bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	UISprite targetSprite
	{
		get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>(); }
	}

	void SetSprite(string sp)
	{
		UISprite sprite = targetSprite;
		if (!string.IsNullOrEmpty(sp) && sprite != null) sprite.spriteName = sp;
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	/// <summary>
	/// Never shown here, as there is no OnHover; NGUI's UIImageButton shows it on hover.
	/// </summary>
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			// No collider falls back to enabled here; NGUI's UIImageButton then reports false.
			return col == null ? enabled : col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			UpdateImage();
		}
	}

	void OnEnable()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (string.IsNullOrEmpty(normalSprite) && target != null) normalSprite = target.spriteName;
		UpdateImage();
	}

	void UpdateImage()
	{
		if (target == null) return;
		string sp = isEnabled ? normalSprite : disabledSprite;
		if (!string.IsNullOrEmpty(sp)) target.spriteName = sp;
	}

	void OnPress(bool pressed)
	{
		if (target == null || !isEnabled) return;
		string sp = pressed ? pressedSprite : normalSprite;
		if (!string.IsNullOrEmpty(sp)) target.spriteName = sp;
	}
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	Vector3 mScale;
	bool mStarted;

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Transform t = tweenTarget != null ? tweenTarget : transform;
		if (!mStarted) { mStarted = true; mScale = t.localScale; }
		// Set at once here; NGUI's UIButtonScale tweens it and also scales on hover.
		t.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}
