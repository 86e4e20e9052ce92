/*
 * Drives the playback screen for a recorded song. It fills the song, singer, gold and diamond
 * labels from game systems, and wires the like, egg, follow and top-up buttons in Start. Each
 * frame it refreshes the egg cooldown, scrolls a marquee label, closes the like panel on outside
 * touches, and plays queued like and egg effects one at a time. CSoundPlayBack and PlayerSys are
 * looked up on each call rather than cached. Sounds are loaded from Resources on first use and
 * unloaded on destroy.
 */
using ResTable;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayBackUICtrl : CBaseUICtrl
{
    public GameObject btnSave;
    public UIEventListener m_EvtListenerSave;

    public UIButton m_ButtonReturn;

    //歌曲名称标签
    public UILabel lblSongName;
    //singer 标签
    public UILabel lblSingerName;

    //点赞按钮
    public UIEventListener m_EvtListenerLike;

    //鸡蛋
    private AudioClip eggClip;
    /// <summary>
    /// Cooldown in DateTime ticks of 100 ns each: 36,000,000,000 ticks is one hour.
    /// </summary>
    private static System.Int64 s_CoolDownTime = 36000000000L;
    //容器
    public GameObject m_LikeContainer;
    //爱心效果
    public GameObject[] m_LikeEffList;
    //鸡蛋效果
    public GameObject m_EggEff;
    //鸡蛋功能
    public UIEventListener m_evtListenerEgg;
    //已经点蛋的冷却效果
    public UISprite sprit_Egged_Mask;
    //被臭鸡蛋的效果
    public UISprite sprit_Egged;
    //鸡蛋cd时间
    public UILabel label_CoolDownTimes;

    //加关注
    public UIEventListener m_eventFollows;
    public GameObject m_spriteNoAttention;
    public GameObject m_spriteAttentioned;
    public UILabel m_labelAttention;

    //加钱
    public UILabel lblMoney;
    public UIEventListener eventListenerAddMoney;

    public UILabel lblDiamond;
    public UIEventListener eventListenerAddDiamond;

    public UILabel lable_Node;

    /// <summary>
    /// Fetches the AudioSource on this object on each access and adds one on first use, so both
    /// sound methods share a single source.
    /// </summary>
    private AudioSource audioSource{
        get{
            AudioSource source = GetComponent<AudioSource>();
            
            if (source == null){
                source = gameObject.AddComponent<AudioSource>();
            }
            
            return source;
        }
    }

    /// <summary>
    /// Loads the clip once and keeps it so OnDestroy can unload it; stopping first cuts off any
    /// sound already playing.
    /// </summary>
    public void PlayEggSound()
    {
        if (eggClip == null)
        {
            eggClip = Resources.Load("Audio/SongLike/egg") as AudioClip;
        }
          audioSource.Stop();
        audioSource.clip = eggClip;
        audioSource.Play();
    }

    AudioClip HappyClip;
    public void PlayHappySound()
    {
        if (HappyClip == null)
        {
            HappyClip = Resources.Load("Audio/SongLike/happynice") as AudioClip;
        }
        audioSource.Stop();
        audioSource.clip = HappyClip;
        audioSource.Play();
    }

    /// <summary>
    /// Releases only clips that the play methods actually loaded, then lets the base class finish
    /// teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        if (eggClip != null)
        {
            Resources.UnloadAsset(eggClip);
        }

        if (HappyClip != null)
        {
            Resources.UnloadAsset(HappyClip);
        }

        base.OnDestroy();
    }

	// Use this for initialization
	void Start ()
    {
        // Without a playback system no button handlers are attached, and the labels keep their
        // scene values.
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        if (sys == null)
        {
            return ;
        }

        m_EvtListenerLike.onClick = (go)=>
        {
         
            m_LikeContainer.SetActive(!m_LikeContainer.activeSelf);
        };

        m_evtListenerEgg.onClick = (go) =>
        {
            // The request is sent only when the player has at least 100 gold. On success the
            // cooldown is refreshed only if this control is not yet destroyed, since the callback
            // can arrive later.
            if (BuyTokenSys.CheckEnoughGold(100))
            {
                UInt64 GID = sys.SongGID;

                sys.NetRequest_DisLikeSong(GID, (success, evt) =>
                {
                    if (success)
                    {
                        if (!Destroyed)
                            UpdateCooldown();
                    }
                }
                );
            }
        };

        m_eventFollows.onClick = (go) =>
            {
                // The label text doubles as the follow state: it is compared with the exact string
                // UpdateFollow writes for an existing friend, so both must change together.
                if (m_labelAttention.text.CompareTo("已是好友") == 0)
                {
                    sys.NetRequest_UnFollowBtn();
                }
                else
                {
                    sys.NetRequest_Follow();
                }
            };

        // Both top-up buttons open the token purchase view and differ only in ETokenType.
        eventListenerAddMoney.onClick = (go) =>
            {
                var sys2 = CGameRoot.GetGameSystem<BuyTokenSys>();
                sys2.Show(ETokenType.BuyGold);
            };

        eventListenerAddDiamond.onClick = (go) =>
            {
                var sys2 = CGameRoot.GetGameSystem<BuyTokenSys>();
                sys2.Show(ETokenType.BuyDiamond);
            };

        UpdateCooldown();
        UpdateMoney();
        UpdateDiamond();
        UpdateFollow();
        UpdateSinger();
        UpdateSongName();
        // Keeps the marquee hidden until BuildString supplies text.
        lable_Node.parent.gameObject.SetActive(false);
	}

    public void UpdateFollow()
    {
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (playerSys != null && sys != null)
        {
            // The follow button is hidden when the song belongs to the local player.
            if (sys.OwnerId == playerSys.self.id)
            {
                m_eventFollows.gameObject.SetActive(false);
            }
            else
            {
                bool isFollow =false;
                // Looks up the owner's player record and tests whether the fans list contains it.
                if (playerSys.fans.Contains(playerSys.GetPlayer(sys.OwnerId)))
                {
                    isFollow = true;
                }
              

                //更改按钮样式和文字
                if (isFollow)
                {
                    m_labelAttention.text = "已是好友";
                    m_spriteAttentioned.SetActive(true);
                    m_spriteNoAttention.SetActive(false);
                }
                else
                {
                    m_labelAttention.text = "加好友";
                    m_spriteAttentioned.SetActive(false);
                    m_spriteNoAttention.SetActive(true);
                }
            }
        }
    }

    public void UpdateMoney()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        lblMoney.text = playerSys.self.gold.ToString();
    }

    public void UpdateDiamond()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        lblDiamond.text = playerSys.self.diamond.ToString();
    }
    //更新歌曲名称
    public void UpdateSongName()
    {
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        lblSongName.text = sys.SongName;
    }

	// Update is called once per frame
	void Update () 
    {
        // Runs the cooldown check every frame, so the minute label and mask track time without a
        // timer.
        UpdateCooldown();
        UpdateLabel();
        ProcessInput();
        UpdateEff();
	}

    void ProcessInput()
    {
        // Any touch that does not land on a UI widget closes an open like panel.
        if (Input.touchCount >= 1)
        {
            if (UICamera.IsClickUI())
            {
                return;
            }

            if (m_LikeContainer.activeSelf)
            {
                m_LikeContainer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides both rating buttons and the egged indicator when rating is not allowed.
    /// </summary>
    void HideLike()
    {
        m_EvtListenerLike.gameObject.SetActive(false);
        m_evtListenerEgg.gameObject.SetActive(false);
        sprit_Egged.gameObject.SetActive(false);
    }

    public void HideLikeContainer()
    {
        m_LikeContainer.SetActive(false);
    }

    //更新那个鸡蛋的东西
    void UpdateCooldown()
    {
        // Rating is hidden when there is no playback system, no song id (GID 0), or the song
        // belongs to the local player.
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        if (sys == null)
        {
            HideLike();

            return;
        }
        System.UInt64 GID = CGameRoot.GetGameSystem<CSoundPlayBack>().SongGID;
        if (GID == 0)
        {
            HideLike();
            return;
        }
      

        if (sys.OwnerId == CGameRoot.GetGameSystem<PlayerSys>().self.id)
        {
            HideLike();
            return;
        }

        System.Int64 lastEggTime = CSongLikeHelper.Instance.GetLastEggTime(GID);
        // A song counts as egged only when a positive last-egg timestamp is less than an hour old.
        bool isEgged = lastEggTime > 0 && System.DateTime.Now.Ticks - lastEggTime < s_CoolDownTime;

        m_evtListenerEgg.gameObject.SetActive(!isEgged);
        sprit_Egged.gameObject.SetActive(isEgged);

        {
            if (isEgged)
            {
                // Holds elapsed ticks, and dividing by 600,000,000 (one minute) gives whole
                // minutes passed. For example, 25.5 minutes elapsed gives 25, so the label reads
                // 35min and the mask fill is 35/60, about 0.58.
                long leftCoolDown = System.DateTime.Now.Ticks - lastEggTime;

                int min = (int)(60L - leftCoolDown / 600000000L);
                
                if (min == 0)
                {
                    min = 1;
                }

                label_CoolDownTimes.text = string.Format("{0}min", min);

                sprit_Egged_Mask.fillAmount = min/60.0f;

            }
        }

    }


    //更新演唱者Name
    public void UpdateSinger()
    {
        //取得演唱者Name
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        if (playerSys != null && sys != null)
        {
            lblSingerName.text = playerSys.GetPlayer(sys.OwnerId).name;
        }
    }

    //Label 跑马灯
    public void BuildString(List<String> build)
    {
        // Clears the left anchor target so anchoring no longer sets the label's position while the
        // marquee scrolls it.
        lable_Node.text = string.Empty;
        lable_Node.leftAnchor.target = null;

        // Entries are joined with a run of spaces between them, with none after the last.
        for (int loop = 0; loop < build.Count; ++loop)
        {
            lable_Node.text += build[loop];
            if (loop != build.Count - 1)
                lable_Node.text += "                              ";
        }

        // Starts at the label's right edge (local x plus width) and then serves as the distance
        // UpdateLabel counts down.
        mStartx = lable_Node.transform.localPosition.x;
        mStartx += lable_Node.width;
        lable_Node.parent.gameObject.SetActive(true);
    }

    //摇奖跑马灯
    float mStartx = 0;
    float mRunX = 0;
    void UpdateLabel()
    {
        if (lable_Node.parent == null || !lable_Node.parent.active)
        {
            return;
        }

        // The label moves left 80 units per second while mStartx drops 50 per second, and the
        // marquee hides once mStartx goes below zero. For example, x 0 and width 400 give 400, so
        // it hides after 8 seconds with the label moved 640 units left.
        float delta = UnityEngine.Time.deltaTime;
        if (lable_Node && lable_Node.text != string.Empty)
        {
            Vector3 pos = lable_Node.transform.localPosition;
            pos.x += -delta * 80;

            lable_Node.transform.localPosition = pos;

            mStartx -= delta * 50;
            if (mStartx < 0)
            {
                lable_Node.parent.gameObject.SetActive(false);
            }
        }
    }

    //爱心效果
    float mTime = 6;

    //点赞效果列表
    List<EffectInfo> mEffList = new List<EffectInfo>();
    /// <summary>
    /// A queued effect; an fTimeStart of 0 means it has not been shown yet.
    /// </summary>
    class EffectInfo
    {
        public GameObject goEff;
        public float fTimeStart;
    }

    public void ShowLikeEff(EResLikeSongType eType)
    {
        // Effect types start at 1, so value 1 picks m_LikeEffList[0]; values outside the array are
        // ignored.
        int n = (int)eType - 1;
        if (n >= 0 && n < m_LikeEffList.Length)
        {
            mEffList.Add(new EffectInfo() { goEff = m_LikeEffList[n]});
        }
    }

   

    /// <summary>
    /// Plays only the head of the queue. The first call shows it and stamps Time.time, a call at
    /// least 1.5 seconds later hides and removes it, and the next entry starts on the following
    /// frame.
    /// </summary>
    public void UpdateEff()
    {
        if (mEffList.Count > 0)
        {
            EffectInfo effInfo = mEffList[0];
            if (effInfo.fTimeStart == 0)
            {
                effInfo.goEff.SetActive(true);
                effInfo.fTimeStart = Time.time;
            }
            else if(Time.time - effInfo.fTimeStart >= 1.5f)
            {
                effInfo.goEff.SetActive(false);
                mEffList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// The egg effect joins the same queue, so it waits behind any pending like effects.
    /// </summary>
    public void ShowEggEff()
    {
        //鸡蛋效果
        mEffList.Add(new EffectInfo() { goEff = m_EggEff });
    }
}
