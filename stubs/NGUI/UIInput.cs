// Stands in for NGUI's UIInput: an input field's value, its onChange / onSubmit lists and its deselect event.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate void OnDesSelect();

	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDesSelect OnDesSelectEvent;

	[SerializeField] protected string mValue;

	public string value
	{
		get { return mValue ?? ""; }
		set
		{
			// Stores the text as given; NGUI's UIInput first runs it through its validation and
			// character limit.
			string v = value ?? "";
			if (mValue == v) return;
			mValue = v;
			if (label != null) label.text = v;
			ExecuteOnChange();
		}
	}

	void OnSelect(bool isSelected)
	{
		if (!isSelected && OnDesSelectEvent != null) OnDesSelectEvent();
	}

	public void Submit()
	{
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onSubmit); }
			finally { current = null; }
		}
	}

	protected void ExecuteOnChange()
	{
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}
