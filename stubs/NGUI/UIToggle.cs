// Stands in for NGUI's UIToggle: a checkbox / radio button with groups and an onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	/// <summary>
	/// Only the state and onChange are updated; NGUI's UIToggle also fades its activeSprite and
	/// plays its activeAnimation here.
	/// </summary>
	void Set(bool state)
	{
		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			foreach (UIToggle cb in list.ToArray())
				if (cb != this && cb.group == group) cb.Set(false);
		}

		mIsActive = state;

		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}
