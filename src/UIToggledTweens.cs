/*
 * When the attached UIToggle changes, every UITweener on each listed object plays forward if the
 * toggle is on and in reverse if it is off. Inactive objects are activated first so their tweens
 * can run.
 */
using System.Collections.Generic;
using UnityEngine;
public class UIToggledTweens : MonoBehaviour
{
	public List<GameObject> tweens;

	private UIToggle toggle;

	private void Awake()
	{
		this.toggle = base.GetComponent<UIToggle>();
		EventDelegate.Add(this.toggle.onChange, new EventDelegate.Callback(this.Toggle));
	}

	public void Toggle()
	{
		if (this.tweens == null)
		{
			return;
		}
		// Toggle changes are ignored while this component is disabled.
		if (base.enabled)
		{
			for (int i = 0; i < this.tweens.Count; i++)
			{
				UITweener[] tweenList = this.tweens[i].GetComponents<UITweener>();
				UITweener[] array = tweenList;
				for (int id = 0; id < array.Length; id++)
				{
					UITweener tw = array[id];
					this.Play(tw, this.toggle.value);
				}
			}
		}
	}

	private void Play(UITweener tween, bool val)
	{
		if (!NGUITools.GetActive(tween.gameObject))
		{
			NGUITools.SetActive(tween.gameObject, true);
		}
		tween.Play(val);
	}
}
