/*
 * Manages the characters in a room game. Each PlayerInfo pairs a character with a scene slot,
 * keeps its synced scores, and eases toward a new slot over fMoveTime. One player holds the leader
 * slot, tracked by mCurFirstPlayerId. SetFirst swaps that slot and the positions with another
 * player. Score updates resort the list by descending score and make the top player leader, except
 * during show time. Quit notifications move players to the offline list. Section begin and end
 * events hide or show the all-combo effect for players with no new misses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using csproto;
using System.Linq;
using System.Xml.Serialization;
using ResTable;
using UnityEngine;

public class CRoomGamingActorMgr : CGameSystem
{
    /// <summary>
    /// Per-player state. mPlayerInfo is the scene slot the player stands in, and SetFirst swaps it
    /// between players, so it need not match the slot the player started in.
    /// </summary>
    public class PlayerInfo
    {
        public PlayerInfo(CCharacter character, SceneCfg.IActorInfo actInfo, ulong uPlayerId)
        {
            mCharacter = character;
            mPlayerInfo = actInfo;
            mPlayerId = uPlayerId;
            Transform trans = actInfo.GetActorPosObj().transform;
        }

        private ulong mPlayerId;
        /// <summary>
        /// Local copy of the player's synced counters. NotifyRoomGameSyncInfo updates it field by
        /// field, and the sort and combo checks read it.
        /// </summary>
        public CSRoomSyncInfo RoomGameSyncInfo = new CSRoomSyncInfo();
        public ulong PlayerId { get { return mPlayerId; } }

        public CCharacter mCharacter;

        public SceneCfg.IActorInfo mPlayerInfo;

        Vector3 mDestPos, mSrcPos;
        float mStartTime;
        bool mIsMoving;
        /// <summary>
        /// Move duration in seconds, shared by every player because it is static.
        /// </summary>
        static public float fMoveTime = 0.3f;
        bool mDelayChangeCameraTarget = false;


        /// <summary>
        /// nMiss as of the last section end; OnPaPaSectionEnd compares against it to decide whether
        /// to show the all-combo effect.
        /// </summary>
        public int mPaPaCurSectionMiss = 0;

        public bool mGamePaused = false;

        /// <summary>
        /// Detaches the camera target from this model and attaches it again using the current slot,
        /// so it belongs after a slot change.
        /// </summary>
        public void UpdateCameraTarget(){
            ActorManagerSysX.ClearPlayerCameraTarget(this.mCharacter.mAvatar.mAvatarModel);
            ActorManagerSysX.AttachPlayerCameraTarget(this.mCharacter.mAvatar.mAvatarModel,mPlayerInfo);
        }
        /// <summary>
        /// Starts a move from the current local position. The camera target is refreshed halfway
        /// through by Update rather than at once.
        /// </summary>
        public void MoveTo(Vector3 destPos)
        {
            mDestPos = destPos;
            mSrcPos = mCharacter.RootObj.transform.localPosition;
            mStartTime = Time.time;
            mIsMoving = true;
            mDelayChangeCameraTarget = true;
        }

        public void Update()
        {
            if (mIsMoving)
            {
                // Example: with fMoveTime 0.3, at 0.15 s progress is 0.5 and the model is midway.
                // At 0.31 s progress is about 1.03, which ends the move, and Mathf.Lerp clamps it
                // so the model lands exactly on the target.
                float progress = (Time.time - mStartTime) / fMoveTime;

                mIsMoving = progress <= 1.0f;

                Vector3 curPos = new Vector3(
                    Mathf.Lerp(mSrcPos.x, mDestPos.x, progress),
                    Mathf.Lerp(mSrcPos.y, mDestPos.y, progress),
                    Mathf.Lerp(mSrcPos.z, mDestPos.z, progress));

                mCharacter.RootObj.transform.localPosition = curPos;

                // Fires once, on the first update at or past half the move time.
                if (mDelayChangeCameraTarget
                    && Time.time - mStartTime >= fMoveTime / 2)
                {
                    UpdateCameraTarget();
                    mDelayChangeCameraTarget = false;
                }
            }
        }

        public void ShowMiss()
        {
            // Plays nothing when the model has no CAnimation component.
            CAnimation pAnim = mCharacter.AvatarModel.GetComponent<CAnimation>();
			
			if(pAnim != null)
			{
				pAnim.PlayMissAnimation();
			}
        }

        public void NotifyScoreChange()
        {
            CAnimation pAnim = mCharacter.AvatarModel.GetComponent<CAnimation>();
            if (pAnim != null)
            {
                pAnim.PlayNextAnimationFlag();
            }
        }

        public void ShowAllCombo()
        {
			
            // Uses the static prefab loaded in Init and points its HeadSceneCtrl at the skeleton's
            // mTitleBase transform.
            mAllComboObj = (GameObject.Instantiate(mAllComboPrefab) as GameObject);
			
			HeadSceneCtrl ctrl = mAllComboObj.GetComponent<HeadSceneCtrl>();
			
			ctrl.mAvatarHeadTrans = mCharacter.GetSkeletonCtrl().mTitleBase;
        }

        public void HideAllCombo()
        {
            GameObject.Destroy(mAllComboObj);
            mAllComboObj = null;
        }

        GameObject mAllComboObj;

        /// <summary>
        /// ClearData calls this to remove any all-combo effect still shown.
        /// </summary>
        public void Clear()
        {
            HideAllCombo();
        }
    }

    private CRoomData mRoomData;

    /// <summary>
    /// Orders by descending score. For example, comparing a player with 50 against one with 80
    /// returns 80.CompareTo(50) = 1, so the 80 player sorts first.
    /// </summary>
    public class SortCompare : IComparer<PlayerInfo> 
   {
	   	public int Compare(PlayerInfo PlayerInfo1, PlayerInfo PlayerInfo2) 
        {
            return PlayerInfo2.RoomGameSyncInfo.iGameScore.CompareTo(PlayerInfo1.RoomGameSyncInfo.iGameScore);
	   	}
    }

    /// <summary>
    /// Active players; after RefreshPlayerPosition, index 0 is the top scorer. Quitting players
    /// move to mOfflinePlayerList.
    /// </summary>
    private List<PlayerInfo> mPlayerList = new List<PlayerInfo>();
    private List<PlayerInfo> mOfflinePlayerList = new List<PlayerInfo>();

    /// <summary>
    /// Id of the player in the leader slot; SetFirst compares against it and updates it.
    /// </summary>
    public ulong mCurFirstPlayerId = 0;

    /// <summary>
    /// Set between the events handled by StartShowTime and EndShowTime; while it is true, score
    /// changes do not reorder players.
    /// </summary>
    bool m_bInShowTime = false;
    public static GameObject mAllComboPrefab;
    public CRoomGamingActorMgr()
    {
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] {
            new SEventData(csprotoMacros.CS_RES_NEW_NOTIFY_PLAYER_CHG, new DGameEventHandle(NetResponse_NotifyPlayerChg)),
			new SEventData((int)ESysEvent.PaPaSectionEnd, new DGameEventHandle(OnPaPaSectionEnd)),
			new SEventData((int)ESysEvent.PaPaSectionBegin, new DGameEventHandle(OnPaPaSectionBegin)),
			new SEventData(40012, new DGameEventHandle(StartShowTime)),
			new SEventData(40013, new DGameEventHandle(EndShowTime))
		};
    }
    /// <summary>
    /// Handles a player leaving the room (type 2). If the leaver held the leader spot, the first
    /// other player in the list takes over before the leaver is moved to the offline list.
    /// </summary>
    bool NetResponse_NotifyPlayerChg(IEvent evt)
    {
        if (mSysEnabled)
        {
            CNetSysEvent netEvt = evt as CNetSysEvent;
            if (netEvt != null)
            {
                csproto.CSNotifyPlayerChg NotifyPlayerChg = netEvt.mMsg.stBody.stNotifyPlayerChg;

                if (NotifyPlayerChg.bChgType == 2)//quit room
                {
                    Debug.Log(NotifyPlayerChg.ullAccountGid);
                    // This ulong overload looks up by account id; the int literals below pick the
                    // index overload instead.
                    PlayerInfo pInfo = GetPlayerInfo(NotifyPlayerChg.ullAccountGid);

                    if (NotifyPlayerChg.ullAccountGid == this.mCurFirstPlayerId)
                    {
                        // The list is sorted by score, so the first entry other than the leaver
                        // is the next player.
                        PlayerInfo pFirstInfo = GetPlayerInfo(GetPlayerInfo(0) == pInfo ? 1 : 0);
                        if (pFirstInfo != null)
                        {
                            // Runs while the leaver is still in mPlayerList, because SetFirst
                            // looks up the current leader, the leaver, to swap slots with it.
                            SetFirst(pFirstInfo.PlayerId);
                            // Cameras are reattached now as well as halfway through the move that
                            // SetFirst started.
                            pInfo.UpdateCameraTarget();
                            pFirstInfo.UpdateCameraTarget();
                        }
                    }
                    this.mOfflinePlayerList.Add(pInfo);
                    this.mPlayerList.Remove(pInfo);
                    // The leaver's model and head info are hidden, not destroyed.
                    pInfo.mCharacter.AvatarModel.SetActive(false);
                    pInfo.mCharacter.HideHeadInfo();
                }
            }
        }
        return false;
    }

    private PlayerInfo GetPlayerInfo(ulong uPlayerId)
    {
        return mPlayerList.Find(info => info.PlayerId == uPlayerId);
    }

    public override bool SysEnter()
    {
        m_bInShowTime = false;
        Init();

        return false;
    }

    public override void SysLeave()
    {
        ClearData();

        m_bInShowTime = false;
    }

    /// <summary>
    /// Advances every active player's move by one step per call.
    /// </summary>
    void LateUpdate()
    {
        if (mPlayerList != null)
        {
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                mPlayerList[i].Update();
            }
        }
    }

    //OnPaPaSectionBegin
    bool OnPaPaSectionBegin(IEvent evt)
    {
        for (int i = 0; i < mPlayerList.Count; i++ )
        {
            PlayerInfo info = mPlayerList[i];
            if (info == null) continue;
            info.HideAllCombo();
        }
        return false;
    }

    /// <summary>
    /// Example: a player with nMiss 3 at the previous section end and still 3 now gets the effect;
    /// one now at 5 does not, and 5 becomes the new baseline.
    /// </summary>
    bool OnPaPaSectionEnd(IEvent evt)
    {
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            PlayerInfo info = mPlayerList[i];
            if (info == null) continue;

            if (info.RoomGameSyncInfo.nMiss == info.mPaPaCurSectionMiss)
            {
                info.ShowAllCombo();
            }
            
            info.mPaPaCurSectionMiss = info.RoomGameSyncInfo.nMiss;
        }
        
        return false;
    }

    bool StartShowTime(IEvent evt)
    {
        m_bInShowTime = true;
        return true;
    }

    bool EndShowTime(IEvent evt)
    {
        m_bInShowTime = false;
        return true;
    }

    /// <summary>
    /// Copies the synced counters into the matching player and picks one animation. Players not in
    /// the active list are ignored and yield false.
    /// </summary>
    public bool NotifyRoomGameSyncInfo(ulong uPlayerId, CSRoomSyncInfo RoomGameSyncInfo)
    {
        PlayerInfo pPlayerInfo = GetPlayerInfo(uPlayerId);
        if (pPlayerInfo != null)
        {
            bool ScoreChanged = (pPlayerInfo.RoomGameSyncInfo.iGameScore != RoomGameSyncInfo.iGameScore);
            pPlayerInfo.RoomGameSyncInfo.iGameScore = RoomGameSyncInfo.iGameScore;
            pPlayerInfo.RoomGameSyncInfo.nGood = RoomGameSyncInfo.nGood;
            pPlayerInfo.RoomGameSyncInfo.nGreat = RoomGameSyncInfo.nGreat;

            // Compared before nMiss is overwritten below. A new miss wins, so a call that raises
            // both misses and score plays only the miss animation.
            if (RoomGameSyncInfo.nMiss > pPlayerInfo.RoomGameSyncInfo.nMiss)
            {
                pPlayerInfo.ShowMiss();
            }
            else if (ScoreChanged)
            {
                pPlayerInfo.NotifyScoreChange();
            }

            pPlayerInfo.RoomGameSyncInfo.nMiss = RoomGameSyncInfo.nMiss;
            pPlayerInfo.RoomGameSyncInfo.nPerfect = RoomGameSyncInfo.nPerfect;

            // Returns true only when the players were resorted.
            if (ScoreChanged && !m_bInShowTime)
            {
                RefreshPlayerPosition();

                return true;
            }
        }

        return false;
    }

    public void RefreshPlayerPosition()
    {
        // After the sort, index 0 has the highest score. List.Sort is not stable, so players with
        // equal scores may swap order.
        mPlayerList.Sort(new SortCompare());

        if (mPlayerList.Count > 0)
        {
            ulong PlayerId = mPlayerList[0].PlayerId;

            // An id of 0 is never made leader.
            if (PlayerId != 0)
            {
                SetFirst(PlayerId);
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from the actor system: self first, then the others in index order, each
    /// paired with its scene slot. Returns early, leaving the list as it was, when there is no
    /// scene config.
    /// </summary>
    public void Init()
    {
        SceneCfg scene = SceneCfg.GetCurSceneCfg();
        if (scene == null)
        {
            return;
        }

        CRoomWaitingSys pRoomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();
        mRoomData = pRoomWaitingSys.RoomData;

        mPlayerList.Clear();
        
        CActorSys pActorSys = CGameRoot.GetGameSystem<CActorSys>();

        CActorSys.CActor pSelfActor = pActorSys.GetSelfActor();
        if (pSelfActor != null)
        {
            mCurFirstPlayerId = pSelfActor.mData.id;
            // Self's id becomes the leader directly, without SetFirst, so no swap happens for it.
            mPlayerList.Add(new PlayerInfo(pActorSys.GetSelfChar(), scene.GetMainPlayer(), mCurFirstPlayerId));
            mPlayerList[0].UpdateCameraTarget();
        }

        for (int i = 0; i < pActorSys.GetOtherActorCnt(); i++)
        {
            CActorSys.CActor pOtherActor = pActorSys.GetOtherActor(i);
            if (pOtherActor != null)
            {
                mPlayerList.Add(new PlayerInfo(pActorSys.GetOtherChar(i), scene.GetOtherPlayerInfo(i), pOtherActor.mData.id));
            }
        }
        
        // Swaps the room owner into the leader slot; this does nothing when the owner is self or
        // not in the list.
        SetFirst(mRoomData.GetRoomOwner());

        mAllComboPrefab = (GameObject)Resources.Load("MainGame/PaPaMode/Effect/Allcombo");
    }

    protected void CleanPlayerList()
    {
        if (mPlayerList != null)
        {
            mPlayerList.Clear();
        }
    }

    /// <summary>
    /// Swaps the given player with the current leader. Both move toward each other's slot position
    /// and then exchange slots, and the id becomes the leader. It does nothing when the id is
    /// already leader, or when either player is not in the list.
    /// </summary>
    public void SetFirst(ulong uPlayerId)
    {
        if (uPlayerId == mCurFirstPlayerId || mPlayerList == null)
        {
            return;
        }

        // move new leader character to leader's position
        PlayerInfo pPlayerInfoFront = GetPlayerInfo(uPlayerId);
        if (pPlayerInfoFront != null)
        {
            PlayerInfo pCurFirstPlayerInfo = GetPlayerInfo(mCurFirstPlayerId);

            if (pCurFirstPlayerInfo == null)
            {
                return;
            }

            pPlayerInfoFront.MoveTo(pCurFirstPlayerInfo.mPlayerInfo.GetActorPosObj().transform.position);
            pCurFirstPlayerInfo.MoveTo(pPlayerInfoFront.mPlayerInfo.GetActorPosObj().transform.position);

            SceneCfg.IActorInfo pTemp = pPlayerInfoFront.mPlayerInfo;
            pPlayerInfoFront.mPlayerInfo = pCurFirstPlayerInfo.mPlayerInfo;
            pCurFirstPlayerInfo.mPlayerInfo = pTemp;

            mCurFirstPlayerId = uPlayerId;

            SceneCfg scene = SceneCfg.GetCurSceneCfg();


            if (scene != null 
                && scene.m_ShowTimeEff != null
                && pPlayerInfoFront.mCharacter != null 
                && pPlayerInfoFront.mCharacter.AvatarModel != null)
            {
                // Attaches the scene's show-time effect mask to the new leader's Bip001 object,
                // adding the Effectmask component on first use.
                GameObject RotateRoot = ActorManagerSysX.Find(pPlayerInfoFront.mCharacter.AvatarModel, "Bip001");

                Effectmask tmpCom = scene.m_ShowTimeEff.GetComponent<Effectmask>();
                if (tmpCom == null)
                {
                    tmpCom = scene.m_ShowTimeEff.AddComponent<Effectmask>();
                }
                tmpCom.AttachObj = RotateRoot;
            }
        }
    }

    public int GetPlayerCount()
    {
        if (mPlayerList != null)
        {
            return mPlayerList.Count;
        }

        return 0;
    }

    public PlayerInfo GetPlayerInfo(int nIndex)
    {
        if (mPlayerList != null
            && nIndex >= 0
            && nIndex < mPlayerList.Count)
        {
            return mPlayerList[nIndex];
        }

        return null;
    }

    /// <summary>
    /// Removes all-combo effects, empties the active list, and drops the shared prefab, which Init
    /// loads again.
    /// </summary>
    public void ClearData()
    {
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            mPlayerList[i].Clear();
        }

        mPlayerList.Clear();
        mAllComboPrefab = null;
    }

    public void UpdateHeadInfo(bool bFixedCamera)
    {
        if (bFixedCamera)
        {
            // Only with a fixed camera: every character's head info is pointed at the camera under
            // the scene camera's ava_cam child.
            GameObject cam_obj = SceneCfg.GetCurSceneCfg().m_SceneCamera.transform.FindChild("ava_cam").gameObject;
            if (cam_obj != null)
            {
                Camera cam = cam_obj.GetComponentInChildren<Camera>();
                for(int i = 0; i < mPlayerList.Count; i++)
                {
                    mPlayerList[i].mCharacter.HeadInfoCtrl.mCamera = cam;
                }
            }
        }
    }

    public void NotifyGamePaused(ulong ulPlayerId, bool bPaused)
    {
        // Unknown ids are ignored; otherwise the flag is stored and logged with the character's
        // name.
        PlayerInfo pInfo = GetPlayerInfo(ulPlayerId);
        if (pInfo != null)
        {
            pInfo.mGamePaused = bPaused;

            if (bPaused)
            {
                Debug.Log(pInfo.mCharacter.Name + "Paused");
            }
            else
            {
                Debug.Log(pInfo.mCharacter.Name + "Resumed");
            }
        }
    }
}
