/*
 * Static NGUI list helpers: a rank display, coroutines that reset a scroll view or grid after
 * layout settles, and a way to play one of several TweenTransform components.
 */
using System;
using System.Collections;
using UnityEngine;
public class UIListAssist
{
	/// <summary>
	/// Ranks 1 to 3 show a medal sprite and hide the label. Ranks above 3 hide the sprite and show
	/// the number in the game score art font. A rank of 0 or less changes nothing.
	/// </summary>
	public static void SetRank(UISprite sprite, UILabel label, int num)
	{
		if (num <= 0)
		{
			return;
		}
		if (num <= 3)
		{
			sprite.enabled = true;
			label.enabled = false;
			if (num == 1)
			{
				sprite.spriteName = "Gold";
			}
			else if (num == 2)
			{
				sprite.spriteName = "Silver";
			}
			else if (num == 3)
			{
				sprite.spriteName = "Bronze";
			}
		}
		else if (num > 3)
		{
			sprite.enabled = false;
			label.enabled = true;
			label.text = ArtFontTrans.GetStringFormNum(EArtFontType.GameScore, num);
		}
	}

	[Obsolete("Use ScrollView.ResetPosition instead")]
	public static IEnumerator ScrollTop(UIWidgetContainer container, int itemSize)
	{
		yield break;
	}

	public static IEnumerator ResetPosition(UIScrollView scrollView)
	{
		// Each reset waits for the end of a frame, and two resets run across two frames. The null
		// checks end the coroutine if the scroll view was destroyed in the meantime.
		yield return new WaitForEndOfFrame();
		if (scrollView == null)
		{
			yield break;
		}
		scrollView.ResetPosition();
		yield return new WaitForEndOfFrame();
		if (scrollView == null)
		{
			yield break;
		}
		scrollView.ResetPosition();
	}

	public static IEnumerator Reposition(UIGrid grid)
	{
		// Same two-frame pattern as ResetPosition, applied to a grid.
		yield return new WaitForEndOfFrame();
		if (grid == null)
		{
			yield break;
		}
		grid.Reposition();
		yield return new WaitForEndOfFrame();
		if (grid == null)
		{
			yield break;
		}
		grid.Reposition();
	}

	public static void playTweenTransform(GameObject go, int tweenIndex, EventDelegate finishCallbak = null)
	{
		if (go == null)
		{
			return;
		}
		// tweenIndex selects among the object's TweenTransform components in GetComponents order.
		// An index past the end does nothing. The callback is added as one-shot.
		TweenTransform[] array = go.GetComponents<TweenTransform>();
		if (tweenIndex >= array.Length)
		{
			return;
		}
		if (array[tweenIndex] != null)
		{
			array[tweenIndex].Play();
			if (finishCallbak != null)
			{
				EventDelegate.Add(array[tweenIndex].onFinished, finishCallbak, true);
			}
		}
	}
}
