/*
 * Personal profile page showing a player's name, head icon, level, popularity title with progress
 * toward the next title, following and follower counts, charm, this-week song count and new-song
 * badge, plus a follow toggle and navigation buttons. Refresh stores the player and runs each
 * section refresher, and each refresher returns early when no player is set; Start calls it with
 * CPlayerInfoSys.CurPlayer. Button handlers open other pages through CPlayerInfoSys.ShowPage with
 * a callback that shows the personal page again, and the social and gift buttons also play three
 * tweens in reverse. Awake starts a coroutine that clears the left and right anchor targets of
 * three layout widgets.
 */
using System;
using System.Collections;
using UnityEngine;
using csproto;
using System.Collections.Generic;


public class PersonalPageUICtrl : CBaseUICtrl
{
    public UILabel lblName;
    public UILabel lblFans;
    public UILabel lblAttention;
    public UILabel lblCharm;
    public UILabel lblLevel;
    public UILabel lblPopularity;   //人气
    public UILabel lblNewSongNum;
    public UILabel lblMostFloorNum;
    public UILabel lblPopularityTitle;

    public UISprite spriteProgress;
    public UITexture HeadIcon;

    public LeadingSongUICtrl leadingSongUICtrl;

    public GameObject m_spriteNoAttention;
    public GameObject m_spriteAttentioned;
    public UILabel m_labelAttention;
    public UIEventListener m_evtAttention;
    public UIEventListener m_evtMoreSong;

    public UIEventListener UIEventSocial;
    public UIEventListener UIEventGiftOther;
    public GameObject SelfRightButtons;
    public GameObject OtherRightButtons;

    public GameObject goNewSong;

    public GameObject m_bgkObject;
    public GameObject m_topObject;
    public GameObject m_otherObj;

    private Player m_Player;

    void Start()
    {
        UIEventSocial.onClick = new UIEventListener.VoidDelegate(OnBtnClicked);
        // The page type stored in the listener's parameter is read back in OnBtnClicked, so one
        // handler serves both buttons.
        UIEventSocial.parameter = PlayerInfoPageType.PAGE_SOCIAL;

        UIEventGiftOther.onClick = new UIEventListener.VoidDelegate(OnBtnClicked);
        UIEventGiftOther.parameter = PlayerInfoPageType.PAGE_GIFT;

        m_evtAttention.onClick = new UIEventListener.VoidDelegate(this.OnFollowClick);

        m_evtMoreSong.onClick = new UIEventListener.VoidDelegate(this.OnShowSongPage);

        CPlayerInfoSys sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        Refresh(sys.CurPlayer);
    }

	void Awake(){
		StartCoroutine (detachAnchors ());
	}

	/// <summary>
	/// Does nothing if any of the three widgets is missing; if any left anchor rect is unset it
	/// waits one frame only, not until it is set, then clears the left and right anchor targets of
	/// all three.
	/// </summary>
	IEnumerator  detachAnchors(){
		UISprite bgkUISprite = m_bgkObject.GetComponent<UISprite>();
		UIWidget topUISprite = m_topObject.GetComponent<UIWidget> ();
		UIWidget otherUIObj = m_otherObj.GetComponent<UIWidget> ();

		if (bgkUISprite != null && topUISprite != null && otherUIObj != null) {
			if (bgkUISprite.leftAnchor.rect == null || topUISprite.leftAnchor.rect == null || otherUIObj.leftAnchor.rect == null) {
				yield return null;
			}
			bgkUISprite.leftAnchor.target = null;
			bgkUISprite.rightAnchor.target = null;
			topUISprite.leftAnchor.target = null;
			topUISprite.rightAnchor.target = null;
			otherUIObj.leftAnchor.target = null;
			otherUIObj.rightAnchor.target = null;
		}
	}
    void UpdateRightButtons()
    {
        // Own-page buttons and other-player buttons are mutually exclusive, both decided by
        // IsSelf.
        SelfRightButtons.SetActive(CGameRoot.GetGameSystem<CPlayerInfoSys>().IsSelf());
        OtherRightButtons.SetActive(!CGameRoot.GetGameSystem<CPlayerInfoSys>().IsSelf());
    }


    // Public Method
    public void OnBtnClicked(GameObject go)
    {
        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys == null)
        {
            return;
        }

        // go must carry a UIEventListener whose parameter holds a PlayerInfoPageType, as set in
        // Start.
        UIEventListener eventListener = go.GetComponent<UIEventListener>();
        PlayerInfoPageType tag = (PlayerInfoPageType)eventListener.parameter;

        playerInfoSys.ShowPage(tag, ()=>{
            playerInfoSys.ShowPage(PlayerInfoPageType.PAGE_PERSONAL, null);
        });

		// The three page parts play their TweenTransform backwards when the page is left.
		m_bgkObject.GetComponent<TweenTransform>().PlayReverse();
		m_topObject.GetComponent<TweenTransform>().PlayReverse();
		m_otherObj.GetComponent<TweenTransform>().PlayReverse();

        UnityEngine.Debug.Log(tag.ToString());
    }

    private void OnShowSongPage(GameObject go)
    {
        CPlayerInfoSys sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (sys != null)
        {
            if (sys.IsSelf())
            {
                sys.ShowPage(PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL, ()=>{
                    sys.ShowPage(PlayerInfoPageType.PAGE_PERSONAL, null);
                });
            }
            else
            {
                sys.ShowPage(PlayerInfoPageType.PAGE_SONGINFO_OTHER, ()=>{
                    sys.ShowPage(PlayerInfoPageType.PAGE_PERSONAL, null);
                });
            }
        }
    }


    public void ScrollTop()
    {
    }

    /// <summary>
    /// UpdateAttentionOther and UpdateRightButtons read CPlayerInfoSys state rather than the player
    /// passed in.
    /// </summary>
    public void Refresh(Player player)
    {
        m_Player = player;

        RefreshTitle();
        RefreshLv();
        RefreshLeading();
        RefreshHeadIcon();
        RefreshOtherAttr();

        UpdateAttentionOther();
        UpdateRightButtons();
    }



    public void RefreshLeading()
    {
        if (m_Player == null)
        {
            return;
        }

        leadingSongUICtrl.Refresh(m_Player); 
    }


    // 人气称号
    public void RefreshTitle()
    {
        if (m_Player == null)
        {
            return;
        }


        // For titles at scores 1000 and 3000, popularity 1500 gives fill
        // (1500-1000)/(3000-1000)=0.25; the highest title has no next level, so its bar is full.
        CPopularityTitleRes res = CPopularityTitleRes.GetRecordByScore((int)m_Player.pop.value);
        if (res != null)
        {
            lblPopularityTitle.text = res.Title;
            lblPopularityTitle.color = res.TitleColor;

            CPopularityTitleRes nextres = CPopularityTitleRes.GetRecordByLevel(res.Level + 1);
            if (nextres == null)
            {
                spriteProgress.fillAmount = 1.0f;
            }
            else
            {
                spriteProgress.fillAmount = ((int)m_Player.pop.value - res.Score) / (float)(nextres.Score - res.Score);
            }
        }
        else
        {
            lblPopularityTitle.text = string.Empty;
            spriteProgress.fillAmount = 0f;
        }
    }

    public void RefreshLv()
    {
        if (m_Player == null)
        {
            return;
        }


        int lv = (int)m_Player.level;
        lblLevel.text = string.Format("Lv.{0}", lv);
    }

    /// <summary>
    /// Counts the player's songs whose upload time, converted from server time, has the same week
    /// number as GameTime.Now, with weeks starting Monday and the four-day first-week rule.
    /// </summary>
    private int GetLastWeekSongCount()
    {
        int count = 0;
        var dtFI = new System.Globalization.GregorianCalendar(System.Globalization.GregorianCalendarTypes.Localized);
        int curWeek = dtFI.GetWeekOfYear(GameTime.Now, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
        for (int i = 0; i < m_Player.SelfSongList.Count; i++)
        {
            DateTime uploadTime = CUtility.ServerTimeToLocalTime(m_Player.SelfSongList[i].dwTime);
            int UpWeek = dtFI.GetWeekOfYear(uploadTime, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            if (UpWeek == curWeek)
            {
                count++;
            }
        }
        return count;
    }

    public void UpdateAttentionOther()
    {
        CPlayerInfoSys sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        PlayerSys playSys = CGameRoot.GetGameSystem<PlayerSys>();

        if (sys != null && playSys != null)
        {
            // The follow button is hidden on one's own page.
            m_evtAttention.gameObject.SetActive(!sys.IsSelf());

            if (sys.IsSelf())
            {
                return;
            }

            bool bHaveFans = false;

            // Shows the followed state when PlayerSys.fans contains the PlayerSys record for the
            // viewed player's id.
            if (playSys.fans.Contains(playSys.GetPlayer(sys.CurPlayer.id)))
                bHaveFans = true;


            if (bHaveFans)
            {
                m_labelAttention.text = "已关注";
                m_spriteAttentioned.SetActive(true);
                m_spriteNoAttention.SetActive(false);
            }
            else
            {
                m_labelAttention.text = "关注";
                m_spriteAttentioned.SetActive(false);
                m_spriteNoAttention.SetActive(true);
            }
        }

    }

    /// <summary>
    /// True when any song's upload time, converted to local ticks, is later than the last look time
    /// cached for this player.
    /// </summary>
    bool HaveUploadNewSong()
    {
        long l = CLastLookCache.Instance.GetLastLookTime(m_Player.id);

        for (int i = 0; i < m_Player.SelfSongList.Count; i++)
        {
            if (CUtility.ServerTimeToLocalTime(m_Player.SelfSongList[i].dwTime).Ticks > l)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Names up to 7 characters are kept; longer ones become their first 6 characters plus an
    /// ellipsis, so an 8-character name shows 6; null gives an empty string.
    /// </summary>
    private string FormatName(string strName)
    {
        if (strName == null)
        {
            return string.Empty;
        }
        else if (strName.Length <= 7)
        {
            return strName;
        }
        else
        {
            return strName.Substring(0, 6) + "...";
        }
    }

    // 其他玩家属性,这里调用前确保数据都准备好
    public void RefreshOtherAttr()
    {
        if (m_Player == null)
        {
            return;
        }
        lblAttention.text = m_Player.dwFollowingNum.ToString();     // 关注数
        lblFans.text = m_Player.dwFollowersNum.ToString();         // 粉丝数
        lblPopularity.text = m_Player.pop.value.ToString();        // 人气
        lblNewSongNum.text = GetLastWeekSongCount().ToString();     // 本周新作
        lblMostFloorNum.text = m_Player.wCurrWeekFloorID.ToString(); // 本周楼上

        lblCharm.text = m_Player.charm.ToString();                      // 魅力值

        // The new-song badge appears only on another player's page that has songs newer than the
        // last look.
        goNewSong.SetActive(!CGameRoot.GetGameSystem<CPlayerInfoSys>().IsSelf() && HaveUploadNewSong());		// 新作铭牌显示
    }

    public void RefreshHeadIcon()
    {
        if (m_Player == null)
        {
            return;
        }
        // 去头像
        CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo, m_Player.id, m_Player.url, (Texture2D icon) =>
        {
            // The icon arrives through a callback, so the page and texture are checked again
            // before assignment in case they were destroyed meanwhile.
            if (gameObject != null &&
                HeadIcon != null && HeadIcon.gameObject != null)
            {
                HeadIcon.mainTexture = icon;
                HeadIcon.SetDirty();
            }
        });

        lblName.text = FormatName(m_Player.name);
    }

    public void OnFollowClick(GameObject go)
    {
        CPlayerInfoSys sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (sys != null)
        {
            // Follow state is read back from the label text set by UpdateAttentionOther: followed
            // sends an unfollow for the viewed player, otherwise a follow.
            if (m_labelAttention.text.CompareTo("已关注") == 0)
            {
                sys.NetRequest_UnFollowBtn(sys.CurPlayer.id);
            }
            else
            {
                sys.NetRequest_FollowBtn();
            }
        }
    }
}
