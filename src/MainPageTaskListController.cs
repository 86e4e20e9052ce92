/*
 * Adds task entries to the main page list. AddItem skips entries whose award flag is 4. It looks
 * up each task in record table 16 to choose the row's type and styling, and sets the corner mark
 * from the award flag. It then loads the NPC portrait asynchronously and forwards button clicks to
 * item_OnClick.
 */
using System;
using UnityEngine;

public class MainPageTaskListController : ListController
{
	public enum Type
	{
		Main,
		Sub,
		Daily,
		Award,
	}
	
	public delegate void ItemDelegate(TaskItemUICtrl controller);
	public ItemDelegate item_OnClick;
	
	private CLoadReqList mLoadReqList;
	
	protected override void Start ()
	{
		base.Start();
	
	}
	
	void Test()
	{
		for(int i=0; i<10; i++)
		{
			var data = new csproto.CSTaskCommonData();
			data.bAwardFlg = 1;
			AddItem(data);
		}
		
		table.Reposition();
	}
	
	public void AddItem(csproto.CSTaskCommonData data)
	{
		if(data.bAwardFlg == 4) return;
		
		var item = NGUITools.AddChild(table.gameObject, prefab_Item);
		var controller = PrefabHelper.Find<TaskItemUICtrl>(item);
		controller.taskID = data.iID;
		
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ResTable.ResTask resTask = recordSys.GetRecord<ResTable.ResTask>(16, controller.taskID);
		
		if (resTask != null)
		{
			// bType 3 maps to Main, 2 to Award and 1 to Daily. Other values, or a missing record,
			// leave the prefab styling and a taskType of 0, and the Sub style is never chosen
			// here.
			if (resTask.bType == 3)
			{
				controller.SetType(Type.Main);
				controller.taskType = 3;
			}
			else if (resTask.bType == 2) 
			{
				controller.SetType(Type.Award);
				controller.taskType = 2;
			}
			else if (resTask.bType == 1) 
			{
				controller.SetType(Type.Daily);
				controller.taskType = 1;
			}
		}
		controller.SetMark((int)data.bAwardFlg);
		
		LoadNpcIcon(controller);
		
		EventDelegate.Add(controller.button_Task.onClick, () => {
			if(item_OnClick != null)
			{
				item_OnClick(controller);
			}
		});
	}
	
	public void LoadNpcIcon(TaskItemUICtrl controller)
	{
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ResTable.ResTask resTask = recordSys.GetRecord<ResTable.ResTask>(16, controller.taskID);
		if (resTask == null)
		{
			return;
		}

		// An NPC ID string X gives the path "tasknpc/mainpage/X.png". SetDirty is called after the
		// texture is swapped so the widget redraws.
		string npcNameString = CUtility.TdrBytesToString(resTask.szNpcID);
		string resPath = "tasknpc/mainpage/" + npcNameString + ".png";
		CResourceSys resSys = CGameRoot.GetGameSystem<CResourceSys>();
		resSys.LoadIcon(EIconPoolType.TaskMain, resPath, delegate(Texture2D tex) {
			if(tex != null)
			{
				controller.texture_Npc.mainTexture = tex;
				controller.texture_Npc.SetDirty();
			}
		});
	}
	
}
