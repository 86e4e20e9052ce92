/*
 * Runs the rhythm-hitting guide as a page state machine: an optional skip page, the teaching page,
 * the finish page and a reward page, each shown by ShowPage. Start opens on the skip page when
 * GuiderSys.m_isShowSkip is set, otherwise on the teaching page. TriggerNext acts on the current
 * state and then advances m_state by one. Leaving the teaching page hides this object and switches
 * the game to the RhythmLearn state; the end of the flow goes back to the guide entrance through
 * ReturnToEntrance.
 */
using UnityEngine;

/// <summary>
/// 打击节奏引导的UI脚本
/// </summary>
public class RythmGuiderUICtrl : CBaseUICtrl
{
    public enum ERythmGuiderState
    {
        Invalid = 0,
        SkipPage,       // 是否跳过教学界面(只在老新手身上出现)
        FisrtPage,      // 教学界面
        FinishPage,     // 教学结束界面
        GetRewardPage   // 是否出现领取奖励界面
    }

    public GameObject m_panelSkipPage;
    public GameObject m_panelFirstPage;
    public GameObject m_panelFinishPage;
    public GameObject m_spriteNPC;
    public GameObject m_mask;

    [System.NonSerialized]
    public ERythmGuiderState m_state;

	void Start()
    {
        m_state = (CGameRoot.GetGameSystem<GuiderSys>().m_isShowSkip ? 
                   ERythmGuiderState.SkipPage : ERythmGuiderState.FisrtPage);
        ShowPage(m_state);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
        ReleaseTexture();
		UnityEngine.Debug.Log("ReleaseTexture");
	}

    // 点击事件的响应函数（"下一步"）
    public void TriggerNext()
    {
        switch (m_state)
        {
            case ERythmGuiderState.SkipPage:
                ShowPage(ERythmGuiderState.FisrtPage);
                break;
            case ERythmGuiderState.FisrtPage:
                {
                    // The object is hidden before the state switch. The finish page is selected
                    // now, so it is the visible panel whenever this object becomes active again.
                    gameObject.SetActive(false);
                    ShowPage(ERythmGuiderState.FinishPage);
                    CGameRoot.SwitchToState(EStateType.RhythmLearn);
                }
                break;
            case ERythmGuiderState.FinishPage:
                {
                    // The reward is requested only when the skip page was offered and the rhythm
                    // guide is still enabled in GuiderSys; otherwise the flow ends by going back
                    // to the entrance.
                    if(CGameRoot.GetGameSystem<GuiderSys>().m_isShowSkip &&
                       CGameRoot.GetGameSystem<GuiderSys>().m_bIsEnable[(int)EGuiderType.ERhythmGuider] )
                    {
                        ShowPage(ERythmGuiderState.GetRewardPage);
                        CGameRoot.GetGameSystem<GuiderSys>().NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_DANCE_CORE, false);
                    }
                    else
                    {
                        ReturnToEntrance();
                    }
                }
                break;
            case ERythmGuiderState.GetRewardPage:
                ReturnToEntrance();
                break;
            default:
                ReturnToEntrance();
                Debug.LogError("RythmGuiderUICtrl.TriggerNext() switch-default error");
                break;
        }
        // Runs after every case, so leaving FinishPage makes the state GetRewardPage.
        ++m_state;
    }

    void ShowPage(ERythmGuiderState state)
    {
        switch (state)
        {
            case ERythmGuiderState.SkipPage:
                m_panelSkipPage.SetActive(true);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(false);
                break;
            case ERythmGuiderState.FisrtPage:
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(true);
                m_panelFinishPage.SetActive(false);
                break;
            case ERythmGuiderState.FinishPage:
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(true);
                break;
            case ERythmGuiderState.GetRewardPage:
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(false);
                // Unlike the other pages, the reward page also hides the NPC sprite and the mask.
                m_spriteNPC.SetActive(false);
                m_mask.SetActive(false);
                break;
            default:
                Debug.LogError("RythmGuiderUICtrl.ShowPage() switch-default error");
                break;
        }
    }

    public void ReturnToEntrance()
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (null != guiderSys)
        {
            // 回到入口
            guiderSys.BackToEntrance((int)EGuiderType.ERhythmGuider);
        }
        // Switches back to the recorded state unless it is None.
        if (guiderSys.m_switchStateRecorder != EStateType.None)
        {
            CGameRoot.SwitchToState(guiderSys.m_switchStateRecorder);
        }
    }

    public void OnClick()
    {
        // General clicks advance only from the teaching page; clicks on any other page are ignored
        // here.
        if (m_state != ERythmGuiderState.FisrtPage)
        {
            return;
        }
        TriggerNext();
    }

    public void OnClickBegin()
    {
        TriggerNext();
    }

    public void OnClickRestart()
    {
        // Restart sets m_state directly and does not go through TriggerNext.
        m_state = ERythmGuiderState.FisrtPage;
        ShowPage(m_state);
    }

    public void OnClickSkip()
    {
        // Skipping requests the dance-core reward with a second argument of true, unlike the false
        // passed from TriggerNext, and leaves m_state unchanged.
        ShowPage(ERythmGuiderState.GetRewardPage);

        CGameRoot.GetGameSystem<GuiderSys>().NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_DANCE_CORE, true);
    }
}
