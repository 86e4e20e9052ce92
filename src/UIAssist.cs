/*
 * Static helpers for emptying NGUI containers.
 */
using System;
using UnityEngine;
public class UIAssist
{
	public static void ClearList(UIScrollView scrollView, UITable table)
	{
		scrollView.ResetPosition();
		UIAssist.ClearChild(table.gameObject);
	}

	public static void ClearChild(GameObject parent)
	{
		// Walks children from last to first. Each child is detached before Destroy, which only
		// runs at frame end, so the parent's childCount drops at once.
		for (int childIdx = parent.transform.childCount - 1; childIdx >= 0; childIdx--)
		{
			GameObject child = parent.transform.GetChild(childIdx).gameObject;
			child.transform.parent = null;
			UnityEngine.Object.Destroy(child);
		}
	}
}
