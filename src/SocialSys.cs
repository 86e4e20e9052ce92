/*
 * Game system for the social panel. It loads a UI prefab on demand, wires its buttons, tabs and
 * per-row heart buttons, and fills each friend tab lazily the first time that tab is selected.
 * Network responses for starting a voice stage or a rhythm floor, and the room game begin notice,
 * feed an in-memory list of recently met players. The panel is hidden when the game leaves the
 * main page and reopened on return only if it was open then; closing it by hand cancels the
 * reopen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SocialSys : CGameSystem
{
    public const string cUIPerfabPath = "UI/Social/Social";

    public SocialController mUICtrl = null;
    public GameObject root;

    /// <summary>
    /// UI之外的页面切换状态时是否关闭UI
    /// </summary>
    bool isClosedBySwitchState = false;
    //---------------------StateChangeCheck----------------------
    private readonly List<Player> recentPlayers = new List<Player>();
    public SocialSys()
    {
    }

    /// <summary>
    /// 系统事件监听
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        // Each entry binds a protocol message id to its handler; all three add players to the
        // recent list.
        return new SEventData[]
            {
                 new SEventData(csproto.csprotoMacros.CS_RES_START_VOICE_STAGE, OnNetResponse_StartVoiceStage),
                 new SEventData(csproto.csprotoMacros.CS_RES_START_RHYTHM_FLOOR, OnNetResponse_StartRhythmFloor),
                 new SEventData(csproto.csprotoMacros.CS_NOTIFY_ROOMGAME_BEGIN, OnNetNotify_RoomGame_Begin),
            };
    }

    public override bool SysEnter()
    {
        // 主页面的切换状态
        CGameRoot.OnPreStateChange += NewsSys_CGameRoot_OnPreStateChange;
        CGameRoot.OnStateChange += NewsSys_CGameRoot_OnStateChange;

        return true;
    }
    public override IEnumerator SysEnterCo()
    {
        yield return null;
    }
    public override void SysLeave()
    {
        CGameRoot.OnPreStateChange -= NewsSys_CGameRoot_OnPreStateChange;
    }
    //------------------------------------------------

    public IEnumerator Show()
    {
        yield return StartCoroutine(InitUI());
    }
    IEnumerator InitUI()
    {
        // Returning while root exists keeps a second Show from building another panel and
        // attaching its handlers twice.
        if (root != null)
            yield break;

        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = Object.Instantiate(prefab) as GameObject;
        mUICtrl = root.GetComponentInChildren<SocialController>();
        NGUITools.BringForward(root);

        // The platform friends tab title depends on the login system's IsWeiXin flag.
        mUICtrl.label_PlatformFriend.text = CGameRoot.GetGameSystem<CLoginSys>().IsWeiXin ? "微信好友" : "QQ好友";

        EventDelegate.Add(mUICtrl.button_Close.onClick, NewsController_Button_Close_OnClick);
        EventDelegate.Add(mUICtrl.toggle_RecentPlayer.onChange, NewsController_Toggle_RecentPlayer_OnChange);
        EventDelegate.Add(mUICtrl.toggle_GameFriend.onChange, NewsController_Toggle_GameFriend_OnChange);
        EventDelegate.Add(mUICtrl.toggle_PlatformFriend.onChange, NewsController_Toggle_PlatformFriend_OnChange);
        EventDelegate.Add(mUICtrl.toggle_LBS.onChange, NewsController_Toggle_LBS_OnChange);
        mUICtrl.eventlistener_Mask.onClick += NewsController_Eventlistener_Mask_OnClick;
        // All four lists share one heart-button handler; the row controller passed in carries the
        // target player's id.
        mUICtrl.listContrller_GameFriend.item_Button_LovePoint_OnClick += NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_LBS.item_Button_LovePoint_OnClick += NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_PlatformFriend.item_Button_LovePoint_OnClick += NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_RecentPlayer.item_Button_LovePoint_OnClick += NewsListController_Item_Button_LovePoint_OnClick;

        yield return null;
    }
    public void Hide()
    {
        if (mUICtrl == null)
            return;

        // Each subscription made in InitUI is removed here before the root is destroyed, so this
        // list must stay in step with the attach list.
        EventDelegate.Remove(mUICtrl.button_Close.onClick, NewsController_Button_Close_OnClick);
        EventDelegate.Remove(mUICtrl.toggle_RecentPlayer.onChange, NewsController_Toggle_RecentPlayer_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_GameFriend.onChange, NewsController_Toggle_GameFriend_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_PlatformFriend.onChange, NewsController_Toggle_PlatformFriend_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_LBS.onChange, NewsController_Toggle_LBS_OnChange);
        mUICtrl.eventlistener_Mask.onClick -= NewsController_Eventlistener_Mask_OnClick;
        mUICtrl.listContrller_GameFriend.item_Button_LovePoint_OnClick -= NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_LBS.item_Button_LovePoint_OnClick -= NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_PlatformFriend.item_Button_LovePoint_OnClick -= NewsListController_Item_Button_LovePoint_OnClick;
        mUICtrl.listContrller_RecentPlayer.item_Button_LovePoint_OnClick -= NewsListController_Item_Button_LovePoint_OnClick;

        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();            
            Object.Destroy(root);
            // Clearing root lets the next Show rebuild the panel from the prefab.
            root = null;
        }
        // Runs after the root is destroyed so that assets used only by the panel can be released.
        Resources.UnloadUnusedAssets();
    }

    void NewsSys_CGameRoot_OnPreStateChange(EStateType newState, EStateType oldState)
    {
        // 客户端主动切状态，关闭界面
        if (oldState == EStateType.MainPage)
        {
            // Leaving the main page with no panel open does nothing and leaves the reopen flag as
            // it was.
            if (mUICtrl == null)
                return;
            isClosedBySwitchState = true;
            Hide();
        }
        else if(newState == EStateType.MainPage && isClosedBySwitchState)
        {
           // Reopens only when a state switch closed the panel; the flag stays set, so later
           // returns to the main page also reopen it until the user closes it.
           StartCoroutine(Show());
        }
    }
    void NewsSys_CGameRoot_OnStateChange(EStateType newState, EStateType oldState)
    {
    }

    void NewsController_Button_Close_OnClick()
    {
        // Clearing the flag stops the panel from reappearing on the next return to the main page.
        isClosedBySwitchState = false;
        Hide();
    }
    void NewsController_Eventlistener_Mask_OnClick(GameObject go)
    {
        isClosedBySwitchState = false;
        Hide();
    }
    void NewsController_Toggle_RecentPlayer_OnChange()
    {
        // onChange also fires for toggles turning off, so only the newly selected tab does any
        // work.
        if (!UIToggle.current.value)
            return;
        // The recent tab is filled once per panel instance, so players met after that show only
        // once the panel is rebuilt.
        if (mUICtrl.listContrller_RecentPlayer.ItemCount > 0)
            return;
        SetPlayers(mUICtrl.listContrller_RecentPlayer,recentPlayers, false);        
    }

    void NewsController_Toggle_GameFriend_OnChange()
    {
        if (!UIToggle.current.value)
            return;
        if (mUICtrl.listContrller_GameFriend.ItemCount == 0)
        {
            SetPlayers(mUICtrl.listContrller_GameFriend,CGameRoot.GetGameSystem<PlayerSys>().fans, false);
        }
        // The count shown is the table's child count after filling.
        mUICtrl.label_Tips.text = "[FF9100]当前好友数量：[-]" + mUICtrl.listContrller_GameFriend.table.transform.childCount.ToString() + "个";
    }

    void NewsController_Toggle_PlatformFriend_OnChange()
    {
        if (!UIToggle.current.value)
            return;
        if (mUICtrl.listContrller_PlatformFriend.ItemCount == 0)
        {
            // Only the platform friends list shows heart buttons, which needs each player to have
            // an entry in the energy system's give list.
            SetPlayers(mUICtrl.listContrller_PlatformFriend, CGameRoot.GetGameSystem<PlayerSys>().friends, true);
        }
        mUICtrl.label_Tips.text = "[FF9100]当前好友数量：[-]" + mUICtrl.listContrller_PlatformFriend.table.transform.childCount.ToString() + "个";
    }

    void NewsController_Toggle_LBS_OnChange()
    {
        if (!UIToggle.current.value)
            return;
        if (mUICtrl.listContrller_LBS.ItemCount > 0)
            return;
    }

    void NewsListController_Item_Button_LovePoint_OnClick(SocialItemController controller)
    {
        CGameRoot.GetGameSystem<EnergySys>().SendRequest_GiveFriendEnergy(controller.id);
        // The energy request is sent before the dialog opens, so choosing not to tell still gives
        // the heart; Yes additionally sends a push to that player.
        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "成功送出爱心", "告诉ta", "不告诉ta", (btnType, hideByCode) =>
        {
            if (btnType == EMsgBoxBtnType.Yes)
            {
                StartCoroutine(CGameRoot.GetGameSystem<PushSys>().Push(controller.id, EShareTag.SEND_ROSE, "MSG_HEART_SEND"));
            }
        });
    }

    bool OnNetResponse_StartVoiceStage(IEvent evt)
    {
        CNetSysEvent netEvent = evt as CNetSysEvent;
        csproto.CSResStartVoiceStage msg = netEvent.mMsg.stBody.stStartVoiceStage;
        // A nonzero result records no one and returns false.
        if( (int)msg.iResult != 0)
            return false;
        // The friends currently selected for the session are taken as the players met.
        foreach (ulong id in CGameRoot.GetGameSystem<CSelectFriendsSys>().GetCurSelectFriends())
        {
            AddRecentPlayer(id);
        }
        return true;
    }

    bool OnNetResponse_StartRhythmFloor (IEvent evt)
    {
        CNetSysEvent netEvent = evt as CNetSysEvent;
        csproto.CSResStartRhythmFloor msg = netEvent.mMsg.stBody.stStartRhythmFloor;
        if((int)msg.iResult != 0)
            return false;
        foreach (ulong id in CGameRoot.GetGameSystem<CSelectFriendsSys>().GetCurSelectFriends())
        {
            AddRecentPlayer(id);
        }
        return true;
    }

    bool OnNetNotify_RoomGame_Begin(IEvent evt)
    {
        foreach (ulong id in CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData.mPlayerDic.Keys)
        {
            AddRecentPlayer(id);
        }
        // Unlike the two response handlers, this returns false after adding every room member.
        return false;
    }

    public void SetPlayers(SocialListController controller, List<Player> players, bool hasLovePoint)
    {
        // The list is cleared first so refilling never duplicates rows.
        UIAssist.ClearList(controller.scrollView, controller.table);
        foreach (Player player in players)
        {
            SocialListController.LovePointState state;
            if (!hasLovePoint)
                state = SocialListController.LovePointState.None;
            else
            {
                GiveEnergy ge = null;
                if (!CGameRoot.GetGameSystem<EnergySys>().giveEnergyPlayers.TryGetValue(player, out ge))
                {
                    Debug.LogWarning("GiveEnergy no found. (" + player.name + ")");
                    // A player with no give-energy entry is skipped entirely, so the tab can show
                    // fewer rows than the source list has.
                    continue;
                }
                // CanGive shows a sendable heart; otherwise the row shows it as already sent.
                state = ge.CanGive ? SocialListController.LovePointState.CanSend : SocialListController.LovePointState.Sent;
            }
            controller.AddItem(player, state);
            controller.table.repositionNow = true;
        }

        StartCoroutine(UIListAssist.ResetPosition(controller.scrollView));        
    }

    private void AddRecentPlayer(ulong id)
    {
        PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
        Player player = pSys.GetPlayer(id);
        // The local player and anyone already listed are skipped, so the list keeps first-met
        // order without duplicates.
        if (player == pSys.self)
            return;

        if (recentPlayers.Contains(player))
            return;
        recentPlayers.Add(player);
    }
}
