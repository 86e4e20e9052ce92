/*
 * Queues activity-reward notifications from the network and shows them one at a time in a
 * prefab-based UI that moves forward on mouse clicks. OnNetResponse_Reward enqueues each reward
 * and shows it at once only when login has finished, it is the sole queued reward and nothing is
 * on screen. Update drives a stage machine: a click on the waiting box plays the bomb effect, a
 * coroutine fills the reward list, and a click on the shown rewards closes the UI. Closing shows
 * the next queued reward, or raises the lobby state change when none remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameAwardSys : CGameSystem
{
    private const int m_mouseKey = 0;
    /// <summary>
    /// Update reacts to clicks only in GAS_PLAY_BOX_STAY and GAS_SHOW_AWARD, so clicks during
    /// GAS_NONE and GAS_PLAY_BOX_BOMB are ignored.
    /// </summary>
    public enum GAME_AWARD_STAGE
    {
        GAS_NONE = 0,
        GAS_PLAY_BOX_STAY = 1,
        GAS_PLAY_BOX_BOMB = 2,
        GAS_SHOW_AWARD = 3
    };
    private struct AwardInfo
    {
        public csproto.CSNotifyActivityRewards award;
        public string title;
    };

    private GameObject m_prefabIntance = null;
    private string m_gameAwardPrefabPath = "UI/MusicBox/GameAwardUIPrefab";
    private GameAwardCtrl m_gameAwardCtrl = null;
    private Queue<AwardInfo> m_awardQueue = new Queue<AwardInfo>();
    private bool m_loginFinish = false;
    private string m_uiTitle = String.Empty;
    /// <summary>
    /// True when a network reward opened the UI directly; closeAwardUI then skips the lobby change
    /// even with an empty queue.
    /// </summary>
    private bool m_selfTrigger = false;
    private AwardInfo m_currentAwardInfo;
    public GAME_AWARD_STAGE m_gameAwardStage = GAME_AWARD_STAGE.GAS_NONE;

    public GameAwardSys()
    { }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
            {
                new SEventData(csproto.csprotoMacros.CS_NOTIFY_ACTIVITY_REWARDS, OnNetResponse_Reward),
                new SEventData(csproto.csprotoMacros.CS_NOTIFY_LOGIN_FINISH, OnNetResponse_LoginFinish),
                new SEventData((int)ESysEvent.LoginOut, OnLogOut)
            };
    }

    bool OnLogOut(IEvent evt)
    {
        m_loginFinish = false;
        return false;
    }

    bool OnNetResponse_LoginFinish(IEvent evt)
    {
        m_loginFinish = true;
        return false;
    }

    bool OnNetResponse_Reward(IEvent evt)
    {
        if (evt == null)
            return false;

        CNetSysEvent revent = ((CNetSysEvent)evt);
        if (revent.mMsg.stBody.stActivityRewards == null)
            return false;
                
        m_uiTitle = CUtility.TdrBytesToString(revent.mMsg.stBody.stActivityRewards.szActName);

        if (revent.mMsg.stBody.stActivityRewards.wActType == csproto.csprotoMacros.CS_ACT_DAILY_LOGIN_GIFT)
        {
            Debug.Log("[OnNetResponse_Reward] type == CS_ACT_DAILY_LOGIN_GIFT");
        }
        else if (revent.mMsg.stBody.stActivityRewards.wActType == csproto.csprotoMacros.CS_ACT_GAME_EXTRA_BONUS)
        {
            Debug.Log("[OnNetResponse_Reward] type == CS_ACT_GAME_EXTRA_BONUS");
        }

        AwardInfo info;
        info.title = m_uiTitle;
        info.award = revent.mMsg.stBody.stActivityRewards;
        m_awardQueue.Enqueue(info);

        // Reset only while nothing is showing, so whether closing returns to the lobby depends on
        // how the display in progress was started, not on a reward arriving during it.
        if (m_gameAwardStage == GAME_AWARD_STAGE.GAS_NONE)
            m_selfTrigger = false;
        // Count == 1 means no earlier reward is waiting; if two arrive before login finishes, the
        // count reaches 2 and neither is shown here, so showing them depends on a caller of the
        // public showAwardUI.
        if (m_loginFinish && m_awardQueue.Count == 1 && m_gameAwardStage == GAME_AWARD_STAGE.GAS_NONE)
        {
            m_selfTrigger = true;
            showAwardUI();
        }

        return false;
    }

    /// <summary>
    /// Requires a non-empty queue, since Peek throws InvalidOperationException on an empty Queue.
    /// </summary>
    public void showAwardUI()
    {
        m_currentAwardInfo = m_awardQueue.Peek();
        m_uiTitle = m_currentAwardInfo.title;
        m_awardQueue.Dequeue();
        m_gameAwardStage = GAME_AWARD_STAGE.GAS_PLAY_BOX_STAY;
        GameObject res = Resources.Load(m_gameAwardPrefabPath) as GameObject;
        if (res != null)
        {
            // Destroys any earlier instance first, so at most one award UI exists at a time.
            releaseprefabIntance();
            m_prefabIntance = (GameObject)GameObject.Instantiate(res);
            m_gameAwardCtrl = m_prefabIntance.GetComponent<GameAwardCtrl>();
            m_gameAwardCtrl.setUITitle(m_uiTitle);
        }
    }

    public bool haveAward()
    {
        return m_awardQueue.Count > 0;
    }

    /// <summary>
    /// Clears the view before the checks, so a null or zero-count reward leaves it empty rather
    /// than showing the previous reward's entries; otherwise it inserts the first bCount entries of
    /// astReward.
    /// </summary>
    private void initAwardScrollView()
    {
        if (m_gameAwardCtrl == null)
            return;
        m_gameAwardCtrl.clearScrollView();
        csproto.CSNotifyActivityRewards award = m_currentAwardInfo.award;
        if (award == null)
            return;
        if (award.bCount == 0)
            return;

        m_gameAwardCtrl.m_scrollView.active = true;

        for (int i = 0; i < award.bCount; i++)
        {
            csproto.CSActivityReward activityAward = award.astReward[i];
            m_gameAwardCtrl.insertAward(activityAward);
        }
    }

    private void releaseprefabIntance()
    {
        if (m_prefabIntance != null)
        {
            GameObject.Destroy(m_prefabIntance);
        }
        m_prefabIntance = null;
    }

    private void closeAwardUI()
    {
        releaseprefabIntance();
        m_gameAwardStage = GAME_AWARD_STAGE.GAS_NONE;

        // With an empty queue, only a display not opened directly by a reward arrival leads to the
        // lobby; a non-empty queue always shows the next reward.
        if (haveAward() == false && m_selfTrigger == false)
        {
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.GameStateChangeLobby));
        }
        else
        {
            if (haveAward())
                showAwardUI();
        }
    }

    private void playBoxBombEffect()
    {
        if (m_gameAwardCtrl == null)
            return;
        m_gameAwardCtrl.playBoxBombEffect();
        m_gameAwardStage = GAME_AWARD_STAGE.GAS_PLAY_BOX_BOMB;
        StartCoroutine(showAward());
    }

    private IEnumerator showAward()
    {
        if (m_gameAwardCtrl == null)
            yield break;
        // The 1.5 second wait lets the bomb effect play, and the stage stays GAS_PLAY_BOX_BOMB
        // meanwhile, so clicks cannot close the UI before rewards appear.
        yield return new WaitForSeconds(1.5f);
        initAwardScrollView();
        m_gameAwardCtrl.showAward();
        m_gameAwardStage = GAME_AWARD_STAGE.GAS_SHOW_AWARD;
    }

    private void Update()
    {
        // Button index 0 is the primary mouse button in Unity's Input API.
        if (Input.GetMouseButtonDown(m_mouseKey))
        {
            if (m_gameAwardStage == GAME_AWARD_STAGE.GAS_PLAY_BOX_STAY)
            {
                playBoxBombEffect();
            }
            else if (m_gameAwardStage == GAME_AWARD_STAGE.GAS_SHOW_AWARD)
            {
                closeAwardUI();
            }
        }
    }
}
