/*
 * One row of the main page task list. taskID and taskType are filled in by
 * MainPageTaskListController. SetType chooses the border sprite set, the label outline colour and
 * the NPC portrait sprite for the row's type. SetMark shows a "new" or "finished" marker, or hides
 * it.
 */
using System;
using UnityEngine;

public class TaskItemUICtrl : MonoBehaviour
{
	public int taskID;
	public int taskType;
	
	public UILabel label_Type;
	public UIButton	button_Task;
	public UISprite sprite_NPC;
	public UISprite sprite_Mark;
	public UITexture texture_Npc;
	
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetType(MainPageTaskListController.Type type)
	{
		switch(type)
		{
		// Main and Sub do not set label_Type.text, so those rows keep the prefab's text or the
		// text from a previous call.
		case MainPageTaskListController.Type.Main:
			// All four button states get the same sprite, so the border does not change on hover,
			// press or disable.
			button_Task.normalSprite = button_Task.hoverSprite = button_Task.pressedSprite = button_Task.disabledSprite = "Button_Task_Border1";
			label_Type.effectColor = new Color(0.5647059f, 0.1058824f, 0.1058824f);
			sprite_NPC.spriteName = "Profile_NPC1";
			break;
			
		case MainPageTaskListController.Type.Sub:
			button_Task.normalSprite = button_Task.hoverSprite = button_Task.pressedSprite = button_Task.disabledSprite = "Button_Task_Border2";
			label_Type.effectColor = new Color(0.4352941f, 0.04705882f, 0.5450981f);
			sprite_NPC.spriteName = "Profile_NPC2";
			break;
			
		case MainPageTaskListController.Type.Daily:
			button_Task.normalSprite = button_Task.hoverSprite = button_Task.pressedSprite = button_Task.disabledSprite = "Button_Task_Border3";
			label_Type.text = "日常";
			label_Type.effectColor = new Color(0.3960784f, 0.2470588f, 0.01176471f);
			sprite_NPC.spriteName = "Profile_NPC3";
			break;
			
		case MainPageTaskListController.Type.Award:
			button_Task.normalSprite = button_Task.hoverSprite = button_Task.pressedSprite = button_Task.disabledSprite = "Button_Task_Border4";
			label_Type.text = "悬赏";
			label_Type.effectColor = new Color(0.2196078f, 0.3098039f, 0.0f);
			sprite_NPC.spriteName = "Profile_NPC4";
			break;
			
		default: break;
		}
	}
	
	/// <summary>
	/// Flag 1 shows Icon_Task_New and flag 3 shows Icon_Task_Finish; every other value, including
	/// 2, hides the mark. SetAnchor(null) detaches the anchors so MakePixelPerfect can resize the
	/// sprite to the native size of its new image.
	/// </summary>
	public void SetMark(int flag)
	{
		if(flag == 1)
		{
			sprite_Mark.enabled = true;
			sprite_Mark.spriteName = "Icon_Task_New";
			sprite_Mark.SetAnchor(null);
			sprite_Mark.MakePixelPerfect();
		}
		else if(flag == 3)
		{
			sprite_Mark.enabled = true;
			sprite_Mark.spriteName = "Icon_Task_Finish";
			sprite_Mark.SetAnchor(null);
			sprite_Mark.MakePixelPerfect();
		}
		else
		{
			sprite_Mark.enabled = false;
		}
	}
}
