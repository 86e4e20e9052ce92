/*
 * Game system that, on every update, copies up to four device touches into a static STouch array
 * read through Touches and TouchesLen. It keeps each finger's start position and start time across
 * frames. It also opens a quit confirmation when Escape is pressed in the game configuration, and
 * quits the application if Yes is chosen.
 */
using System;
using UnityEngine;
public class TouchSimulator : CGameSystem
{
	private const int cMaxTouches = 4;

	private const int cMouseKey = 0;

	/// <summary>
	/// Holds the previous frame's touches. SysUpdate reads their start data, then overwrites the
	/// array with newList.
	/// </summary>
	private static STouch[] mTouches = new STouch[4];

	private static STouch[] newList = new STouch[4];

	private static int mTouchLen = 0;

	private bool mShowingQuitMsgBox;

	public static STouch[] Touches
	{
		get
		{
			return TouchSimulator.mTouches;
		}
	}

	public static int TouchesLen
	{
		get
		{
			return TouchSimulator.mTouchLen;
		}
	}

	public override void SysUpdate()
	{
		int touchIdx = 0;
		int i = 0;
		while (i < Input.touchCount)
		{
			Touch touch = Input.touches[i];
			TouchSimulator.newList[touchIdx].deltaPosition = new Vector3(touch.deltaPosition.x, touch.deltaPosition.y, 0f);
			TouchSimulator.newList[touchIdx].position = new Vector3(touch.position.x, touch.position.y, 0f);
			TouchSimulator.newList[touchIdx].phase = touch.phase;
			TouchSimulator.newList[touchIdx].fingerId = touch.fingerId;
			TouchSimulator.newList[touchIdx].deltaTime = touch.deltaTime;
			TouchSimulator.newList[touchIdx].tapCount = touch.tapCount;
			// A new touch records its own start. Any other phase copies startPosition and
			// startTime from last frame's entry with the same fingerId.
			if (touch.phase == TouchPhase.Began)
			{
				TouchSimulator.newList[touchIdx].startPosition = TouchSimulator.newList[touchIdx].position;
				TouchSimulator.newList[touchIdx].startTime = Time.realtimeSinceStartup;
			}
			else
			{
				for (int j = 0; j < TouchSimulator.mTouches.Length; j++)
				{
					if (TouchSimulator.mTouches[j].fingerId == touch.fingerId)
					{
						TouchSimulator.newList[touchIdx].startPosition = TouchSimulator.mTouches[j].startPosition;
						TouchSimulator.newList[touchIdx].startTime = TouchSimulator.mTouches[j].startTime;
						break;
					}
				}
			}
			touchIdx++;
			// Stops after cMaxTouches entries, so a fifth finger is ignored.
			if (touchIdx >= 4)
			{
				break;
			}
			i++;
		}
		TouchSimulator.newList.CopyTo(TouchSimulator.mTouches, 0);
		// Only entries below TouchesLen belong to this frame.
		TouchSimulator.mTouchLen = touchIdx;
		// The flag keeps repeated Escape presses from opening more boxes until QuitGameCallBack
		// clears it.
		if (Input.GetKeyDown(KeyCode.Escape) && !this.mShowingQuitMsgBox && CGameRoot.ConfigType == EGameRootCfgType.Game)
		{
			CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.ExitMsgBoxShow));
			CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "是否要退出游戏", "确定", "取消", new DMsgBoxCallback(this.QuitGameCallBack));
			this.mShowingQuitMsgBox = true;
			CGameSystem.Log(ELogLevel.Debug, ELogTag.None, "ShowingQuitMsgBox = true");
		}
	}

	public void QuitGameCallBack(EMsgBoxBtnType btnType, bool hideByCode)
	{
		// Cleared for any button, so Escape works again however the box closes; only Yes quits.
		this.mShowingQuitMsgBox = false;
		CGameSystem.Log(ELogLevel.Debug, ELogTag.None, "ShowingQuitMsgBox = false");
		if (btnType == EMsgBoxBtnType.Yes)
		{
			Application.Quit();
		}
	}
}
