/*
 * Keeps one persistent waiting-mask UI object and a reference count so nested users share a single
 * mask, with MaskHolder pairing ShowMask on construction with HideMask on Dispose for use in using
 * blocks. SysInitial loads the prefab, hides it and keeps it alive across scene loads. HideMask
 * deactivates the mask only once the count falls to zero or below, and a GamePause event resets
 * the count to zero and hides it. SEventData is the event-id-to-handler pair that systems return
 * from GetEventMap.
 */
using System;
using UnityEngine;
using csproto;
/**
 * @brief  遮罩系统. 加载遮罩资源, 显示并关闭触摸.
 ************************/
public struct SEventData
{
    public int                  eventKey;
    public DGameEventHandle     eventHandle;
    
    public SEventData(int eventKey, DGameEventHandle eventHandle)
    {
        this.eventKey = eventKey;
        this.eventHandle = eventHandle;
    }
}

public class CMaskSys : CGameSystem
{
    //! @brief Mask prefab path
    const string            cPrefabPath     =   "UI/Common/WaitingMask";
    
    //! @brief mask object
    public GameObject       mObj;
    public CWaitingMaskUICtrl mUICtrl;

    // 当前有效的引用数,
    int mRefCnt;
	
	public CMaskSys()
    {
    }
	
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.GamePause, new DGameEventHandle(OnGamePause)),
        };
    }
    
    private bool OnGamePause(IEvent evt)
    {
		if(mObj!=null&&mObj.activeSelf)
		{
            // Holders disposed after this reset take the count below zero; HideMask compares with
            // <= 0, so those calls still keep the mask hidden.
            mRefCnt = 0;
			mObj.SetActive(false);
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.Mask, "HideMaskOnGamePause: " + mRefCnt);
		}
		
        return false;
    }
	
	// Use this for initialization
	public override void SysInitial()
    {	
        base.SysInitial();
		
		// 加载 Mask prefab
        mObj = (GameObject)GameObject.Instantiate(Resources.Load(cPrefabPath));
		
		// 获取Mask组件
		mUICtrl = mObj.GetComponent<CWaitingMaskUICtrl>();
	
	    mObj.SetActive(false);		
		// 跳转场景切换时不销毁.
		GameObject.DontDestroyOnLoad(mObj);
	}
	
	/// <summary>
	/// 显示 Mask, 禁用触屏事件.
	/// </summary>
	public void ShowMask(int mode)
	{
        // The count rises even when the object or controller is missing, so every later HideMask
        // still has a ShowMask to pair with.
        mRefCnt++;
        if (mObj != null && mUICtrl != null)
        {
            mObj.SetActive(true);
            mUICtrl.SetMode(mode);
            // Each show clears the description; SetDescribe after ShowMask sets new text.
            mUICtrl.SetDescribeText(string.Empty);
            mUICtrl.StartChangeTxt();
        }

        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Mask, "ShowMask: " + mRefCnt);
	}

    public void SetPercent(int nPercent)
    {
        if (mUICtrl)
        {
            mUICtrl.SetPercent(nPercent);
        }
    }

	/// <summary>
	/// 隐藏 Mask, 恢复触屏事件.
	/// </summary>
	public void HideMask()
	{
        mRefCnt--;
        // With two nested holders the count goes 2 to 1 and the mask stays, then 1 to 0 and it
        // hides.
        if (mObj != null && mRefCnt <= 0)
        {
            mObj.SetActive(false);
        }

        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Mask, "HideMask: " + mRefCnt);
	}

    public void SetDescribe(string strDesc)
    {
		if(mUICtrl!=null)
		{
        mUICtrl.SetDescribeText(strDesc);
		}
    }
}

public class MaskHolder : IDisposable
{
    public enum EType
    {
        Form = -1,
    }

    public MaskHolder()
    {
        CMaskSys sys = CGameRoot.GetGameSystem<CMaskSys>();
        // Uses mode 0.
        sys.ShowMask(0);
    }

    public MaskHolder(int mode)
    {
        CMaskSys sys = CGameRoot.GetGameSystem<CMaskSys>();
        if (sys != null)
        {
            sys.ShowMask(mode);
        }
    }

    #region IDisposable 成员

    public void Dispose()
    {
        CMaskSys sys = CGameRoot.GetGameSystem<CMaskSys>();
        if (sys != null)
        {
            // Each Dispose releases one reference taken by the constructor.
            sys.HideMask();
        }
    }

    #endregion

}
