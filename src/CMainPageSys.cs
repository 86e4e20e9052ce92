/*
 * Runs the main page screen. When the system enters, it loads the page prefab and binds every
 * button and the task list to handlers, which mostly switch game state or open other systems. It
 * then queues the startup popups and fills badges, task rows and level-gated buttons. Login-bonus
 * notifications from the server only set day counters and show flags. InitShowPopup reads those
 * flags later to decide which bonus windows to queue, and the claim request and its response close
 * those windows. Level-up events hide and restore the page, logout or a switch to the Login state
 * resets the one-shot popup flags, and SysLeave unbinds the buttons and destroys the page and any
 * bonus windows still alive.
 */
using System.Collections;
using System.Collections.Generic;
using csproto;
using UnityEngine;

/// <summary>
/// A game system whose UI exists only between SysEnterCo and SysLeave, so code that reaches into
/// mUICtrl either checks it for null first or runs only while the page is built.
/// </summary>
public class CMainPageSys : CGameSystem
{
    /// <summary>
    /// Resources path of the main page prefab, loaded and instantiated once per SysEnterCo.
    /// </summary>
    public const string cUIPerfabPath = "UI/MainPage/MainPage";
    /// <summary>
    /// Prefab of the seven-day bonus window; a fresh copy is instantiated each time ShowLoginBonus
    /// runs from the popup queue.
    /// </summary>
    public const string LoginBonusUIPerfabPath = "UI/LoginBonus/LoginBonusUIPrefab";
    /// <summary>
    /// Prefab of the fourteen-day bonus window, instantiated by ShowLoginBonus14Day in the same
    /// way.
    /// </summary>
    public const string LoginBonus14DayUIPerfabPath = "UI/LoginBonus/LoginBonus14DayUIPrefab";
    /// <summary>
    /// The instantiated page; null before SysEnterCo and after SysLeave, and toggled by the
    /// level-up handlers.
    /// </summary>
    public GameObject root;
    public MainPageCtrl mUICtrl;
    /// <summary>
    /// Set from outside this class; InitShowPopup queues ShowPopValueTips when it is true and
    /// clears it at once.
    /// </summary>
    public bool m_bShowPopvalueTips;

    /// <summary>
    /// Active state the page had when the level-up view opened; OnLeaveLevelUp puts it back.
    /// </summary>
    private bool mCacleMainPageActivite = false;
    /// <summary>
    /// Day count from the continuous-login notification; values 1 to 7 make the seven-day window
    /// eligible, and ShowLoginBonus compares each slot's day against it.
    /// </summary>
    private byte m_loginBonusDay = 0;
    /// <summary>
    /// Raised by the login-day notification and cleared when the window is queued or when a
    /// seven-day claim succeeds.
    /// </summary>
    private bool m_bShowLoginBonus = false;
    /// <summary>
    /// One-shot flags for the charm guide and game award popups; both go back to true on logout or
    /// on entering the Login state.
    /// </summary>
    private bool m_bShowCharm = true;
    private bool m_bGameReward = true;
    private GameObject m_loginBonusObj;
    /// <summary>
    /// Current day of the fourteen-day sign-in, valid from 1 to 14; ShowEffectRecieve uses it minus
    /// one as a slot index.
    /// </summary>
    private byte m_loginBonus14Day = 0;
    /// <summary>
    /// Unlike the seven-day flag, this stays set after queuing; only a successful fourteen-day
    /// claim clears it, and NetRequest_LoginAward refuses fourteen-day claims while it is false.
    /// </summary>
    private bool m_bShowLoginBonus14Day = false;
    private GameObject m_loginBonus14DayObj;
    /// <summary>
    /// Slot controls of the latest fourteen-day window in day order; icon callbacks and the receive
    /// effect index into it, and SysLeave sets it to null.
    /// </summary>
    private List<LoginBonus14DayItem> m_14DayItemList;
    /// <summary>
    /// One entry per day, holding 1 when that day's bit is set in the server's award stamp and 0
    /// otherwise.
    /// </summary>
    int[] m_loginBonus14DayState = new int[14];

    public override SEventData[] GetEventMap()
    {
        // Pairs each network message or system event id with its handler; every handler listed
        // here returns false.
        return new SEventData[] {
        new SEventData(csprotoMacros.CS_NOTIFY_CONT_LOGIN_DAYS,NetResponse_NotifyLoginBonus),
        new SEventData(csprotoMacros.CS_NOTIFY_SIGNIN_AWARD_INFO,NetResponse_NotifyLoginBonus14Day),
        new SEventData(csprotoMacros.CS_RES_CONT_LOGIN_AWARD,NetResponse_LoginAward),
        new SEventData(csprotoMacros.CS_NOTIFY_LEVEL_UP, OnNetNotify_LevelUp),
        new SEventData((int)ESysEvent.EnterLevelUp, OnEnterLevelUp),
        new SEventData((int)ESysEvent.LeaveLevelUp, OnLeaveLevelUp),
        new SEventData((int)ESysEvent.LoginOut, OnLogOut),
        };
    }

    /// <summary>
    /// EnterLevelUp hides the main page and remembers whether it was visible. LeaveLevelUp restores
    /// that exact state rather than forcing the page on.
    /// </summary>
    private bool OnEnterLevelUp(IEvent evt)
    {
        // Reset first so that, with no page built, a value saved on an earlier level-up is not
        // restored later.
        mCacleMainPageActivite = false;
        if (root != null)
        {
            mCacleMainPageActivite = root.activeSelf;
            root.SetActive(false);
        }
        return false;
    }

    /// <summary>
    /// Restores the saved state instead of forcing the page on; if no EnterLevelUp came first, the
    /// initial false is used and the page stays hidden.
    /// </summary>
    public bool OnLeaveLevelUp(IEvent evt)
    {
        if (root != null)
        {
            root.SetActive(mCacleMainPageActivite);
        }
        return false;
    }

    /// <summary>
    /// No setup happens here; the page is built in the SysEnterCo coroutine.
    /// </summary>
    public override bool SysEnter()
    {
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        // The handler clears the one-shot popup flags and leaves the popup and guider systems
        // whenever the game moves to the Login state.
        CGameRoot.OnPostStateChange += CGameRoot_OnPostStateChange;
        // Everything later in this method depends on mUICtrl, the first MainPageCtrl under the
        // instantiated root.
        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = GameObject.Instantiate(prefab) as GameObject;
        mUICtrl = root.GetComponentInChildren<MainPageCtrl>();

        // 玩家头像框初始化
        PlayerPlatformInfo.Instance.Set(EIconPoolType.MainPage,
                                        (Player)CGameRoot.GetGameSystem<PlayerSys>().self,
                                        mUICtrl.label_Nickname,
                                        mUICtrl.texture_Profile,
                                        mUICtrl.headCtrl);
        // 按钮的事件绑定
        EventDelegate.Add(mUICtrl.button_SingMode.onClick, MainPageCtrl_Button_SingMode_OnClick);
        EventDelegate.Add(mUICtrl.button_DanceHall.onClick, MainPageCtrl_Button_DanceHall_OnClick);
        EventDelegate.Add(mUICtrl.button_Idol.onClick, MainPageCtrl_Button_Idol_OnClick);
        EventDelegate.Add(mUICtrl.button_Idol_Disable.onClick, MainPageCtrl_Button_Idol_Disable_OnClick);
        EventDelegate.Add(mUICtrl.button_Shop.onClick, MainPageCtrl_Button_Shop_OnClick);
        EventDelegate.Add(mUICtrl.button_TopUp.onClick, MainPageCtrl_Button_TopUp_OnClick);
        EventDelegate.Add(mUICtrl.button_Gacha.onClick, MainPageCtrl_Button_Gacha_OnClick);
        EventDelegate.Add(mUICtrl.button_Gacha_Disable.onClick, MainPageCtrl_Button_Gacha_Disable_OnClick);
        EventDelegate.Add(mUICtrl.button_FirstCharge.onClick, MainPageCtrl_Button_FirstCharge_OnClick);
        EventDelegate.Add(mUICtrl.button_SuperAward.onClick, MainPageCtrl_Button_SuperAward_OnClick);
        EventDelegate.Add(mUICtrl.button_Event.onClick, MainPageCtrl_Button_Event_OnClick);
        EventDelegate.Add(mUICtrl.button_Bag.onClick, MainPageCtrl_Button_Bag_OnClick);
        EventDelegate.Add(mUICtrl.button_Notice.onClick, MainPageCtrl_Button_Notice_OnClick);
        EventDelegate.Add(mUICtrl.button_Mail.onClick, MainPageCtrl_Button_Mail_OnClick);
        EventDelegate.Add(mUICtrl.button_Level.onClick, MainPageCtrl_Button_Level_OnClick);
        EventDelegate.Add(mUICtrl.button_MagicHouse.onClick, MainPageCtrl_Button_MagicHouse_OnClick);
        EventDelegate.Add(mUICtrl.button_MagicHouse_Disable.onClick, MainPageCtrl_Button_MagicHouse_Disable_OnClick);
        EventDelegate.Add(mUICtrl.button_Rank.onClick, MainPageCtrl_Button_Rank_OnClick);
        EventDelegate.Add(mUICtrl.button_Setting.onClick, MainPageCtrl_Button_Setting_OnClick);
        EventDelegate.Add(mUICtrl.button_Social.onClick, MainPageCtrl_Button_Social_OnClick);
        EventDelegate.Add(mUICtrl.button_News.onClick, MainPageCtrl_Button_News_OnClick);
        // A task row click passes the row's controller, and the handler loads that row's task id
        // through CTaskSys.
        mUICtrl.taskListController.item_OnClick += MainPageTaskListController_Item_OnClick;
        
        // Waits one frame after the page is created before popups and data are filled in.
        yield return null;

        // InitShowPopup reads flags set by earlier login notifications, so a notification that
        // arrives after this point is not shown until the page is entered again.
        InitShowPopup();
        Resources.UnloadUnusedAssets();

        // Builds the task rows from the current task data without the slide animation.
        CreateTaskNodes(CGameRoot.GetGameSystem<CTaskSys>().mTaskData, false);

        // Notice badge uses the chat red-point count, and the news badge uses whether NewsSys has
        // news.
        SetNoticeBadge(CGameRoot.GetGameSystem<SingleChatSys>().GetAllChatBoxRedPoints());
        SetNewsBadge(CGameRoot.GetGameSystem<NewsSys>().HasNews());
        // The first-charge button is hidden while FirstChargeSys reports its flag as set.
        NGUITools.SetActive(mUICtrl.button_FirstCharge.gameObject, !CGameRoot.GetGameSystem<FirstChargeSys>().m_bShowFirstbIsGetRewards);
        // Button gating by level, the newbie-finish task event and the super award icon all run
        // after the page exists, because each one touches mUICtrl or depends on it.
        LevelLimit();
        SendTaskNewGuideFlag();
        ShowSuperAwardSysIcon();
    }

    public override void SysLeave()
    {
        //按钮的事件解绑
        EventDelegate.Remove(mUICtrl.button_SingMode.onClick, MainPageCtrl_Button_SingMode_OnClick);
        EventDelegate.Remove(mUICtrl.button_DanceHall.onClick, MainPageCtrl_Button_DanceHall_OnClick);
        EventDelegate.Remove(mUICtrl.button_Idol.onClick, MainPageCtrl_Button_Idol_OnClick);
        EventDelegate.Remove(mUICtrl.button_Idol_Disable.onClick, MainPageCtrl_Button_Idol_Disable_OnClick);
        EventDelegate.Remove(mUICtrl.button_Shop.onClick, MainPageCtrl_Button_Shop_OnClick);
        EventDelegate.Remove(mUICtrl.button_TopUp.onClick, MainPageCtrl_Button_TopUp_OnClick);
        EventDelegate.Remove(mUICtrl.button_Gacha.onClick, MainPageCtrl_Button_Gacha_OnClick);
        EventDelegate.Remove(mUICtrl.button_Gacha_Disable.onClick, MainPageCtrl_Button_Gacha_Disable_OnClick);
        EventDelegate.Remove(mUICtrl.button_FirstCharge.onClick, MainPageCtrl_Button_FirstCharge_OnClick);
        EventDelegate.Remove(mUICtrl.button_SuperAward.onClick, MainPageCtrl_Button_SuperAward_OnClick);
        EventDelegate.Remove(mUICtrl.button_Event.onClick, MainPageCtrl_Button_Event_OnClick);
        EventDelegate.Remove(mUICtrl.button_Bag.onClick, MainPageCtrl_Button_Bag_OnClick);
        EventDelegate.Remove(mUICtrl.button_Notice.onClick, MainPageCtrl_Button_Notice_OnClick);
        EventDelegate.Remove(mUICtrl.button_Mail.onClick, MainPageCtrl_Button_Mail_OnClick);
        EventDelegate.Remove(mUICtrl.button_Level.onClick, MainPageCtrl_Button_Level_OnClick);
        EventDelegate.Remove(mUICtrl.button_MagicHouse.onClick, MainPageCtrl_Button_MagicHouse_OnClick);
        EventDelegate.Remove(mUICtrl.button_MagicHouse_Disable.onClick, MainPageCtrl_Button_MagicHouse_Disable_OnClick);
        EventDelegate.Remove(mUICtrl.button_Rank.onClick, MainPageCtrl_Button_Rank_OnClick);
        EventDelegate.Remove(mUICtrl.button_Setting.onClick, MainPageCtrl_Button_Setting_OnClick);
        EventDelegate.Remove(mUICtrl.button_Social.onClick, MainPageCtrl_Button_Social_OnClick);
        EventDelegate.Remove(mUICtrl.button_News.onClick, MainPageCtrl_Button_News_OnClick);
        mUICtrl.taskListController.item_OnClick -= MainPageTaskListController_Item_OnClick;

        // Textures are released before the root is destroyed, and the references are cleared so
        // that later badge and task calls return early.
        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(root);
            root = null;
            mUICtrl = null;
        }
        // A bonus window that was only deactivated after a claim still exists here, so it is
        // released and destroyed with the page.
        if (m_loginBonusObj != null)
        {
            m_loginBonusObj.GetComponent<LoginBonusUICtrl>().ReleaseTexture();
            GameObject.Destroy(m_loginBonusObj);
            m_loginBonusObj = null;
        }

        if (m_loginBonus14DayObj != null)
        {
            m_loginBonus14DayObj.GetComponent<LoginBonus14DayUICtrl>().ReleaseTexture();
            GameObject.Destroy(m_loginBonus14DayObj);
            m_loginBonus14DayObj = null;
        }
        // With the list gone, icon callbacks that finish after leaving fail their null check and
        // write nothing.
        if (m_14DayItemList != null)
        {
            m_14DayItemList = null;
        }
        // Frees assets that the destroyed page and windows no longer reference.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// A server level-up notice re-runs the level gating so newly reached thresholds unlock buttons
    /// at once.
    /// </summary>
    private bool OnNetNotify_LevelUp(IEvent evt)
    {
        LevelLimit();
        return false;
    }

    private void MainPageCtrl_Button_SingMode_OnClick()
    {
        // 新手引导: 乐队指挥引导-页签切换
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // When the sound-gaming process guide is on screen, its next step is advanced after a
        // one-second delay before the state switch.
        if (gs != null && gs.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider])
        {
            if (gs.m_curGuiderUI != null)
            {
                SoundGamingProcessGuiderUICtrl ctrl = gs.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
                if (ctrl != null)
                {
                    ctrl.OnDelayShowNext(1f);
                }
            }
        }

        // CEnvTestSys may not be registered, so the disk test runs only when it is present.
        CEnvTestSys sys = CGameRoot.GetGameSystem<CEnvTestSys>();
        if (sys != null)
        {
            sys.SingDiskTest();
        }
        // The select mode is set before switching to SelectSong, so it is already in place when
        // that state starts; the microphone is then enabled through the platform layer.
        CGameRoot.GetGameSystem<CSelectSongSys>().SetSelectMode(SelectMode.VoiceMode);
        CGameRoot.SwitchToState(EStateType.SelectSong);
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallEnableMicrophone();
    }

    private void MainPageCtrl_Button_Shop_OnClick()
    {
        // 商城打开之后引导消失, 移动到点击按钮处调用
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // When the charm guide is showing, it is moved to its next step before the shop opens.
        if (gs != null && gs.m_bIsShowing[(int)EGuiderType.ECharmGuider])
        {
            if (gs.m_curGuiderUI != null)
            {
                Charm_GuiderUICtrl ctrl = gs.m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
                if (ctrl != null)
                {
                    ctrl.OnDelayShowNext();
                }
            }
        }
        CGameRoot.GetGameSystem<CShopSys>().ShowShop();
    }

    private void MainPageCtrl_Button_Setting_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.GameSetting);
    }

    private void MainPageCtrl_Button_Mail_OnClick()
    {
        // The mail look type is set on LookMainMailSys before the switch, so it is already in
        // place when the MainMail state starts.
        CGameRoot.GetGameSystem<LookMainMailSys>().m_MailLookType = LookMainMailSys.LookMailType.LookMailType_MainMailUI;
        CGameRoot.SwitchToState(EStateType.MainMail);
    }

    private void MainPageCtrl_Button_Rank_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.Rank);
    }

    private void MainPageCtrl_Button_Level_OnClick()
    {
        // Rhythm mode is chosen first, then the game switches to the floor start state.
        CGameRoot.GetGameSystem<CSelectSongSys>().SetSelectMode(SelectMode.RhythmMode);
        CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
    }

    private void MainPageCtrl_Button_MagicHouse_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.GodArmor);
    }

    private void MainPageCtrl_Button_MagicHouse_Disable_OnClick()
    {
        // Click on the overlay shown while the magic house button is gated; it opens an OK box
        // that names the required level.
        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "角色等级达到15级时可以使用此功能", null);
    }

    private void MainPageCtrl_Button_Social_OnClick()
    {
        // Social and news each show through a coroutine, which is run on this system.
        this.StartCoroutine(CGameRoot.GetGameSystem<SocialSys>().Show());
    }

    private void MainPageCtrl_Button_News_OnClick()
    {
        this.StartCoroutine(CGameRoot.GetGameSystem<NewsSys>().Show());
    }

    private void MainPageCtrl_Button_Idol_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.AttrInfo);
    }

    private void MainPageCtrl_Button_Idol_Disable_OnClick()
    {
        // Overlay click for the gated idol button; the level in the message matches the threshold
        // of 8 in LevelLimit.
        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "角色等级达到8级时可以使用此功能", null);
    }

    private void MainPageCtrl_Button_DanceHall_OnClick()
    {
        // 新手引导: 房间大厅引导-打开大厅
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // When the room hall guide is showing, it is moved to its next step before the hall opens.
        if (gs != null && gs.m_bIsShowing[(int)EGuiderType.ERoomHallGuider])
        {
            if (gs.m_curGuiderUI != null)
            {
                RoomHall_GuiderUICtrl ctrl = gs.m_curGuiderUI.GetComponent<RoomHall_GuiderUICtrl>();
                if (ctrl != null)
                {
                    ctrl.OnDelayShowNext();
                }
            }
        }
        CGameRoot.SwitchToState(EStateType.RoomHallSys);
    }

    private void MainPageCtrl_Button_Bag_OnClick()
    {
        CGameRoot.GetGameSystem<CShopSys>().ShowBag();
    }

    private void MainPageCtrl_Button_Notice_OnClick()
    {
        // Chat UI type and return state are set on LookChatSys before switching, so that system
        // finds them when ChatSysUI starts.
        LookChatSys sys = CGameRoot.GetGameSystem<LookChatSys>();
        sys.m_ChatUIType = LookChatSys.LookChatSysUIType.LookChatSys_ShowChatMsgBox;
        sys.m_RetUIState = LookChatSys.RetUIType.RetUIType_None;
        CGameRoot.SwitchToState(EStateType.ChatSysUI);
    }

    private void MainPageCtrl_Button_Event_OnClick()
    {
    }

    private void MainPageCtrl_Button_Gacha_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.MusicBox);
    }

    private void MainPageCtrl_Button_Gacha_Disable_OnClick()
    {
        // Overlay click for the gated gacha button, showing the OK box with its level message.
        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "角色等级达到13级时可以使用此功能", null);
    }

    void MainPageCtrl_Button_FirstCharge_OnClick()
    {
        CGameRoot.GetGameSystem<FirstChargeSys>().ShowLoginFirstSaleUI();
    }

    void MainPageCtrl_Button_SuperAward_OnClick()
    {
        CGameRoot.GetGameSystem<SuperAwardSys>().ShowMainUI();
    }

    private void MainPageCtrl_Button_TopUp_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.Noble);
    }

    private void MainPageTaskListController_Item_OnClick(TaskItemUICtrl taskitemctrl)
    {
        // Loads the task whose id the clicked row carries.
        CGameRoot.GetGameSystem<CTaskSys>().LoadTask(taskitemctrl.taskID);
    }

    public void SetMailBadge(int count)
    {
        // Badge setters return early when the page is not built; the badge is visible only for a
        // count above zero.
        if (mUICtrl == null)
        {
            return;
        }
        // Badge.Get works on the button's game object; a count of 0 or below hides the badge.
        Badge.Get(this.mUICtrl.button_Mail.gameObject).SetActive(count > 0);
    }

    public void SetQuestBadge(int count)
    {
    }

    public void SetNoticeBadge(int count)
    {
        if (mUICtrl == null)
        {
            return;
        }
        Badge.Get(this.mUICtrl.button_Notice.gameObject).SetActive(count > 0);
    }

    public void SetNewsBadge(bool b)
    {
        if (mUICtrl == null)
        {
            return;
        }
        // News badge follows the flag directly instead of a count.
        Badge.Get(this.mUICtrl.button_News.gameObject).SetActive(b);
    }

    //登录时通知
    bool NetResponse_NotifyLoginBonus(IEvent evt)
    {
        // Only network events are handled; the server response travels as the event's first
        // parameter.
        CNetSysEvent sysEvent = evt as CNetSysEvent;
        if (sysEvent != null)
        {
            CSMsgResponse rsp = evt.GetParam1() as CSMsgResponse;
            m_loginBonusDay = rsp.stBody.stNotifyContLoginDays.bDays;
            Debug.Log("NetResponse_NotifyLoginBonus day:" + m_loginBonusDay);
            // Example: day 3 raises the flag; day 0 leaves it untouched; day 8 only logs. The
            // handler never lowers the flag, so a value raised earlier stays until InitShowPopup
            // or a claim clears it.
            if (m_loginBonusDay >= 1 && m_loginBonusDay <= 7)
            {
                m_bShowLoginBonus = true;
            }
            else
            {
                if (m_loginBonusDay == 0)
                {
                    //错误
                }
                else
                {
                    Debug.Log("NetResponse_NotifyLoginBonus m_bShowLoginBonus=false, day:" + m_bShowLoginBonus);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 14天登录送
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    bool NetResponse_NotifyLoginBonus14Day(IEvent evt)
    {
        CNetSysEvent sysEvent = evt as CNetSysEvent;
        if (sysEvent != null)
        {
            CSMsgResponse rsp = evt.GetParam1() as CSMsgResponse;
            // Current sign-in day; values 1 to 14 make the fourteen-day window eligible.
            m_loginBonus14Day = rsp.stBody.stNotifySigninDays.bCurDay;
            // The server award stamp holds one bit a day; the fourteen bits are copied. ShowLoginBonus14Day
            // reads them by slot index, so index 0 (bit 0) is day 1.
            for (int i = 0; i < 14; ++i)
            {
                // Example: stamp 5 (binary 101) gives days 1 and 3 a value of 1 and day 2 a value
                // of 0; bits above the fourteenth are ignored.
                m_loginBonus14DayState[i] = (rsp.stBody.stNotifySigninDays.iAwardStamp >> i) & 1;
            }
            Debug.Log("NetResponse_NotifyLoginBonus14Day day:" + m_loginBonus14Day);
            // As with the seven-day handler, values outside 1 to 14 leave the flag as it was.
            if (m_loginBonus14Day >= 1 && m_loginBonus14Day <= 14)
            {
                m_bShowLoginBonus14Day = true;
            }
            else
            {
                if (m_loginBonus14Day == 0)
                {
                    //错误
                }
                else
                {
                    Debug.Log("NetResponse_NotifyLoginBonus14Day m_bShowLoginBonus=false, day:" + m_bShowLoginBonus);
                }
            }
        }
        return false;
    }

    public void NetRequest_LoginAward(int type)
    {
        // When a 14-day claim arrives after the flag has been cleared, it is treated as a repeated
        // click and nothing is sent. The flag is cleared on a successful claim.
        if (type == csprotoMacros.CS_LOGIN_AWARD_TYPE_FORTEEN && !m_bShowLoginBonus14Day)	// 14天登录是否已经显示
        {
            Debug.Log("NetRequest_LoginAward.CS_LOGIN_AWARD_TYPE_FORTEEN 重复点击");
            return;
        }
        // The request body is built for the award request id, and the bonus type is narrowed to a
        // signed byte for the chType field.
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_CONT_LOGIN_AWARD);
        body.stContLoginAward.chType = (sbyte)type;
        // 发送保证送达协议
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_CONT_LOGIN_AWARD, body, csprotoMacros.CS_RES_CONT_LOGIN_AWARD, null);
        Debug.Log("NetRequest_LoginAward");
    }

    //登录领取每日奖励
    bool NetResponse_LoginAward(IEvent evt)
    {
        // The response echoes chType, which picks the window to close whether the claim succeeded
        // or failed.
        CNetSysEvent sysEvent = evt as CNetSysEvent;
        if (sysEvent != null)
        {
            Debug.Log("NetResponse_LoginAward");
            CSMsgResponse rsp = evt.GetParam1() as CSMsgResponse;
            int error = rsp.stBody.stContLoginAward.iResult;

            // On fourteen-day success the window closes only after the receive effect plays for
            // two seconds; on seven-day success it closes at once. Each path then raises
            // MainPageGuiData.
            if (error == csprotoMacros.CS_ERR_LOGIN_AWARD_SUCC)
            {
                if (rsp.stBody.stContLoginAward.chType == csprotoMacros.CS_LOGIN_AWARD_TYPE_FORTEEN)
                {
                    m_bShowLoginBonus14Day = false;
                    StartCoroutine(ShowEffectRecieve());
                    // 领取14天登录送特效
                }
                else
                {
                    m_bShowLoginBonus = false;
                    m_loginBonusObj.SetActive(false);
                    CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.MainPageGuiData));
                }
            }
            else
            {
                // On failure only the window is hidden and no flag changes, so an unclaimed
                // fourteen-day bonus is queued again the next time the page is entered.
                if (rsp.stBody.stContLoginAward.chType == csprotoMacros.CS_LOGIN_AWARD_TYPE_FORTEEN)
                {
                    m_loginBonus14DayObj.SetActive(false);
                }
                else
                {
                    m_loginBonusObj.SetActive(false);
                }
                Debug.LogError("NetResponse_LoginAward error:" + error);
                // One specific result code gets a fixed "cannot claim" tip; any other code is
                // shown with its value appended.
                if (error == 100102)
                {
                    CUtility.ShowTips("不能领取！");
                }
                else
                {
                    CUtility.ShowTips("领取出错！\ncode:" + error);
                }
            }
        }
        return false;
    }

    private bool OnLogOut(IEvent evt)
    {
        // 在切换账号的时候清除引导
        m_bShowCharm = true;
        m_bGameReward = true;
        PopupMenuListSys popup = CGameRoot.GetGameSystem<PopupMenuListSys>();
        if (popup != null)
        {
            popup.SysLeave();
        }
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        if (gs != null)
        {
            gs.SysLeave();
        }

        return false;
    }

    /// <summary>
    /// Runs from the popup queue. It builds the seven slots, looks each one up in the login-bonus
    /// table by day, and sets its icon, amount text and received state.
    /// </summary>
    public void ShowLoginBonus()
    {
        m_loginBonusObj = GameObject.Instantiate(Resources.Load(LoginBonusUIPerfabPath)) as GameObject;
        if (m_loginBonusObj != null)
        {
            m_loginBonusObj.SetActive(true);
            LoginBonusUICtrl uiCtrl = m_loginBonusObj.GetComponent<LoginBonusUICtrl>();
            List<LoginBonusItem> itemList = new List<LoginBonusItem>();
            itemList.Add(uiCtrl.m_item1);
            itemList.Add(uiCtrl.m_item2);
            itemList.Add(uiCtrl.m_item3);
            itemList.Add(uiCtrl.m_item4);
            itemList.Add(uiCtrl.m_item5);
            itemList.Add(uiCtrl.m_item6);
            itemList.Add(uiCtrl.m_item7);
            CRecordMgrSys rmSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            // When the table fails to load, the window stays up with its prefab contents
            // unchanged.
            RecordTable<ResTable.ResAward> resTable = rmSys.LoadTable<ResTable.ResAward>((int)CRecordMgrSys.cIdxLoginBonus);
            if (resTable != null)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    int day = i + 1;
                    if (itemList[i] != null)
                    {
                       // Slot i shows day i + 1 and takes the first record with the
                       // continuous-login activity type and that day as its parameter; a slot with
                       // no record is hidden.
                       ResTable.ResAward robj = GetAwardIndex(resTable, ResTable.EResAwardActType.RES_AWARD_ACT_TYPE_CONT_LOGIN, day);
                        if (robj == null)
                        {
                            itemList[i].gameObject.SetActive(false);
                            Debug.LogError("CMainPageSys.ShowLoginBonus record == null, day:" + day);
                        }
                        else
                        {
                            // Diamonds use a local icon and show the amount, gold keeps the prefab
                            // icon and shows the amount, and every other type shows its duration
                            // in days and loads an icon by a sex-specific id.
                            if (robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)        // 金钻
                            {
                                string diamonPath = "UI/LoginBonus/diamond";
                                var diamon = (Texture2D)Resources.Load(diamonPath, typeof(Texture2D));
                                itemList[i].m_textureIcon.mainTexture = diamon;
                                itemList[i].m_labelPrice.text = robj.iAwardNum.ToString();
                            }
                            else if (robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)        // 点券
                            {
                                itemList[i].m_labelPrice.text = robj.iAwardNum.ToString();
                            }
                            else
                            {
                                itemList[i].m_labelPrice.text = string.Format("{0}天", robj.iAwardDuration.ToString());
                                // 男
                                int id = CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male ? robj.iAwardMaleID : robj.iAwardFemaleID;
                                // Gift awards are loaded from the gift folder and all other item
                                // types from the item folder.
                                string txtPath = robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GIFT ? "gift" : "item";
                                // A per-iteration copy of the index is captured so each callback
                                // writes to its own slot rather than to the final loop value.
                                int j = i;
                                CGameRoot.GetGameSystem<CResourceSys>().LoadInternalRes(
                                          ELoadType.Icon,
                                          string.Format(txtPath + "/{0}.png", id),
                                          delegate(object obj)
                                          {
                                              // The icon can arrive after the page is gone, so the
                                              // callback writes only while the system is enabled
                                              // or entering and the slot's texture still exists.
                                              if (SysEnabled || mSysEntering)
                                              {
                                                  // 界面已经删除
                                                  if (obj != null && itemList != null && j >= 0 && j < itemList.Count && itemList[j].m_textureIcon != null && itemList[j].m_textureIcon.gameObject != null)
                                                  {
                                                      itemList[j].m_textureIcon.mainTexture = (Texture2D)obj;
                                                      // Turning the icon object off and on again makes the
                                                      // widget run its enable path with the new texture.
                                                      itemList[j].m_textureIcon.gameObject.SetActive(false);
                                                      itemList[j].m_textureIcon.gameObject.SetActive(true);
                                                  }
                                              }
                                          }
                                      );
                            }
                            // Example with m_loginBonusDay 4: days 1 to 3 show the received mark
                            // dimmed to half alpha, day 4 gets the active background, and days 5
                            // to 7 show neither.
                            if (day < m_loginBonusDay)
                            {
                                itemList[i].m_spriteReceive.SetActive(true);
                                itemList[i].m_labelPrice.alpha = 0.5f;
                                itemList[i].m_labelDay.alpha = 0.5f;
                                itemList[i].m_textureIcon.alpha = 0.5f;
                            }
                            else if (i + 1 == m_loginBonusDay)
                            {
                                itemList[i].m_spriteBgNormal.SetActive(false);
                                itemList[i].m_spriteBgActive.SetActive(true);
                                itemList[i].m_spriteReceive.SetActive(false);
                            }
                            else
                            {
                                itemList[i].m_spriteBgActive.SetActive(false);
                                itemList[i].m_spriteReceive.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public void ShowLoginBonus14Day()
    {
        // Builds the fourteen slots in day order and stores them in m_14DayItemList, so the
        // receive effect and the icon callbacks can find them later.
        m_loginBonus14DayObj = GameObject.Instantiate(Resources.Load(LoginBonus14DayUIPerfabPath)) as GameObject;
        if (m_loginBonus14DayObj != null)
        {
            m_loginBonus14DayObj.SetActive(true);
            LoginBonus14DayUICtrl uiCtrl = m_loginBonus14DayObj.GetComponent<LoginBonus14DayUICtrl>();
            // The list is replaced on every show, so slot references always point at the newest
            // window.
            m_14DayItemList = null;
            m_14DayItemList = new List<LoginBonus14DayItem>();
            m_14DayItemList.Add(uiCtrl.m_item1);
            m_14DayItemList.Add(uiCtrl.m_item2);
            m_14DayItemList.Add(uiCtrl.m_item3);
            m_14DayItemList.Add(uiCtrl.m_item4);
            m_14DayItemList.Add(uiCtrl.m_item5);
            m_14DayItemList.Add(uiCtrl.m_item6);
            m_14DayItemList.Add(uiCtrl.m_item7);
            m_14DayItemList.Add(uiCtrl.m_item8);
            m_14DayItemList.Add(uiCtrl.m_item9);
            m_14DayItemList.Add(uiCtrl.m_item10);
            m_14DayItemList.Add(uiCtrl.m_item11);
            m_14DayItemList.Add(uiCtrl.m_item12);
            m_14DayItemList.Add(uiCtrl.m_item13);
            m_14DayItemList.Add(uiCtrl.m_item14);
            CRecordMgrSys rmSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            RecordTable<ResTable.ResAward> resTable = rmSys.LoadTable<ResTable.ResAward>((int)CRecordMgrSys.cIdxLoginBonus);
            if (resTable != null)
            {
                for (int i = 0; i < m_14DayItemList.Count; i++)
                {
                    int day = i + 1;
                    if (m_14DayItemList[i] != null)
                    {
                        ResTable.ResAward robj = GetAwardIndex(resTable, ResTable.EResAwardActType.RES_AWARD_ACT_TYPE_FORTEEN_LOGIN, day);
                        if (robj == null)
                        {
                            m_14DayItemList[i].gameObject.SetActive(false);
                            Debug.LogError("CMainPageSys.ShowLoginBonus record == null, day:" + day);
                        }
                        else
                        {
                            // Amount text is set for every award type, with an x in front.
                            m_14DayItemList[i].m_labelPrice.text = "x" + robj.iAwardNum.ToString();

                            if (robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)        // 金钻
                            {
                                string diamonPath = "UI/LoginBonus/diamond";
                                var diamon = (Texture2D)Resources.Load(diamonPath, typeof(Texture2D));
                                m_14DayItemList[i].m_textureIcon.mainTexture = diamon;
                            }
                            else if (robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)        // 点券
                            {
                            }
                            else
                            {
                                // 男
                                int id = CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male ? robj.iAwardMaleID : robj.iAwardFemaleID;
                                string txtPath = robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GIFT ? "gift" : "item";
                                // 找到相应数据用于界面详情显示
                                m_14DayItemList[i].m_id = id;   //资源id
                                m_14DayItemList[i].m_type = robj.iAwardType;
                                m_14DayItemList[i].m_duration = robj.iAwardDuration == 0 ? "永久" : robj.iAwardDuration + "天";     //单位： 天 永久

                                int j = i;
                                // Avatar awards request two icons for the same slot, a fixed
                                // sex-based icon and the id-based one; when both arrive, whichever
                                // callback runs last sets the texture.
                                if (robj.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_AVATAR)       //角色外观
                                {
                                    int iconId = CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male ? 101041000 : 102041000;
                                    CGameSystem.ResourceSys.LoadIcon(EIconPoolType.MainPage,
                                        txtPath + "/" + iconId + ".png",
                                        delegate(Texture2D icon)
                                        {
                                            // Same guard as the seven-day callbacks: it writes
                                            // only while the system is active and the slot's
                                            // texture still exists.
                                            if (SysEnabled || SysEntering)
                                            {
                                                // 界面已经删除
                                                if (icon != null && m_14DayItemList != null && j >= 0 && j < m_14DayItemList.Count && m_14DayItemList[j].m_textureIcon != null && m_14DayItemList[j].m_textureIcon.gameObject != null)
                                                {
                                                    m_14DayItemList[j].m_textureIcon.mainTexture = icon;
                                                    m_14DayItemList[j].m_textureIcon.gameObject.SetActive(false);
                                                    m_14DayItemList[j].m_textureIcon.gameObject.SetActive(true);
                                                }
                                            }
                                        }
                                    );
                                }
                                CGameSystem.ResourceSys.LoadIcon(EIconPoolType.MainPage,
                                                          string.Format(txtPath + "/{0}.png", id),
                                                          delegate(Texture2D icon)
                                                          {
                                                              // Generic icon load for every non-diamond, non-gold
                                                              // award, keyed by the sex-specific id.
                                                              if (SysEnabled || SysEntering)
                                                              {
                                                                  // 界面已经删除
                                                                  if (icon != null && m_14DayItemList != null && j >= 0 && j < m_14DayItemList.Count && m_14DayItemList[j].m_textureIcon != null && m_14DayItemList[j].m_textureIcon.gameObject != null)
                                                                  {
                                                                      m_14DayItemList[j].m_textureIcon.mainTexture = icon;
                                                                      m_14DayItemList[j].m_textureIcon.gameObject.SetActive(false);
                                                                      m_14DayItemList[j].m_textureIcon.gameObject.SetActive(true);
                                                                  }
                                                              }
                                                          }
                                                      );
                            }
                            //设置背景框的状态
                            m_14DayItemList[i].m_spriteBgGray.SetActive(false);
                            // All five state sprites are cleared first, so only the ones chosen
                            // below are visible.
                            m_14DayItemList[i].m_spriteBgNormal.SetActive(false);
                            m_14DayItemList[i].m_spriteBgActive.SetActive(false);
                            m_14DayItemList[i].m_spriteBgBlack.SetActive(false);
                            m_14DayItemList[i].m_spriteReceive.SetActive(false);
                            // Example with m_loginBonus14Day 5 and stamp bits 1, 0, 1, 1: days 1,
                            // 3 and 4 show white frames with the received mark, day 2 gets the
                            // gray frame and a 0.7 tint, day 5 gets the active frame, and days 6
                            // to 14 get the black mask at 0.7 alpha.
                            if (day < m_loginBonus14Day)
                            {   //已领取（上线可领未领默认补发）
                                if (m_loginBonus14DayState[i] == 1)
                                {
                                    m_14DayItemList[i].m_spriteBgNormal.SetActive(true);        //框精灵白色
                                    m_14DayItemList[i].m_spriteReceive.SetActive(true);         //标记已领取
                                }
                                else    //已领（领取了当天就退出）
                                {
                                    m_14DayItemList[i].m_spriteBgGray.SetActive(true);  //默认可领取样式
                                    m_14DayItemList[i].m_textureIcon.color = new Color(0.7f, 0.7f, 0.7f, 0.7f);  //物品透明度0.7f
                                }
                            }
                            else if (day == m_loginBonus14Day)        //今天可补发
                            {
                                m_14DayItemList[i].m_spriteBgActive.SetActive(true);        //框亮晶晶
                            }
                            else       //不可领取
                            {
                                m_14DayItemList[i].m_spriteBgNormal.SetActive(true);        //框精灵白色
                                m_14DayItemList[i].m_spriteBgBlack.SetActive(true);         //黑色遮罩
                                m_14DayItemList[i].m_textureIcon.alpha = 0.7f;              //物品透明度0.7f
                            }
                        }
                    }
                }
            }
        }
    }
    //播放领取动画，延迟关闭
    IEnumerator ShowEffectRecieve()
    {
        // Today's slot is day minus one, so day 5 plays the effect on slot 4.
        if (m_14DayItemList != null && m_14DayItemList[m_loginBonus14Day - 1].m_effetReceive != null)
        {
            m_14DayItemList[m_loginBonus14Day - 1].m_effetReceive.SetActive(true);
        }
        // After two seconds the window is hidden, not destroyed, and MainPageGuiData is raised.
        yield return new WaitForSeconds(2f);

        //关闭UI
        m_loginBonus14DayObj.SetActive(false);
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.MainPageGuiData));
    }
    /// <summary>
    /// A linear scan that returns the first record whose activity type and day parameter both
    /// match, or null when none does.
    /// </summary>
    ResTable.ResAward GetAwardIndex(RecordTable<ResTable.ResAward> table, ResTable.EResAwardActType type, int day)
    {
        for (int i = 0; i < table.Count; i++)
        {
            ResTable.ResAward r = (ResTable.ResAward)table.GetRecord(i);
            if (r.iActype == (int)type && r.iParam == day)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>
    /// Popups are queued in this order and shown one after another by PopupMenuListSys: the main
    /// page guide, notices, the room hall guide, the charm guide, the 14-day bonus, the game award,
    /// the 7-day bonus, and the popularity tip. Each one-shot flag is cleared as its popup is
    /// queued, so re-entering the page does not queue it again; the 14-day flag stays until its
    /// claim succeeds.
    /// </summary>
    void InitShowPopup()
    {
        // Without PopupMenuListSys nothing is queued and no one-shot flag is cleared.
        PopupMenuListSys popup = CGameRoot.GetGameSystem<PopupMenuListSys>();
        if (popup != null)
        {
            GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
            // Guides are queued according to GuiderSys's enable flags; the main page and room hall
            // guides are queued on every entry while they stay enabled.
            if (gs.m_bIsEnable[(int)EGuiderType.EMainPageGuider])
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowMainPageGuider;
                popup.m_popupMenuList.Add(item);
            }
            CPopNoticeSys ns = CGameRoot.GetGameSystem<CPopNoticeSys>();
            if (ns != null)
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ns.ShowMainPageNotice;
                popup.m_popupMenuList.Add(item);
            }
            if (gs.m_bIsEnable[(int)EGuiderType.ERoomHallGuider])
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowRoomHallGuider;
                popup.m_popupMenuList.Add(item);
            }
            // The charm guide is queued at most once per login session, because m_bShowCharm
            // returns to true only on logout or the Login state.
            if (gs.m_bIsEnable[(int)EGuiderType.ECharmGuider] && m_bShowCharm)
            {
                m_bShowCharm = false;
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowCharmGuider;
                popup.m_popupMenuList.Add(item);
            }
            else if (gs.IsSoundProcessGuiderCanShow && !gs.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider])
            {
            }
            // This flag is not cleared here, so the fourteen-day window comes back on every entry
            // until a claim succeeds.
            if (m_bShowLoginBonus14Day)	// 是否第14天
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowLoginBonus14Day;
                popup.m_popupMenuList.Add(item);
            }
            GameAwardSys g = CGameRoot.GetGameSystem<GameAwardSys>();
            // The game award popup needs pending awards and is queued at most once per login
            // session.
            if (g != null && g.haveAward() && m_bGameReward)
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = g.showAwardUI;
                popup.m_popupMenuList.Add(item);
                m_bGameReward = false;
            }

            // The seven-day window is queued once, and its flag is cleared so that re-entering
            // does not show it again.
            if (m_bShowLoginBonus)
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowLoginBonus;
                popup.m_popupMenuList.Add(item);
                m_bShowLoginBonus = false;
            }
            if (m_bShowPopvalueTips)
            {
                PopupMenuListSys.PopupMenuListItem item = new PopupMenuListSys.PopupMenuListItem();
                item.m_show = ShowPopValueTips;
                popup.m_popupMenuList.Add(item);
                m_bShowPopvalueTips = false;
            }

            // The queue is started only after every item has been added, so the list order is the
            // display order.
            popup.PopupMenuListStart();
        }
    }

    public void ShowMainPageGuider()
    {
        // Starts the main page guide through GuiderSys.
        CGameRoot.GetGameSystem<GuiderSys>().TriggerGuider(EGuiderType.EMainPageGuider);
    }

    public void ShowPopValueTips()
    {
        // Clears the flag again before showing the popularity gain from dwDeltaPopularity.
        m_bShowPopvalueTips = false;
        CUtility.ShowTips("您这段时间通过礼物获得了" + CGameRoot.GetGameSystem<PlayerSys>().self.dwDeltaPopularity + "点人气值");
    }

    public void ShowPopValueBag()
    {
        // The tip text comes from CShopSys's expired-items text, and the expired clothing list is
        // then cleared so the same items are not reported again.
        CShopSys bagui = CGameRoot.GetGameSystem<CShopSys>();
        CUtility.ShowTips(bagui.OutOfTimeTips() + "等物品已过期，请去商城中重新购买使用", null);
        bagui.m_listOutOfTimeClothing.Clear();
    }

    public void ShowRoomHallGuider()
    {
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // A guide UI already on screen is destroyed first, so the room hall guide does not overlap
        // it.
        if (gs.m_curGuiderUI != null)   // 与引導冲突则立马结束
        {
            GameObject.Destroy(gs.m_curGuiderUI);
            gs.m_curGuiderUI = null;
        }
        gs.TriggerGuider(EGuiderType.ERoomHallGuider);
    }

    public void ShowCharmGuider()
    {
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // After the guide starts, a zero avatar id is filled from the newbie table record whose
        // iID is 1, picking its male or female award id by the player's sex.
        gs.TriggerGuider(EGuiderType.ECharmGuider);
        if (gs != null && gs.m_CharmGuiderAvatarID == 0)
        {
            CRecordMgrSys rmSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            RecordTable<ResTable.ResNewbie> resTable = rmSys.LoadTable<ResTable.ResNewbie>((int)CRecordMgrSys.cIdxGuider);
            ResTable.ResNewbie guiderReward = null;
            for (int i = 0; i < resTable.Count; ++i)
            {
                if (resTable.GetRecord(i).iID == 1)
                {
                    guiderReward = resTable.GetRecord(i);
                    gs.m_CharmGuiderAvatarID = CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male ? guiderReward.iIgnore_MaleAwardID : guiderReward.iIgnore_FemaleAwardID;
                    break;
                }
            }
        }
    }

    public void ShowSoundGameingProcessGuider()
    {
        GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
        // Clears any current guide UI, starts the sound-gaming process guide, then raises
        // MainPageGuiData.
        if (gs.m_curGuiderUI != null)   // 与引導冲突则立马结束
        {
            GameObject.Destroy(gs.m_curGuiderUI);
            gs.m_curGuiderUI = null;
        }
        gs.TriggerGuider(EGuiderType.ESoundGamingProcessGuider);
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.MainPageGuiData));
    }

    /// <summary>
    /// Rebuilds the task list from scratch: main tasks, then daily tasks, then at most one
    /// award-task row; a null data or a page that is not built does nothing.
    /// </summary>
    public void CreateTaskNodes(CSTaskData data, bool isPlayAnimation)
    {
        if (data == null)
        {
            return;
        }

        if (mUICtrl == null)
        {
            return;
        }

        // Old rows are removed first, so repeated calls do not stack duplicate entries.
        UIAssist.ClearChild(this.mUICtrl.taskListController.table.gameObject);

        for (int i = 0; i < data.bMainTaskCnt; ++i)
        {
            mUICtrl.taskListController.AddItem(data.astMainTask[i].stData);
        }

        for (int i = 0; i < data.bDailyTaskCnt; ++i)
        {
            mUICtrl.taskListController.AddItem(data.astDailyTask[i].stData);
        }

        if (data.bAwardTaskCnt > 0)
        {
            mUICtrl.taskListController.AddItem(data.stAwardTask.stData);
        }

        // Repositioning lays the new rows out before the animation below reads their positions.
        mUICtrl.taskListController.table.Reposition();

        if (isPlayAnimation)
        {
            // Flags follow the order in which rows were added. Example: with 3 main and 2 daily
            // tasks and one award task, indices 0 to 2 are main, 3 and 4 are daily, and 5 is the
            // award task.
            int[] awardFlg = new int[20];
            for (int i = 0; i < data.bMainTaskCnt; ++i)
            {
                awardFlg[i] = data.astMainTask[i].stData.bAwardFlg;
            }

            for (int j = 0; j < data.bDailyTaskCnt; ++j)
            {
                awardFlg[j + data.bMainTaskCnt] = data.astDailyTask[j].stData.bAwardFlg;
            }

            for (int k = 0; k < data.bAwardTaskCnt; ++k)
            {
                awardFlg[k + data.bMainTaskCnt + data.bDailyTaskCnt] = data.stAwardTask.stData.bAwardFlg;
            }

            // Each row whose flag is 1 slides from x of -70 to its laid-out x over two seconds,
            // while its y stays fixed.
            for (int i = 0; i < mUICtrl.taskListController.ItemCount; ++i)
            {
                if (awardFlg[i] == 1)
                {
                    // A TweenPosition is added and then fetched back before its endpoints are set
                    // and it plays forward.
                    this.mUICtrl.taskListController.table.children[i].gameObject.AddComponent<TweenPosition>();
                    TweenPosition p = this.mUICtrl.taskListController.table.children[i].GetComponent<TweenPosition>();
                    if(p != null)
                    {
                        p.from.x = -70;
                        p.to.x = this.mUICtrl.taskListController.table.children[i].transform.localPosition.x;
                        p.from.y = this.mUICtrl.taskListController.table.children[i].transform.localPosition.y;
                        p.to.y = this.mUICtrl.taskListController.table.children[i].transform.localPosition.y;
                        p.duration = 2;
                        p.PlayForward();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Updates only the first award-type row to the new award task id, without rebuilding the list.
    /// </summary>
    public void UpdateTaskId(csproto.CSTaskData data)
    {
        for (int i = 0; i < mUICtrl.taskListController.table.transform.childCount; ++i)
        {
            GameObject item = mUICtrl.taskListController.table.transform.GetChild(i).gameObject;
            TaskItemUICtrl taskItemUICtrl = PrefabHelper.Find<TaskItemUICtrl>(item);
            if (taskItemUICtrl.taskType == (int)ResTable.EResTaskType.RES_TASK_TYPE_AWARD)
            {
                taskItemUICtrl.taskID = data.stAwardTask.stData.iID;
                break;
            }
        }
    }

    public void SetMaskInit(int taskid)
    {
        // Every row with a matching task id gets mark 2; rows with other ids are left unchanged.
        TaskItemUICtrl[] array = mUICtrl.taskListController.table.GetComponentsInChildren<TaskItemUICtrl>();
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i].taskID == taskid)
            {
                array[i].SetMark(2);
            }
        }
    }

    /// <summary>
    /// Same rebuild as CreateTaskNodes without the animation, with the same early returns on null
    /// data or no page.
    /// </summary>
    public void SetMarkAfterFinishTask(csproto.CSTaskData data)
    {
        if (data == null)
        {
            return;
        }

        if (mUICtrl == null)
        {
            return;
        }

        UIAssist.ClearChild(this.mUICtrl.taskListController.table.gameObject);

        for (int i = 0; i < data.bMainTaskCnt; ++i)
        {
            mUICtrl.taskListController.AddItem(data.astMainTask[i].stData);
        }

        for (int i = 0; i < data.bDailyTaskCnt; ++i)
        {
            mUICtrl.taskListController.AddItem(data.astDailyTask[i].stData);
        }

        if (data.bAwardTaskCnt > 0)
        {
            mUICtrl.taskListController.AddItem(data.stAwardTask.stData);
        }

        mUICtrl.taskListController.table.Reposition();
    }

    void SendTaskNewGuideFlag()
    {
        // The newbie-finish task event is sent only when every guide in GuiderSys is disabled;
        // without GuiderSys nothing is sent.
        bool bGuiderFinish = true;
        GuiderSys g = CGameRoot.GetGameSystem<GuiderSys>();
        if (g != null)
        {
            for (int i = 0; i < g.m_bIsEnable.Length; ++i)
            {
                if (g.m_bIsEnable[i])
                {
                    bGuiderFinish = false;
                    break;
                }
            }
            if (bGuiderFinish)
            {
                CTaskSys tsys = CGameRoot.GetGameSystem<CTaskSys>();
                if (tsys != null)
                {
                    tsys.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_FINISH_NEWBIE, 0);
                }
            }
        }
    }

    void LevelLimit()
    {
        // Each gated button is enabled by comparing the player's level against its threshold, and
        // the matching disabled overlay is shown only while the button is off.
        int level = (int)CGameRoot.GetGameSystem<PlayerSys>().self.level;
        this.mUICtrl.button_Idol.isEnabled = level >= 8;
        NGUITools.SetActive(mUICtrl.button_Idol_Disable.gameObject, !mUICtrl.button_Idol.isEnabled);
        this.mUICtrl.button_Gacha.isEnabled = level >= 0;
        // Gacha and magic house labels turn white when enabled and gray otherwise; the magic house
        // sprite switches to its disabled art in the same way.
        this.mUICtrl.button_Gacha.GetComponentInChildren<UILabel>().color = (this.mUICtrl.button_Gacha.isEnabled ? UnityEngine.Color.white : new UnityEngine.Color(0.6509804f, 0.6509804f, 0.6509804f));
        NGUITools.SetActive(this.mUICtrl.button_Gacha_Disable.gameObject, !this.mUICtrl.button_Gacha.isEnabled);
        this.mUICtrl.button_MagicHouse.isEnabled = level >= 0;
        this.mUICtrl.button_MagicHouse.GetComponentInChildren<UILabel>().color = (this.mUICtrl.button_MagicHouse.isEnabled ? UnityEngine.Color.white : new UnityEngine.Color(0.6509804f, 0.6509804f, 0.6509804f));
        NGUITools.SetActive(this.mUICtrl.button_MagicHouse_Disable.gameObject, !this.mUICtrl.button_MagicHouse.isEnabled);
        this.mUICtrl.sprite_MagicHouse.spriteName = (this.mUICtrl.button_MagicHouse.isEnabled ? "Icon_MagicHouse" : "Icon_MagicHouse_Disable");
    }

    void CGameRoot_OnPostStateChange(EStateType newState, EStateType oldState)
    {
        // Entering the Login state resets the same popup and guider state as OnLogOut.
        if (newState == EStateType.Login)
        {
            // 在切换账号的时候清除引导
            m_bShowCharm = true;
            m_bGameReward = true;
            PopupMenuListSys popup = CGameRoot.GetGameSystem<PopupMenuListSys>();
            if (popup != null)
            {
                popup.SysLeave();
            }
            GuiderSys gs = CGameRoot.GetGameSystem<GuiderSys>();
            if (gs != null)
            {
                gs.SysLeave();
            }
        }
    }

    public void ShowSuperAwardSysIcon()
    {
        // The super award button follows SuperAwardSys's flag, and it is changed only while the
        // page controller exists.
        bool bIsMainUIShow = CGameRoot.GetGameSystem<SuperAwardSys>().m_bShowSuperAwardIcon;
        if (bIsMainUIShow)
        {
            if(mUICtrl)
            {
                this.mUICtrl.button_SuperAward.gameObject.SetActive(true);
            }
        }
        else
        {
            if(mUICtrl)
            {
                this.mUICtrl.button_SuperAward.gameObject.SetActive(false);
            }
        }
    }
}
