/*
 * Each frame, clips a nested panel so that its visible part stays inside the root panel's clip
 * area while the root scrolls.
 */
using UnityEngine;

public class InnerScrollClip : MonoBehaviour {
 
	public UIPanel RootScrollView;
	public UIPanel ChildScrollView;
	public float fScrollWidth;
	
	// Use this for initialization
	void Start () {
	
	} 
	
	// Update is called once per frame
	void Update () {
		//VIP 滚动界面
		UpdateVIPScroolPanel(RootScrollView,ChildScrollView); 
	}
	
	private void UpdateVIPScroolPanel(UIPanel RootPanel,UIPanel ChildPanel)
	{ 
		GameObject parent_obj = ChildPanel.gameObject; 	
		// Adds up local y from the child to the root, the root's own y included, which gives the
		// child's offset in the root's space. The child must be a descendant of RootPanel.
		float groupoffset = RootPanel.gameObject.transform.localPosition.y;
		while(parent_obj != RootPanel.gameObject)
		{
			groupoffset += parent_obj.transform.localPosition.y ;
			parent_obj = parent_obj.transform.parent.gameObject;
		} 

		float topClip = RootPanel.baseClipRegion.y - RootPanel.baseClipRegion.w/2;
		float bottomClip = RootPanel.baseClipRegion.y + RootPanel.baseClipRegion.w/2;

		float clipLen = 0;
		float posoffset = 0;

		if( groupoffset < topClip || groupoffset - fScrollWidth > topClip)
		{
			ChildPanel.enabled = true;	
		}
		else
		{
			ChildPanel.enabled = false;	
		}


		// Example: fScrollWidth 100, topClip -200 and offset -150 give -250 < -200, so clipLen is
		// 50 and the clip centre sits at -25.
		if(groupoffset - fScrollWidth < topClip)	//置顶
		{ 
			clipLen = groupoffset - topClip; 
			posoffset = -clipLen/2; 
		}
		else if( groupoffset > bottomClip)	//置底
		{
			clipLen = fScrollWidth + (bottomClip- groupoffset);
			posoffset = -fScrollWidth/2 - (fScrollWidth-clipLen)/2; 
		}
		else	//正常模式
		{
			clipLen = fScrollWidth ; 
			posoffset = -fScrollWidth/2; 
		}


		Vector4 clipRagion = ChildPanel.baseClipRegion;
		clipRagion.w = System.Math.Abs(clipLen);
		clipRagion.y = posoffset;
		ChildPanel.baseClipRegion = clipRagion;

		// This last check sets the final enabled state: a clip length of zero or less hides the
		// child panel.
		if( clipLen <= 0)
		{ 
			ChildPanel.enabled = false;	
		}  
		else
		{
			ChildPanel.enabled = true;	
		}
	}
}
