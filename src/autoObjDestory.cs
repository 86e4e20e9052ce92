using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
/// <summary>
/// Drives the VIP level-up popup: Awake hides every piece, ClearGift resets the gift row, and
/// ShowGiftNode fills one gift slot per present record. The parallel arrays m_Spr_GiftNode,
/// m_Txt_Gift, m_Spr_Gold, m_Spr_Diamond, m_Lab_GiftText and m_nEquipID are all indexed by the same
/// slot number.
/// </summary>
public class VipLevelUpCtrl : CBaseUICtrl
{
    public const  int    m_nMaxGifyNodeCount = 5;            //vip礼包最大条目数目

    public UISprite      m_Spt_Tip;
    public UIEventListener m_EL_TipConfirm;
    public UISprite      m_Spt_Svip;
    public UISprite      m_Spt_Vip;
    public UISprite[]    m_Spt_Num;
    public UISprite      m_Spt_Gift;
    public UIEventListener m_EL_GiftConfirm;
    public UILabel       m_Lab_GiftTitle;
    public UISprite[]    m_Spr_GiftNode;
    public UITexture[]   m_Txt_Gift;
    public UISprite[]    m_Spr_Gold;
    public UISprite[]    m_Spr_Diamond;
    public UILabel[]     m_Lab_GiftText;
    /// <summary>
    /// Per-slot item id recorded by ShowGiftNode for avatar, common-item and love-point gifts;
    /// ClearGift sets every slot back to 0, and gold or diamond slots leave the entry untouched.
    /// </summary>
    public int[]         m_nEquipID;
    public UISprite      m_Spt_Mask;
    public EffectSoundCtrl m_Sou_LevelUp;

	// Use this for initialization
	void Awake () 
    {
        m_Spt_Tip.gameObject.SetActive(false);
        m_Spt_Svip.gameObject.SetActive(false);
        m_Spt_Vip.gameObject.SetActive(false);
        // The loop bound is a fixed 9, so the m_Spt_Num array assigned in the inspector must hold
        // at least nine sprites or Awake throws.
        for (int i = 0; i < 9; i++ )
        {
            m_Spt_Num[i].gameObject.SetActive(false);
        }
        m_Spt_Gift.gameObject.SetActive(false);
        // Awake recreates the array at the slot count, replacing any inspector values, so it
        // always matches the loop bound used in ClearGift and the index check in ShowGiftNode.
        m_nEquipID = new int[m_nMaxGifyNodeCount];
	}

    //clear gift first
    public void ClearGift()
    {
        // Each of the five slot arrays must have at least m_nMaxGifyNodeCount entries, because
        // every one is indexed up to 4 here.
        for (int i = 0; i < m_nMaxGifyNodeCount; i++)
        {
            m_Spr_GiftNode[i].gameObject.SetActive(false);
            m_Txt_Gift[i].gameObject.SetActive(false);
            m_Spr_Gold[i].gameObject.SetActive(false);
            m_Spr_Diamond[i].gameObject.SetActive(false);
            m_Lab_GiftText[i].text = string.Empty;

            m_nEquipID[i] = 0;
        }
    }

    /// <summary>
    /// Shows one present in slot nIndex and returns true, or returns false when the index is 5 or
    /// more or the item type is not one of the five handled kinds. For the rejected type the node
    /// sprite has already been switched on before the switch falls to default. The caller is
    /// expected to run ClearGift first, since this method only turns pieces on.
    /// </summary>
    public bool ShowGiftNode(int nIndex, ResTable.ResVipPresentOne stPresent)
    {
        if (nIndex >= m_nMaxGifyNodeCount)
            return false;

        m_Spr_GiftNode[nIndex].gameObject.SetActive(true);
        switch ((ResTable.EResItemType)stPresent.iType)
        {
            case ResTable.EResItemType.RES_ITEM_TYPE_GOLD:
                {
                    m_Spr_Gold[nIndex].gameObject.SetActive(true);
                    // Gold and diamond show the amount from iParam1 with an "x" prefix, so iParam1
                    // = 500 gives the label "x500".
                    m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
                }break;
            case ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND:
                {
                    m_Spr_Diamond[nIndex].gameObject.SetActive(true);
                    m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
                } break;
            case ResTable.EResItemType.RES_ITEM_TYPE_AVATAR:
                {
                    int nIconID = 0;
                    int nTimeSpan = 0;
                    // Avatar records hold separate values per sex: iParam1/iParam2 for male
                    // players, iParam3/iParam4 for female ones. If the sex is neither, both stay
                    // 0, so the equip id becomes 0 and the label shows the no-time-limit text.
                    if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male)
                    {
                        nIconID = stPresent.iParam1;
                        nTimeSpan = stPresent.iParam2;
                    }
                    else if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Female)
                    {
                        nIconID = stPresent.iParam3;
                        nTimeSpan = stPresent.iParam4;
                    }

                    m_nEquipID[nIndex] = nIconID;

                    // A time span of 0 selects the permanent text; any other value is shown as a
                    // day count, for example 7 gives "7" followed by the day character.
                    if (nTimeSpan == 0)
                    {
                        m_Lab_GiftText[nIndex].text = "永久";
                    }
                    else
                    {
                        m_Lab_GiftText[nIndex].text = nTimeSpan.ToString() + "天";
                    }
                } break;
            case ResTable.EResItemType.RES_ITEM_TYPE_COMMON_ITEM:
                {
                    // Common items split their fields differently from gold: iParam1 is the item
                    // id stored for the slot and iParam2 is the count shown on the label.
                    m_nEquipID[nIndex] = stPresent.iParam1;
                    m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam2.ToString();
                }break;
            case ResTable.EResItemType.RES_ITEM_TYPE_LOVE_POINT:
                {
                    // Love-point gifts store a fixed item id in the slot rather than a value from
                    // the record, and show iParam1 as the count.
                    m_nEquipID[nIndex] = 203000001;
                    m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
                } break;
            default:
                return false;
        }

        return true;
    }
}

public class OnGUIBugHelper : MonoBehaviour
{
    /// <summary>
    /// The handler is empty; having it only makes Unity call OnGUI on this component during GUI
    /// events, and nothing is drawn.
    /// </summary>
    void OnGUI()
    {
    }
}

/// <summary>
/// Controls the personal info panel: follow button state, the four fan heads, the self-introduction
/// input and the buttons that slide the panel away before opening a sub-page.
/// </summary>
public class PersonInfoCommonCtrl:CBaseUICtrl
{
	public UILabel    m_levelLabel;
	public UILabel    m_nameLabel;
	public UILabel    m_cityLabel;
	public UILabel    m_fansLabel;
	public UITexture  m_headIcon;
    public UITexture  m_fansHeadTex1;
    public UITexture  m_fansHeadTex2;
    public UITexture  m_fansHeadTex3;
    public UITexture  m_fansHeadTex4;
	
    public UISprite   m_fansRankSprite1;
    public UISprite   m_fansRankSprite2;
    public UISprite   m_fansRankSprite3;
	public UILabel    m_fansRankLabel4;

    public GameObject m_head_small_1;
    public GameObject m_head_small_2;
    public GameObject m_head_small_3;
    public GameObject m_head_small_4;

    public UIEventListener   m_fansEL1;
    public UIEventListener   m_fansEL2;
    public UIEventListener   m_fansEL3;
    public UIEventListener   m_fansEL4;

    public UILabel    m_attentionNumberLabel;
	public UIEventListener   m_attentionEL;
	public UILabel           m_attentionLabel;		//关注主播/已关注
	public GameObject        m_attentionSprite;
	public GameObject        m_unAttentionSprite;
	
	public UISlider  m_exprienceSlider;
	public GameObject m_uiInput;
	public UILabel    m_selfLabel;
	
	public UISprite   m_expPercent;
	public GameObject m_personalInfoUI;
	public GameObject m_vipHead;
	public UIButton   m_Return;
	
	/// <summary>
	/// Set once in Start from CPlayerInfoSys.IsSelf; it stays false if that system is missing,
	/// which hides the self-introduction editor and opens the other-player song page.
	/// </summary>
	private bool      m_isSelf; //是否查看自己信息
    /// <summary>
    /// Handshake flag between the delay coroutines and personinfoUICenterToLeftFinish: a coroutine
    /// clears it, starts the slide tween, and then waits until the external callback sets it.
    /// </summary>
    private bool      m_PersonalInfoUICenterToLeftFinish;

	private void Start()
	{
		m_attentionEL.onClick = this.OnAttentionClick;
		
		m_fansEL1.onClick = this.OnFansClick1;
		m_fansEL2.onClick = this.OnFansClick2;
		m_fansEL3.onClick = this.OnFansClick3;
		m_fansEL4.onClick = this.OnFansClick4;

        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys)
        {
            // m_isSelf must be set before updateSelfEditor runs below, because that method shows
            // or hides the input from this value.
            m_isSelf = playerInfoSys.IsSelf();
        }
		
		updateAttentionInfo();
		updateSelfEditor();
		UIInput input = m_uiInput.GetComponent<UIInput>();
		if (input)
		{
			// Pressing submit on the input sends its current text to the server as the
			// self-introduction through selfIntroductionOnSubmit.
			EventDelegate.Add(input.onSubmit, selfIntroductionOnSubmit);
		}
	}

    private void Awake()
    {
        // The four small head objects are switched on only while their HeadCtrl icon textures are
        // fetched, then switched off again. This overwrites the m_fansHeadTex fields whatever the
        // inspector held, and because Awake runs before Start the textures are ready for later
        // code.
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

    /// <summary>
    /// Opens chat for the player currently shown on the personal info page. A playerID of 0 or less
    /// does nothing. Your own id opens the chat message box with no return state; any other id sets
    /// that player as the one-to-one chat target and returns to the chat box afterwards.
    /// </summary>
    private void C2CChatClick(GameObject go)
    {
        var playerCtrl = CGameRoot.GetGameSystem<PlayerSys>();
        var newPersonalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (newPersonalInfoSys.m_currentState.playerID > 0)
        {
            if (playerCtrl.self.id == newPersonalInfoSys.m_currentState.playerID)
            {
                var chatSys = CGameRoot.GetGameSystem<LookChatSys>();
                chatSys.m_ChatUIType = LookChatSys.LookChatSysUIType.LookChatSys_ShowChatMsgBox;
                chatSys.m_RetUIState = LookChatSys.RetUIType.RetUIType_None;
                CGameRoot.SwitchToState(EStateType.ChatSysUI);
            }
            else
            {
                var c2cChatCtrl = CGameRoot.GetGameSystem<SingleChatSys>();
                c2cChatCtrl.SetC2CChatPlayerID(newPersonalInfoSys.m_currentState.playerID);
                var chatSys = CGameRoot.GetGameSystem<LookChatSys>();
                chatSys.m_ChatUIType = LookChatSys.LookChatSysUIType.LookChatSys_ShowC2CChatUI;
                chatSys.m_RetUIState = LookChatSys.RetUIType.RetUIType_ChatBox;
                CGameRoot.SwitchToState(EStateType.ChatSysUI);
            }

        }
    }

	private void selfIntroductionOnSubmit()
	{
		Debug.Log("selfIntroductionOnSubmit");
		NewPersonalInfoSys newPersonal = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (newPersonal)
		{
			UIInput input = m_uiInput.GetComponent<UIInput>();
			if (input)
			{
				newPersonal.NetRequest_SelfIntroduction(input.value);
			}
		}
	}

	/// <summary>
	/// A newline typed into the input, either "\r\n" or a lone "\n", submits it, which turns Enter
	/// into a submit action that goes through onSubmit.
	/// </summary>
	private void selfIntroductionOnChange()
	{
		NewPersonalInfoSys newPersonal = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (newPersonal)
		{
			UIInput input = m_uiInput.GetComponent<UIInput>();
			if (input)
			{
				if (input.value.Contains("\r\n"))
				{
					Debug.Log("input.value.Contains(\r\n)");
					input.Submit();
				}
				else if (input.value.Contains("\n"))
				{
					Debug.Log("input.value.Contains(\n)");
					input.Submit();
				}
			}
		}
	}

	private void Update()
	{
	}
	
	//点击左侧列表中的关注头像
	private void OnFansClick1(GameObject go)
	{
		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis)
		{
			npis.toFansPersonalPage(0);
		}
	}
	
	private void OnFansClick2(GameObject go)
	{
		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis)
		{
			npis.toFansPersonalPage(1);
		}
	}
	
	private void OnFansClick3(GameObject go)
	{
		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis)
		{
			npis.toFansPersonalPage(2);
		}
	}
	
	private void OnFansClick4(GameObject go)
	{
		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis)
		{
			npis.toFansPersonalPage(3);
		}
	}

	//显示粉丝列表页面
	private void OnMoreFans(GameObject go)
	{
        // The page change waits inside the coroutine so that the panel first slides out and the
        // new page opens only once the slide reports that it has finished.
        StartCoroutine(delayToSuperFansRank());	
	}
    
    private IEnumerator delayToSuperFansRank()
    {
        // The flag is cleared before the tween starts so a true value left over from an earlier
        // slide cannot skip the wait. If personinfoUICenterToLeftFinish is never called, the loop
        // keeps yielding every frame and the page never opens.
        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI, 1, null);
        while(!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis)
		{
			npis.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_SUPERFANS,false);
		}
	}
	
	//点击奢侈度
	private void OnLuxuryClick(GameObject go)
	{
        StartCoroutine(delayToLuxury());	
	}
    
    private IEnumerator delayToLuxury()
    {
        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI,1,null);
        while (!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (npis != null)
        {
			npis.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_LUXURY,false);
		}
	}
	
	//点击制作
	private void OnProductionClick(GameObject go)
	{
        StartCoroutine(delayToProduction());	
	}
    
    private IEnumerator delayToProduction()
    {
        m_PersonalInfoUICenterToLeftFinish = false;
        UIListAssist.playTweenTransform(m_personalInfoUI,1,null);
        while (!m_PersonalInfoUICenterToLeftFinish)
        {
            yield return null;
        }

		NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if (npis != null)
		{
			// The production button picks the page from m_isSelf: your own songs when viewing
			// yourself, otherwise the other player's song page.
			if (m_isSelf)
			{
				npis.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG,false);
			}
			else
			{
			npis.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_NEW_OTHER_SONG,false);
			}
		}
		
	}
	
	public void OnAttentionClick(GameObject go)
	{
		CPlayerInfoSys cpis = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if (cpis != null)
		{
			// The follow state is read back from the label text set by updateAttentionInfo. The
			// followed text sends an unfollow for CurPlayer, and any other text sends a follow
			// request.
			if (m_attentionLabel.text.CompareTo("已关注") == 0)
			{
				// 已关注
				cpis.NetRequest_UnFollowBtn(cpis.CurPlayer.id);
			}
			else
			{
				// 未关注
				cpis.NetRequest_FollowBtn();
			}
		}
	}
		
	
    /// <summary>
    /// Callback for the end of the slide tween; it releases whichever delay coroutine is currently
    /// waiting.
    /// </summary>
    public void personinfoUICenterToLeftFinish()
    {
        m_PersonalInfoUICenterToLeftFinish = true;
    }
	
    private void updateSelfEditor()
    {
        m_uiInput.SetActive(m_isSelf);
    }
	
    /// <summary>
    /// Refreshes the follow button for CurPlayer. The button is hidden when viewing yourself, and
    /// the method then returns without changing the label. Otherwise the player counts as followed
    /// when PlayerSys.fans contains CurPlayer, and the label and the two sprites are switched
    /// together so that exactly one sprite is visible.
    /// </summary>
    public void updateAttentionInfo()
    {
        CPlayerInfoSys cpis = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (cpis != null && playerSys!=null  && cpis.CurPlayer != null)
        {
				m_attentionEL.gameObject.SetActive(!cpis.IsSelf());
				if (cpis.IsSelf())
				{
					return;
				}
				
				bool bisAttention = false;
                if(playerSys.fans.Contains(cpis.CurPlayer))
				{
					bisAttention = true;
				}
				
				if (bisAttention)
				{
					m_attentionLabel.text = "已关注";
					m_attentionSprite.SetActive(true);
					m_unAttentionSprite.SetActive(false);
				}
				else
				{
					m_attentionLabel.text = "未关注";
					m_attentionSprite.SetActive(false);
					m_unAttentionSprite.SetActive(true);
				}
        }
    }
}
/// <summary>
/// Plays a list of animations one after another, each after its own delay.
/// </summary>
public class PlayAnimationQueue : MonoBehaviour
{
    [System.Serializable]
    public class AnimationWithDelay
    {
        public Animation animation;
        public float delay;
    }

    public AnimationWithDelay[] queue;
    /// <summary>
    /// When true, Start begins playback automatically; otherwise Play must be called.
    /// </summary>
    public bool playAtStart = true;

    // Use this for initialization
    void Start()
    {
        if (playAtStart)
        {
            Play();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        // Every animation's renderer is hidden on disable, so nothing is visible until PlayCo
        // turns it on again. Each queue entry must have an animation with a renderer.
        foreach (var item in queue)
        {
            item.animation.renderer.enabled = false;
        }
    }

    public void Play()
    {
        StartCoroutine(PlayCo());
    }

    IEnumerator PlayCo()
    {
        // Delays add up because each wait starts only after the previous animation was started:
        // with delays 0.5 and 1.0, the first plays at 0.5 s and the second at 1.5 s.
        foreach (var animate in queue)
        {
            yield return new WaitForSeconds(animate.delay);

            animate.animation.renderer.enabled = true;
            animate.animation.Play();
        }
    }


}
/// <summary>
/// Spins this object about the vertical axis as a single finger drags sideways.
/// </summary>
public class ActorRorate : MonoBehaviour
{
    private GameObject m_MainPlayer;
    /// <summary>
    /// Minimum horizontal touch delta, in pixels per frame, that must be exceeded before a drag
    /// rotates the object.
    /// </summary>
    public float m_RortationDis = 2;
    /// <summary>
    /// Degrees of rotation applied per pixel of horizontal drag.
    /// </summary>
    public float m_RorSpeed = 2;

	// Use this for initialization
	void Start () {

		m_MainPlayer = this.gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {

		ProceessInput();
	
	}

    void ProceessInput()
    {
        if (Input.touchCount >= 1)
        {
            // Touches that land on UI are ignored so that dragging on widgets does not spin the
            // model.
            if (UICamera.IsClickUI())
            {
                return;
            }


            Touch aTouch = Input.GetTouch(0);
            if (aTouch.phase == TouchPhase.Moved)
            {
                Vector2 TouchPos = aTouch.deltaPosition;
                // Only a drag that is mostly sideways rotates: |dx| must exceed m_RortationDis and
                // be larger than |dy|. For example, dx = 5 and dy = 3 pass, while dx = 5 and dy =
                // 6 do not.
                if (Mathf.Abs(TouchPos.x) > m_RortationDis && Mathf.Abs(TouchPos.y) < Mathf.Abs(TouchPos.x)) //增加判定，横向旋转
                {
                    // The rotation is multiplied on the left, so it turns about the parent's Y
                    // axis. With dx = 5 and speed 2, the object turns -10 degrees, so a drag to
                    // the right turns it the opposite way.
                    m_MainPlayer.transform.localRotation = Quaternion.Euler(0, -1 * TouchPos.x * m_RorSpeed, 0) * m_MainPlayer.transform.localRotation;
                }
            }
        }
    }
}
/// <summary>
/// One row in a following or fans list: it shows the player's level, name and head, and offers open
/// and unfollow actions.
/// </summary>
public class FansItem : MonoBehaviour
{
    public UILabel m_labelLv;
    public UILabel m_labelName;
    public UILabel m_labelFansText;
    public UIImageButton m_btnDel;
    public UITexture m_textureHead;
    [System.NonSerialized]//变量被自动序列化到场景和预设中,忽略成员变量的序列化,因为成员变量为ulong类型.
    public ulong m_id;

    void Start ()
    {
    }
	
	void Update () {
	
	}

    public void OnClick()
    {
        // A visible delete button means the list is in edit mode, and then tapping the row does
        // nothing.
        if (m_btnDel.gameObject.activeSelf == false)
        {
            CPlayerInfoSys Sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
            if (playerSys != null && Sys != null)
            {
                // The shown player's id is saved so that the callback passed to ShowPage can
                // restore that player and return to the social page when the personal page closes.
                ulong curPlayerId = Sys.CurPlayer.id;
                Sys.CurPlayer = playerSys.GetPlayer(m_id);
                Sys.ShowPage(PlayerInfoPageType.PAGE_PERSONAL, delegate()
                    {
                        Sys.CurPlayer = playerSys.GetPlayer(curPlayerId);
                        Sys.ShowPage(PlayerInfoPageType.PAGE_SOCIAL, null);
                    }
                );
            }
            
            Debug.Log("Cur:" + Sys.CurPlayer.id + ",Aim:" + m_id);
        }
    }

    public void OnDelClick(GameObject go)      
    {
		Debug.Log("FansItem.OnDel1Click");
		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if (playerInfoSys != null)
		{
			// Unfollowing needs confirmation: only the Yes button sends the unfollow request for
			// this row's id, and any other choice closes the box without action.
			CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "要取消对" + m_labelName.text + "的关注吗？", delegate(EMsgBoxBtnType btnType, bool hideByCode)
			{
				if (btnType == EMsgBoxBtnType.Yes)
				{
					playerInfoSys.NetRequest_UnFollowBtn(m_id);
				}
			});
		}
    }
}
/// <summary>
/// Builds the following, fans and gift grids from PlayerSys data and loads head and gift images
/// through CResourceSys in coroutines that report back through the two delegates.
/// </summary>
public class FansPageUICtrl : CBaseUICtrl
{
    public delegate void DownloadFinishDelegate(int id, Texture tex);
    public delegate void ProfileDownloadFinishDelegate(Player player);
    public GameObject m_gridAttention;
    public GameObject m_gridFans;
    public GameObject m_gridGift;
    public GameObject m_btnEdit;
    public GameObject m_btnFinish;
    public GameObject m_prefabFansItem;
    public GameObject m_prefabGiftItem;
    public ProfileDownloadFinishDelegate profileDownloadFinishDelegate=null;
    public DownloadFinishDelegate giftDownloadFinishDelegate=null;

	// Use this for initialization
	void Start () 
	{
        // The delegates are assigned here, so downloads started before Start completes find them
        // null and skip the callback.
        profileDownloadFinishDelegate = OnProfileDownloadFinish;
        giftDownloadFinishDelegate = OnGiftDownloadFinish;
        
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (playerSys != null)
        {
			// Gift
            UpdateGift();
        }
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Base cleanup runs first, then this controller's textures are released.
        ReleaseTexture();
    }

    //是否拥有关注的主播(人机界面中只有推荐)
    public bool isHaveAttenionList()
    {
       // FindChild looks only at direct children of the grid, by the name Unity gives an
       // instantiated copy of an object named FansItem.
       return  m_gridAttention.transform.FindChild("FansItem(Clone)") != null;
    }

    public void ResetFollowingList()
    {
        // The true argument includes inactive rows, so hidden items are destroyed too. Destroy
        // takes effect at the end of the frame, so the rows still exist for the rest of this
        // frame.
        FansItem[] itemFantArr= m_gridAttention.transform.GetComponentsInChildren<FansItem>(true);
        foreach (FansItem item in itemFantArr)
        {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }
    /// <summary>
    /// Removes the first row whose id is GID and moves each later row up into the previous row's
    /// position. For example, with rows A, B and C at p0, p1 and p2, deleting B moves C to p1. When
    /// no row matches, nothing changes.
    /// </summary>
    public void ResetFollowingList(ulong GID)
    {
        Vector3 vCur = Vector3.one;
        FansItem delItem = null;
        FansItem[] itemFantArr = m_gridAttention.transform.GetComponentsInChildren<FansItem>(true);
        foreach (FansItem itemFan in itemFantArr)
        {
            if (delItem != null)
            {
                Vector3 vTemp = itemFan.transform.localPosition;
                itemFan.transform.localPosition = vCur;
                vCur = vTemp;
            }
            else if (itemFan.m_id == GID)
            {
                delItem = itemFan;
                vCur = itemFan.transform.localPosition;
            }
        }
        if (delItem != null)
        {
            UnityEngine.Object.Destroy(delItem.gameObject);
        }
    }

	/// <summary>
	/// Existing rows are not removed here, so calling this twice lists each player twice unless
	/// ResetFollowingList runs first.
	/// </summary>
	public void UpdateAttentionItem()   //使用PlayerSys.fans数据,刷新人气主播界面,此处是推荐人气主播界面(直播间推荐列表)
	{
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys == null)
		{
			return;
		}
        
        Debug.Log("FansPageUICtrl.UpdateAttentionItem() count:" + playerSys.fans.Count);
		for (int i = 0; i < playerSys.fans.Count; i++)
		{
			// Add Item
			GameObject goFansItem= (GameObject)GameObject.Instantiate(m_prefabFansItem);
			goFansItem.transform.parent = m_gridAttention.transform;
        goFansItem.transform.localScale = Vector3.one;
			FansItem item = goFansItem.GetComponent<FansItem>();

			// Set Content
			item.m_id = playerSys.fans[i].id;
			item.m_labelName.text = playerSys.fans[i].name;
			item.m_labelLv.text = playerSys.fans[i].level.ToString();
        item.m_labelFansText.gameObject.SetActive(false);
        // New rows follow the current edit mode: the delete button is shown exactly when the
        // finish button is active.
        item.m_btnDel.gameObject.SetActive(m_btnFinish.activeSelf);   //编辑按钮
        StartCoroutine(DownloadHead(playerSys.fans[i]));
		}
	}

    public void UpdateFansItem()   //使用PlayerSys.fans数据,还没使用,此处是粉丝列表界面
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (playerSys == null)
        {
            return;
        }

        Debug.Log("FansPageUICtrl.AddItem() count:" + playerSys.fans.Count);
        for (int i = 0; i < playerSys.fans.Count; i++)
        {
            // Add Item
            GameObject goFansItem= (GameObject)GameObject.Instantiate(m_prefabFansItem);
            goFansItem.transform.parent = m_gridFans.transform;
        goFansItem.transform.localScale = Vector3.one;
            FansItem item = goFansItem.GetComponent<FansItem>();

            // Set Content
            item.m_id = playerSys.fans[i].id;
            item.m_labelName.text = playerSys.fans[i].name;
            item.m_labelLv.text = playerSys.fans[i].level.ToString();
			item.m_btnDel.gameObject.SetActive(false);  //编辑按钮
        StartCoroutine(DownloadHead(playerSys.fans[i]));
        }
    }

    public void UpdateGift()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		if (playerSys != null && recordMgrSys != null)
        {
            Debug.Log("FansPageUICtrl.UpdateGift() count:" + playerSys.m_giftMap.Count);
            // Each gift in m_giftMap becomes a row whose name comes from the gift table record for
            // the key and whose price label shows the map value.
            RecordTable<ResTable.ResGift> allGift = recordMgrSys.LoadTable<ResTable.ResGift>(CRecordMgrSys.cIdxGift);
            foreach (var giftInfo in playerSys.m_giftMap)
            {
                // Add Item
                    GameObject goFansItem = (GameObject)GameObject.Instantiate(m_prefabGiftItem);
                    goFansItem.transform.parent = m_gridGift.transform;
                    goFansItem.transform.localScale = Vector3.one;
                    GiftItem item = goFansItem.GetComponent<GiftItem>();


                    item.m_giftId = giftInfo.Key;
                    item.m_labelName.text = CUtility.TdrBytesToString(allGift.FindRecord(giftInfo.Key).szName);
                    item.m_labelPrice.text = giftInfo.Value.ToString();
                    // The icon loads asynchronously and reaches the row later through
                    // OnGiftDownloadFinish, matched by m_giftId.
                    StartCoroutine(DownloadIcon(item.m_giftId));
            }
        }
	}

    IEnumerator DownloadHead(Player player)
    {
        Debug.Log("DownloadHead, name:" + player.name + ",url:" + player.url);
        // The head is requested from the player's URL with a local path built from the id, for
        // example id 42 gives "Profile/42.png".
        CLoadReq loadReq = CLoadReq.ForExternal(ELoadType.HeadIcon, "Profile/" + player.id.ToString() + ".png", player.url);
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        resourceSys.AddLoadRequest(loadReq);
        // The wait ends on either success or error, so the finish delegate is also called after a
        // failed load.
        while (!loadReq.IsDone && !loadReq.HaveError)
        {
            yield return null;
        }
        
        if (profileDownloadFinishDelegate != null)
        {
            profileDownloadFinishDelegate(player);
        }

        // The request is released only after the delegate has run, so the callback can still use
        // the loaded data.
        loadReq.Release();
    }
    
    public void OnProfileDownloadFinish(Player player)
    {
        Debug.Log("OnProfileDownloadFinish, name:" + player.name + ",url:" + player.url);
    }

    IEnumerator DownloadIcon(int id)
    {
        Debug.Log("DownloadIcon, name:" + id);
        // Gift icons load from internal resources by id, for example id 7 gives "gift/7.png".
        CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Icon, string.Format("gift/{0}.png", id));
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        resourceSys.AddLoadRequest(loadReq);
        while (!loadReq.IsDone && !loadReq.HaveError)
        {
            yield return null;
        }

        if (giftDownloadFinishDelegate != null)
        {
            // After a failed load the texture may be null; OnGiftDownloadFinish skips null
            // textures, so the row keeps its old icon.
            giftDownloadFinishDelegate(id, (Texture)loadReq.mObject);
        }

        loadReq.Release();
    }

    private void OnGiftDownloadFinish(int id, Texture tex)
    {
        Debug.Log("OnDownloadFinishDelegate, id:" + id);
        // The search covers inactive children too, and every GiftItem with a matching id gets the
        // texture, not only the first one.
        GiftItem[] itemArr = base.transform.GetComponentsInChildren<GiftItem>(true); 
        foreach (var item in itemArr)
    {
            if (item.m_giftId == id && tex != null)
            {
                item.m_textureIcon.mainTexture = tex;
            }
        }
    }

    /// <summary>
    /// Enters edit mode by swapping the edit and finish buttons and showing the delete button on
    /// following rows. GetComponentsInChildren without true skips inactive rows.
    /// </summary>
    public void OnEditClick()
    {
        Debug.Log("FansPageUICtrl.OnEditClick");

        m_btnEdit.SetActive(false);
        m_btnFinish.SetActive(true);

        FansItem[] ItemArr = m_gridAttention.GetComponentsInChildren<FansItem>();
        foreach (FansItem item in ItemArr)
        {
            item.m_btnDel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves edit mode, the reverse of OnEditClick; it too affects only the active rows.
    /// </summary>
    public void OnFinishClick()
    {
        Debug.Log("FansPageUICtrl.OnFinishClick");

        m_btnEdit.SetActive(true);
        m_btnFinish.SetActive(false);

        FansItem[] ItemArr = m_gridAttention.GetComponentsInChildren<FansItem>();
        foreach (FansItem item in ItemArr)
        {
            item.m_btnDel.gameObject.SetActive(false);
        }
    }
}
