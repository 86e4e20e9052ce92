/*
 * Game system that owns the shared top bar. On entry it loads the bar prefab, keeps it across
 * scene loads, binds the player's profile to it, and subscribes to button clicks, state changes
 * and energy changes, then leaves the bar hidden. The bar is shown only after a change into
 * RhythmFloorStart and is hidden before every state change and after any other. SysLeave removes
 * those subscriptions and destroys the controller's object. A server VIP level notification
 * updates the head's VIP level.
 */
using System.Collections;
using UnityEngine;

public class TopBarSys : CGameSystem
{
    public const string cUIPerfabPath = "UI/Common/TopBar";

    public TopBarCtrl mUICtrl;

    private GameObject root;

    public override SEventData[] GetEventMap()
    {
        // Registers only the VIP change notification; its handler returns false in every path.
        return new SEventData[] { new SEventData(csproto.csprotoMacros.CS_NOTIFY_VIP_LEVEL_CHANGE, OnNetNotify_VIPLevelChange) };
    }

    public override bool SysEnter()
    {
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        GameObject prefab = (GameObject)Resources.Load(cUIPerfabPath, typeof(GameObject));
        root = (GameObject)GameObject.Instantiate(prefab);
        // One frame passes between instantiating the bar and querying its components and wiring
        // handlers.
        yield return null;
        GameObject.DontDestroyOnLoad(root);
        mUICtrl = root.GetComponentInChildren<TopBarCtrl>();
        PlayerPlatformInfo.Instance.Set(EIconPoolType.TopBar, (Player)CGameRoot.GetGameSystem<PlayerSys>().self, mUICtrl.label_Nickname, mUICtrl.texture_Profile, mUICtrl.headCtrl);
        EventDelegate.Add(mUICtrl.button_AddDiamond.onClick, TopBarCtrl_Button_AddDiamond_OnClick);
        EventDelegate.Add(mUICtrl.button_AddGold.onClick, TopBarCtrl_Button_AddGold_OnClick);
        EventDelegate.Add(mUICtrl.button_AddEnergy.onClick, TopBarCtrl_Button_AddEnergy_OnClick);
        CGameRoot.OnPostStateChange += CGameRoot_OnPostStateChange;
        CGameRoot.OnPreStateChange += CGameRoot_OnPreStateChange;
        CGameRoot.GetGameSystem<EnergySys>().energyChangeDelegate += EnergySys_OnEnergyChange;
        // Starts hidden; the state change handlers decide when to show it.
        NGUITools.SetActive(root, false);
    }

    public override void SysLeave()
    {
        EventDelegate.Remove(mUICtrl.button_AddDiamond.onClick, TopBarCtrl_Button_AddDiamond_OnClick);
        EventDelegate.Remove(mUICtrl.button_AddGold.onClick, TopBarCtrl_Button_AddGold_OnClick);
        EventDelegate.Remove(mUICtrl.button_AddEnergy.onClick, TopBarCtrl_Button_AddEnergy_OnClick);
        CGameRoot.GetGameSystem<EnergySys>().energyChangeDelegate -= EnergySys_OnEnergyChange;
        CGameRoot.OnPostStateChange -= CGameRoot_OnPostStateChange;
        CGameRoot.OnPreStateChange -= CGameRoot_OnPreStateChange;
        GameObject.Destroy(mUICtrl.gameObject);
        mUICtrl = null;
    }

    void EnergySys_OnEnergyChange(int lastNum, int num)
    {
        mUICtrl.SetEnergy(lastNum, num);
    }

    void CGameRoot_OnPreStateChange(EStateType newState, EStateType oldState)
    {
        // Hidden before every state change, so the bar never shows during a transition.
        root.SetActive(false);
    }

    void CGameRoot_OnPostStateChange(EStateType newState, EStateType oldState)
    {
        // Only RhythmFloorStart shows the bar. Inside this branch newState != MainPage is always
        // true, so the back button is always set visible. It snaps into place when the bar was
        // hidden and animates when the bar was already active.
        if (newState == EStateType.RhythmFloorStart)
        {
            mUICtrl.SetBackButtonVisible(newState != EStateType.MainPage, !root.activeSelf);
            root.SetActive(true);
        }
        else
        {
            root.SetActive(false);
        }
    }


    void TopBarCtrl_Button_AddDiamond_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);
    }

    void TopBarCtrl_Button_AddGold_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyGold);
    }

    void TopBarCtrl_Button_AddEnergy_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyEnergy);
    }

    bool OnNetNotify_VIPLevelChange(IEvent evt)
    {
        // Returns early when no controller exists, as before entry completes or after SysLeave.
        if (null == mUICtrl)
        {
            return false;
        }
        CNetSysEvent netEvt = evt as CNetSysEvent;
        csproto.CSNotifyVipLevelChange msg = netEvt.mMsg.stBody.stNotifyVipLevelChange;
        mUICtrl.headCtrl.SetVipLevel(msg.wNewLevel);
        return false;
    }
}
