/*
 * Drives the personal information panel. Awake and Start wire its buttons and fan heads to
 * handlers, hide the gift entry or show the signature input depending on whether the viewed player
 * is the local one, and set the follow button from the local fans list. The production, luxury and
 * super-fan views first play a tween on m_personalInfoUI, then wait in a coroutine until
 * personinfoUICenterToLeftFinish sets the shared flag. Other clicks go straight to
 * NewPersonalInfoSys, CPlayerInfoSys or the chat systems, which hold the data and do the page
 * switching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NewPersonalInfoCtrl : CBaseUICtrl
{
    //贵族Icon
    public GameObject m_vipHead;
    //等级标签
    public UILabel m_levelLabel;
    //昵称标签
    public UILabel m_nameLabel;
    //城市标签
    public UILabel m_cityLabel;
    //粉丝数标签
    public UILabel m_fansLabel;
    //玩家头像
    public UITexture m_headIcon;
    //前4名粉丝头像
    public UITexture m_fansHeadTex1;
    public UITexture m_fansHeadTex2;
    public UITexture m_fansHeadTex3;
    public UITexture m_fansHeadTex4;
    //前3名粉丝的排行标志
    public UISprite m_fansRankSprite1;
    public UISprite m_fansRankSprite2;
    public UISprite m_fansRankSprite3;
    //前4名以后粉丝名次文字
    public UILabel m_fansRankLabel4;
    public GameObject m_head_small_1;
    public GameObject m_head_small_2;
    public GameObject m_head_small_3;
    public GameObject m_head_small_4;
    //头像的点击回调
    public UIEventListener m_fansEL1;
    public UIEventListener m_fansEL2;
    public UIEventListener m_fansEL3;
    public UIEventListener m_fansEL4;
    //关注数量
    public UILabel m_attentionNumberLabel;
    //关注回调
    public UIEventListener m_attentionEL;
    //送礼回调
    public UIEventListener m_giftEL;
    //返回按钮
    public UIButton m_returnBtn;
    //关注标签
    public UILabel m_attentionLabel;
    public GameObject m_attentionSprite;
    public GameObject m_unAttentionSprite;
    //经验条
    public UISlider m_exprienceSlider;
    //个性签名
    public UILabel m_selfLabel;
    public GameObject m_uiInput;
    public UISprite m_expPercent;
    public UIWidget m_returnWidget;

    public UIEventListener m_productionEL;
    public UIEventListener m_luxuryEL;
    public GameObject m_giftGameObject;
    public UIEventListener m_moreFansEL;
    public GameObject m_personalInfoUI;

    /// <summary>
    /// True when CPlayerInfoSys reports that the shown profile belongs to the local player. It
    /// decides gift visibility, signature editing and which song page opens. It stays false if that
    /// system is missing.
    /// </summary>
    private bool m_isSelf;
    /// <summary>
    /// Set to false before each tween and to true only by personinfoUICenterToLeftFinish. The delay
    /// coroutines poll it every frame.
    /// </summary>
    private bool m_PersonalInfoUICenterToLeftFinish;

    public UIEventListener m_C2CChatClick;

    // Use this for initialization
    void Start() 
    {
        m_attentionEL.onClick = OnAttentionClick;
        m_giftEL.onClick = OnGiftClick;

        // The return button uses an NGUI EventDelegate callback with no arguments, so
        // OnReturnClick takes none, unlike the UIEventListener handlers that receive the clicked
        // GameObject.
        EventDelegate.Set(m_returnBtn.onClick, OnReturnClick);

        m_productionEL.onClick = OnProductionClick;
        m_luxuryEL.onClick = OnLuxuryClick;
        m_moreFansEL.onClick = OnMoreFans;
        
        m_fansEL1.onClick = OnFansClick1;
        m_fansEL2.onClick = OnFansClick2;
        m_fansEL3.onClick = OnFansClick3;
        m_fansEL4.onClick = OnFansClick4;

        m_C2CChatClick.onClick = C2CChatClick;

        // m_isSelf must be set before the gift and signature visibility below, because both read
        // it.
        CPlayerInfoSys playerInfo = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if ((bool)playerInfo)
        {
            m_isSelf = playerInfo.IsSelf();
        }

        // Only other players' pages offer gifts. If CPlayerInfoSys was missing, m_isSelf is still
        // false and the gift entry stays visible.
        m_giftGameObject.active = (!m_isSelf);

        updateAttentionInfo();

        updateSelfEditor();


        UIInput tmpInpu = m_uiInput.GetComponent<UIInput>();
        if ((bool)tmpInpu)
        {
            // Add keeps any submit handlers already on the input. Submitting then sends the
            // input's text to NewPersonalInfoSys as the self-introduction.
            EventDelegate.Add(tmpInpu.onSubmit, new EventDelegate.Callback(selfIntroductionOnSubmit)); 
        }

    }

    void Awake()
    {
        // The four small heads are switched on only while their HeadCtrl icon textures are looked
        // up. Those textures replace whatever m_fansHeadTex1 to m_fansHeadTex4 held, and
        // afterwards all four heads are hidden.
        NGUITools.SetActive(m_head_small_1, true);
        NGUITools.SetActive(m_head_small_2, true);
        NGUITools.SetActive(m_head_small_3, true);
        NGUITools.SetActive(m_head_small_4, true);

        m_fansHeadTex1 = PrefabHelper.Find<HeadCtrl>(m_head_small_1).m_Txt_Icon;
        m_fansHeadTex2 = PrefabHelper.Find<HeadCtrl>(m_head_small_2).m_Txt_Icon;
        m_fansHeadTex3 = PrefabHelper.Find<HeadCtrl>(m_head_small_3).m_Txt_Icon;
        m_fansHeadTex4 = PrefabHelper.Find<HeadCtrl>(m_head_small_4).m_Txt_Icon;

        NGUITools.SetActive(m_head_small_1, false);
        NGUITools.SetActive(m_head_small_2, false);
        NGUITools.SetActive(m_head_small_3, false);
        NGUITools.SetActive(m_head_small_4, false);
    }

    //处理C2C通知
    void C2CChatClick(GameObject goBuffItem)
    {
        PlayerSys player = CGameRoot.GetGameSystem<PlayerSys>();
        NewPersonalInfoSys personInfo = CGameRoot.GetGameSystem<NewPersonalInfoSys>();

        // A playerID of zero or less means no profile is loaded, so the click does nothing.
        if (personInfo.m_currentState.playerID > 0)
        {
            // On one's own page the chat UI opens in message-box mode; on another player's page it
            // opens the one-to-one chat with that player. Both branches set the chat target id and
            // the player info page as the return state before switching to ChatSysUI.
            if (player.self.id == personInfo.m_currentState.playerID)
            {
                LookChatSys myLookChatSys = CGameRoot.GetGameSystem<LookChatSys>();
                SingleChatSys myChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
                myChatSys.SetC2CChatPlayerID(personInfo.m_currentState.playerID);
                myLookChatSys.m_ChatUIType = LookChatSys.LookChatSysUIType.LookChatSys_ShowChatMsgBox;
                myLookChatSys.m_RetUIState = LookChatSys.RetUIType.RetUIType_PlayerInfo;
                CGameRoot.SwitchToState(EStateType.ChatSysUI);
            }
            else
            {
                SingleChatSys myChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
                myChatSys.SetC2CChatPlayerID(personInfo.m_currentState.playerID);
                LookChatSys myLookChatSys = CGameRoot.GetGameSystem<LookChatSys>();
                myLookChatSys.m_ChatUIType = LookChatSys.LookChatSysUIType.LookChatSys_ShowC2CChatUI;
                myLookChatSys.m_RetUIState = LookChatSys.RetUIType.RetUIType_PlayerInfo;
                CGameRoot.SwitchToState(EStateType.ChatSysUI);
            }
        }
        
    }
    void selfIntroductionOnSubmit()
    {
        UnityEngine.Debug.Log("selfIntroductionOnSubmit");
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            UIInput input = m_uiInput.GetComponent<UIInput>();
            if ((bool)input)
            {
                // The whole current input value is sent; this method does no trimming or length
                // check.
                sys.NetRequest_SelfIntroduction(input.value);
            }
        }
    }

    void selfIntroductionOnChange()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            UIInput input = m_uiInput.GetComponent<UIInput>();
            if ((bool)input)
            {
                // CRLF is checked before a bare LF, and either one makes the input submit, which
                // runs the onSubmit handlers added in Start.
                if (input.value.Contains("\r\n"))//windows
                {
                    UnityEngine.Debug.Log("input.value.Contains(\r\n)");
                    
                    input.Submit();
                }
                else if (input.value.Contains("\n"))//mac
                {
                    UnityEngine.Debug.Log("input.value.Contains(\n)");

                    input.Submit();
                }
                
            }
        }
    }

    
    private IEnumerator deatchAnchors()
    {
        yield return null;
        // After waiting one frame, the return widget's left and right anchor targets are cleared
        // so it no longer follows them.
        if (m_returnWidget)
        {
            m_returnWidget.leftAnchor.target = null;
            m_returnWidget.rightAnchor.target = null;
        }
    }

    // Update is called once per frame
    void Update() 
    {


    }

    //前4名粉丝头像被点击
    void OnFansClick1(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            // Indices 0 to 3 are the fan positions that the four head slots stand for, one per
            // OnFansClick handler.
            sys.toFansPersonalPage(0);
        }
    }
    void OnFansClick2(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            sys.toFansPersonalPage(1);
        }
    }
    void OnFansClick3(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            sys.toFansPersonalPage(2);
        }
    }
    void OnFansClick4(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            sys.toFansPersonalPage(3);
        }
    }

    void OnMoreFans(GameObject go)
    {
        StartCoroutine(delayToSuperFansRank());
    }

    IEnumerator delayToSuperFansRank()
    {

        // Reset before the tween starts, so a completion left over from an earlier transition
        // cannot skip the wait.
        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI, 1,null);
        // Polls once per frame with no timeout; the page opens only after
        // personinfoUICenterToLeftFinish has been called.
        while (!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            // The super-fan and luxury pages are opened with false, while the song pages below
            // pass true.
            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_SUPERFANS, false);
        }
        

    }

    void OnLuxuryClick(GameObject go)
    {
        StartCoroutine(delayToLuxury());
    }

    IEnumerator delayToLuxury()
    {

        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI, 1, null);
        while (!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_LUXURY, false);
        }


    }


    void OnProductionClick(GameObject go)
    {
        StartCoroutine(delayToProduction());
    }
    //切界面制作歌曲
    IEnumerator delayToProduction()
    {

        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI, 1,null);
        while (!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            // The song page depends on the owner: the local player gets their own song list,
            // anyone else gets the other-player song page.
            if (m_isSelf)
            {
                sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, true);
            }
            else
            {
                sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_NEW_OTHER_SONG, true);
            }
            
        }
        
        
    }

    public void OnGiftClick(GameObject go)
    {
        // Gifting oneself is refused here as well as by hiding m_giftGameObject in Start.
        if (m_isSelf)
        {
            return ;
        }
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
             sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_GIFT, false);
        }
    }

    public void OnReturnClick()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            sys.onReturn();
        }
    }
    public void OnAttentionClick(GameObject go)
    {
        CPlayerInfoSys player = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (player != null)
        {
            // The action depends on the label text written by updateAttentionInfo. The
            // already-followed text unfollows the current profile's id, and any other text sends a
            // follow request.
            if (m_attentionLabel.text.CompareTo("已是好友") == 0)
            {
                player.NetRequest_UnFollowBtn(player.CurPlayer.id);
            }
            else
            {
                player.NetRequest_FollowBtn();
            } 
        }
    }

    /// <summary>
    /// Meant to be called when the panel's tween finishes. It releases whichever delay coroutine is
    /// waiting.
    /// </summary>
    public void personinfoUICenterToLeftFinish()
    {
        m_PersonalInfoUICenterToLeftFinish = true;
    }

    void updateSelfEditor()
    {
        // The signature input is shown only on one's own page.
        m_uiInput.gameObject.SetActive(m_isSelf);
    }

    //设置关注信息
    public void updateAttentionInfo()
    {
        CPlayerInfoSys player = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (player != null && playerSys != null)
        {
            // On one's own page the follow button is hidden and the rest of the method is skipped.
            m_attentionEL.gameObject.SetActive(!player.IsSelf());
            if (player.IsSelf())
            {
                return;
            }
            bool isInFansList = false;
            // The viewed player counts as followed when PlayerSys.GetPlayer for the current
            // profile id returns an entry that is in the local fans list.
            if(playerSys.fans.Contains(playerSys.GetPlayer(player.CurPlayer.id)))
            {
                isInFansList = true;
            }

            if (isInFansList)
            {
                // Setting the label text, the followed sprite and the unfollowed sprite together
                // keeps them consistent, and OnAttentionClick reads this exact text back.
                m_attentionLabel.text = "已是好友";
                m_attentionSprite.SetActive(true);
                m_unAttentionSprite.SetActive(false);

            }
            else
            {
                m_attentionLabel.text = "加好友";
                m_attentionSprite.SetActive(false);
                m_unAttentionSprite.SetActive(true);
            }
        }
    }
}
