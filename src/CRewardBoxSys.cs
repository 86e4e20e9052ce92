/*
 * Shows a reward chest popup built from the values stored by SetReward. SetReward has to run
 * before the system is entered, because SysEnter shows the UI at once using the stored info and
 * count. The UI prefab is loaded and instantiated once and then reused until CloseUI destroys it.
 * The open button plays the box; the continue button hides the chest views, runs an optional close
 * callback and then switches state unless the target is None.
 */
using System;
using UnityEngine;
using csproto;

public class CRewardBoxSys : CGameSystem
{
    private const string cUIPrefabPath = "UI/RewardBox/RewardBox";
    public CRewardBoxUICtrl mUICtrl;

    private EStateType mGotoState;
    private byte mType;
    private int mId;
    private int mNum;
    private string mInfo;

    /// <summary>
    /// Only stores the values; ShowUI reads them when the popup is shown.
    /// </summary>
    public void SetReward(EStateType gotoState, byte chestType, int chestId, int chestNum, string info)
    {
        mGotoState  = gotoState;
        mType       = chestType;
        mId         = chestId;
        mNum        = chestNum;
        mInfo       = info;
    }

    public override bool SysEnter()
    {
        ShowUI(null);

        Debug.Log("CRewardBoxSys SysEnter");

        return false;
    }

    public void ShowUI(DVoid onClose)
    {
        if ( mUICtrl == null )
        {
            // Loaded from a Resources folder, using a path given without a file extension.
            GameObject tpl  = (GameObject)Resources.Load(cUIPrefabPath);
            GameObject gobj = (GameObject)UnityEngine.Object.Instantiate(tpl);

            mUICtrl  = gobj.GetComponent<CRewardBoxUICtrl>();
        }

        mUICtrl.Label_Floor.text = mInfo;
        // A count of 5 shows "X5".
        mUICtrl.Label_GoldNum.text = string.Format("X{0}", mNum);
        mUICtrl.Initial();

        // The click handlers are assigned, not added, so each ShowUI call replaces the previous
        // handlers instead of stacking them.
        mUICtrl.Btn_Open_Listener.onClick = (GameObject)=>
        {
            mUICtrl.OpenBox();
        };

        mUICtrl.Btn_Conti_Listener.onClick = (GameObject)=>
        {
            Debug.Log("Btn_Conti_Listener.onClick");

            mUICtrl.Chest.gameObject.SetActive(false);
            mUICtrl.Opened.gameObject.SetActive(false);
            // SysEnter passes null, so only popups opened directly with a callback run one here.
            if (onClose != null)
            {
                onClose();
            }

            // None means stay in the current state once the box is closed.
            if (mGotoState != EStateType.None)
            {
                CGameRoot.SwitchToState(mGotoState);
            }
        };
    }

    public override void SysLeave()
    {
        CloseUI();
    }

    public void CloseUI()
    {
        if ( mUICtrl != null )
        {
            // The texture is released before the object is destroyed, and the field is nulled so
            // the next ShowUI loads the prefab again.
            mUICtrl.ReleaseTexture();

            UnityEngine.Object.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }
    }
}
