/*
 * Toolbar for an in-progress singing session. It toggles between guide audio and beat and between
 * two lyric modes, and forwards each new value to CSoundGamingCore and, when CSoundGamingLearnSys
 * is enabled, to its guide dialog. It also handles completion, a restart confirmation, pause, and
 * the pair of up/down menu arrows, only one of which is shown at a time. The two toggle flags live
 * here and are flipped before being sent, so the core only ever receives the value this control
 * holds.
 */
using UnityEngine;

public class SoundEventUICtrl : MonoBehaviour
{
	public UISprite Sprite_End;
	public UISprite Sprite_Change;
	public UIButton Button_Change;
	public UISprite Sprite_Lyric;
	public UISprite ButtonUp;
	public UISprite ButtonDown;
    public UISprite Sprite_Pause;
	
	public TweenPosition Tween_Position;

	/// <summary>
	/// Lyric mode flag, false at start; ChangeLyricPlay flips it before forwarding.
	/// </summary>
	bool m_bKaraoke = false;

	public UIEventListener m_CloseSceneBtn;
	/// <summary>
	/// Guide audio flag, true at start; ChangeStatus flips it and OnChangeSound sends the new
	/// value.
	/// </summary>
	bool m_ToAudio = true;


    public GameObject m_PerformanceSoundObj;
    public UIEventListener eventListener_Button_ChangeSound;
	// Use this for initialization
	void Awake () 
    {
	}

    //关闭界面
    void CloseScene(GameObject go)
    {
      

    }

	/// <summary>
	/// Sets the tween delay to zero so later plays of it start at once, then swaps the arrows.
	/// </summary>
	public void TweenFinish()
	{
		if (null != Tween_Position)
		{
			Tween_Position.delay = 0;
		}
		MenuToggleFinish();
	}

	/// <summary>
	/// Shows whichever of ButtonUp and ButtonDown is hidden and hides the other; does nothing if
	/// either is unassigned.
	/// </summary>
	public void MenuToggleFinish()
	{
		if (null == ButtonUp || null == ButtonDown)
		{
			return;
		}

		if (NGUITools.GetActive(ButtonUp.gameObject))
		{
			NGUITools.SetActive(ButtonUp.gameObject, false);
			NGUITools.SetActive(ButtonDown.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(ButtonUp.gameObject, true);
			NGUITools.SetActive(ButtonDown.gameObject, false);
		}
	}

	public void ChangeStatus()
	{
		m_ToAudio = !m_ToAudio;
		if (null != Sprite_Change)
		{
			if (m_ToAudio)
			{
                Sprite_Change.spriteName = "Voice_Guider";
			}
			else
			{
                Sprite_Change.spriteName = "Voice_Beat";
			}
		}
	}

    public void OnChangeSound()
    {
        // Ignored while Button_Change is disabled, so the flag and sprite change only when the
        // switch is actually sent.
        if (!Button_Change.enabled)
        {
            return;
        }
        ChangeStatus();
        CSoundGamingCore SysGameCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (null != SysGameCore)
        {
            SysGameCore.ChangeAudio(m_ToAudio);
        }
        // In learning mode the guide dialog also receives the new audio value.
        if (CGameRoot.GetGameSystem<CSoundGamingLearnSys>().SysEnabled)
        {
            CSoundGamingLearnSys sys = CGameRoot.GetGameSystem<CSoundGamingLearnSys>();
            if (sys != null && sys.m_dialogObj != null)
            {
                sys.m_dialogObj.GetComponent<SoundGamingDialog1_GuiderUICtrl>().OnChangeSound(m_ToAudio);
            }
        }
    }

	public void OnComplete()
	{
		// In learning mode only a SoundGamingEnd event is raised, and the normal completion path
		// is skipped.
		if (CGameRoot.GetGameSystem<CSoundGamingLearnSys>().SysEnabled)
		{
			CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CSystemEvent(ESysEvent.SoundGamingEnd,0,0));
			return;
		}
		CSoundGaming SysGame = CGameRoot.GetGameSystem<CSoundGaming>();
		if (null != SysGame)
		{
			SysGame.Completed = false;
			SysGame.Complete();
		}
	}

	public void ChangeLyricPlay()
	{
		m_bKaraoke = !m_bKaraoke;

		if (null != Sprite_Lyric)
		{
			if (m_bKaraoke)
			{
				Sprite_Lyric.spriteName = "Voice_LyricGame";
			}
			else
			{
				Sprite_Lyric.spriteName = "Voice_LyricKTV";
			}
		}

		CSoundGamingCore SysGameCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
		if (null != SysGameCore)
		{
			SysGameCore.ChangeLyricPlay(m_bKaraoke);
		}

        if (CGameRoot.GetGameSystem<CSoundGamingLearnSys>().SysEnabled)
        {
            CSoundGamingLearnSys sys = CGameRoot.GetGameSystem<CSoundGamingLearnSys>();
            if (sys != null && sys.m_dialogObj != null)
            {
                sys.m_dialogObj.GetComponent<SoundGamingDialog1_GuiderUICtrl>().OnChangeLyricChange(m_bKaraoke);
            }
        }
	}

	public void ReStart()
	{
        Debug.Log("ReStart");
        string strTitle = "演唱提示";
        string strYesMsg = "是";
        string strNoMsg = "否";
        string strContent = "您是否要重唱此歌曲?";
        CSoundGaming SysGame = CGameRoot.GetGameSystem<CSoundGaming>();
        // Show returns a sequence number that is stored in SysGame while the box is open. The
        // callback resets it to -1 on any close, including one made by code, and retries only on
        // Yes.
        int seq = CGameRoot.GetGameSystem<MessageBoxSys>().Show(EMsgBoxType.OKCancel, strTitle, strContent, strYesMsg, strNoMsg,
            (btnType, hideByCode) =>
            {
                if (null != SysGame)
                {
                    SysGame.SetRestartMsgboxSeq(-1);
                }

                if (btnType == EMsgBoxBtnType.Yes)
                {
                    CSoundGamingCore SysGameCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
                    if (null != SysGameCore)
                    {
                        SysGameCore.Retry();
                    }
                }
            }
            );

        if (null != SysGame)
        {
            SysGame.SetRestartMsgboxSeq(seq);
        }
	}

	public void PlayMenu()
	{
		if (null == ButtonUp || null == ButtonDown)
		{
			return;
		}

		// Plays the UIPlayTween on the first child of whichever arrow is shown, so each arrow
		// needs that child.
		if (NGUITools.GetActive(ButtonUp.gameObject))
		{
			UIPlayTween eventTween = ButtonUp.transform.GetChild(0).GetComponent<UIPlayTween>();
			eventTween.Play(true);
		}
		else
		{
			UIPlayTween eventTween = ButtonDown.transform.GetChild(0).GetComponent<UIPlayTween>();
			eventTween.Play(true);
		}
	}

    public void Pause()
    {
        CSoundGamingCore SysGameCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        // Skipped when already paused, so Pause and MessagePause run once per pause.
        if (null != SysGameCore && !SysGameCore.IsPause())
        {
            SysGameCore.Pause();
            SysGameCore.MessagePause();
        }

    }

    
}
