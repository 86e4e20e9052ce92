/*
 * Runs a paged beginner guide as a small state machine stored in m_state. Start picks the skip
 * page or the first page from GuiderSys.m_isShowSkip. TriggerNext shows the page that follows the
 * current one and then adds 1 to m_state, so the enum values must stay consecutive. The finish and
 * skip paths request the SING_CORE guide reward from GuiderSys, and ReturnToEntrance ends the
 * guide and returns to the recorded game state.
 */
using UnityEngine;

/// <summary>
/// 功能：唱歌乐园的新手引导
/// </summary>
// zGui用
public class SoundGamingGuiderUICtrl : CBaseUICtrl
{
    /// <summary>
    /// 当前状态
    /// </summary>
    public enum ESoundGamingGuiderState
    {
        /// <summary>
        /// Values 1 to 4 stay consecutive because TriggerNext advances with m_state + 1.
        /// </summary>
        Invalid = 0,
        // 跳过过场页
        SkipPage = 1,
        // 第一页
        FisrtPage = 2,
        // 完成页
        FinishPage = 3,
        // 领奖完成页[只点了跳过的情况下才进入到此状态]
        GetRewardPage = 4,
    }

    public GameObject m_panelSkipPage;
    public GameObject m_panelFirstPage;
    public GameObject m_panelFinishPage;
    /// <summary>
    /// Only the GetRewardPage case hides the NPC sprite and the mask, and nothing here shows them
    /// again.
    /// </summary>
    public GameObject m_spriteNPC;
    public GameObject m_mask;
    
    // 不序列化当前成员
    [System.NonSerializedAttribute]
    public SoundGamingGuiderUICtrl.ESoundGamingGuiderState m_state;

    /// <summary>
    /// 游戏对象第一次显示前的初始化工作
    /// </summary>
    void Start()
    {
        /// 首次进入，根据列表是否已显示，判断是否需要跳过过场页
        m_state = (CGameRoot.GetGameSystem<GuiderSys>().m_isShowSkip ?
            ESoundGamingGuiderState.SkipPage :
            ESoundGamingGuiderState.FisrtPage);

        // m_state is set before the page is shown, so OnClick and TriggerNext see the page that is
        // actually visible.
        ShowPage(m_state);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        Debug.Log("ReleaseTexture");
    }

    /// <summary>
    /// 点击"下一步"，切换当前页到下一个页面。
    /// </summary>
    public void TriggerNext()
    {
        // m_state is raised by 1 after the switch in every case. FinishPage (3) therefore becomes
        // 4 even when ReturnToEntrance ran, and GetRewardPage (4) becomes 5, which reaches default
        // on the next call.
        switch (m_state)
        {
            case ESoundGamingGuiderState.SkipPage:
                ShowPage(ESoundGamingGuiderState.FisrtPage);
                break;
            case ESoundGamingGuiderState.FisrtPage:
                // The whole object is hidden before the finish panel is activated, so that panel
                // appears only once the object is active again after the switch to
                // SoundGamingLearn.
                gameObject.SetActive(false);

                ShowPage(ESoundGamingGuiderState.FinishPage);
                CGameRoot.SwitchToState(EStateType.SoundGamingLearn);
                break;
            case ESoundGamingGuiderState.FinishPage:
                // 是否跳过 && 有领取奖励
                if (CGameRoot.GetGameSystem<GuiderSys>().m_isShowSkip &&
                    CGameRoot.GetGameSystem<GuiderSys>().m_bIsEnable[(int)ResTable.EResNewbieType.RES_NEWBIE_TYPE_SING_CORE]) // 此处可以上升需求改善，此处并未从阶段奖励领取，而是从一开始注册时开始领引导奖。不要看见枚举值是RES_NEWBIE_TYPE_SING_CORE就以为是从阶段奖励领取
                {
                    ShowPage(ESoundGamingGuiderState.GetRewardPage);
                    // Passes false as the second argument, while OnClickSkip passes true for the
                    // same reward type.
                    CGameRoot.GetGameSystem<GuiderSys>().NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_SING_CORE, false);
                }
                else
                {
                    ReturnToEntrance();
                }
                break;
            case ESoundGamingGuiderState.GetRewardPage:
                ReturnToEntrance();
                break;
            default:
                // Invalid or any value past GetRewardPage ends the guide and logs an error.
                ReturnToEntrance();
                Debug.LogError("SoundGamingGuiderUICtrl.TriggerNext() switch-default error");
                break;
        }
        m_state = m_state + 1;
    }

    public void ShowPage(ESoundGamingGuiderState state)
    {
        switch (state)
        {
            case ESoundGamingGuiderState.SkipPage:
                m_panelSkipPage.SetActive(true);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(false);
                break;
            case ESoundGamingGuiderState.FisrtPage:
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(true);
                m_panelFinishPage.SetActive(false);
                break;
            case ESoundGamingGuiderState.FinishPage:
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(true);
                break;
            case ESoundGamingGuiderState.GetRewardPage:
                // 领取完成奖励[截至目前只有跳过的情况下会出现此状态]
                m_panelSkipPage.SetActive(false);
                m_panelFirstPage.SetActive(false);
                m_panelFinishPage.SetActive(false);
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
        GuiderSys _guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        // The guide is ended before any state switch.
        _guiderSys.EndGuider();
        // None means no state was recorded, so the guide ends without leaving the current
        // state.
        if (_guiderSys.m_switchStateRecorder != EStateType.None)
        {
            CGameRoot.SwitchToState(_guiderSys.m_switchStateRecorder);
        }
    }

    /// <summary>
    /// 点击任意区域触发下一步，只有第一页可以
    /// </summary>
    public void OnClick()
    {
        // 只有第一页才相应
        if (m_state != ESoundGamingGuiderState.FisrtPage)
        {
            return;
        }
        TriggerNext();
    }

    public void OnClickBegin()
    {
        // Unlike OnClick, this advances from every state.
        TriggerNext();
    }

    /// <summary>
    /// 点击"重新学习教程"，回到教程第一页。
    /// </summary>
    public void OnClickRestart()
    {
        // Sets the state directly and leaves the NPC sprite and mask as they are, so after
        // GetRewardPage they stay hidden.
        m_state = ESoundGamingGuiderState.FisrtPage;
        ShowPage(m_state);
    }

    public void OnClickSkip()
    {
        // m_state is left unchanged here, so a later TriggerNext acts on the state held before the
        // skip.
        ShowPage(ESoundGamingGuiderState.GetRewardPage);
        CGameRoot.GetGameSystem<GuiderSys>().NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_SING_CORE, true);
    }
}
