/*
 * Runs party-scene behaviour for the local character and for the other characters in the room.
 * Each SysUpdate, a single-finger tap is raycast from the main camera. The hit becomes a
 * navigation toward a ground point, an interactable object or another character. When a navigation
 * behaviour ends, OnBehavEnd hands it to OnSelfBehavEnd or to that character's COtherState, which
 * checks the distance and then opens the interaction menu or starts a sit. mInteractObjUsed is
 * shared by the local character and every COtherState so that one object is reserved by one
 * character at a time. SysEnter must run before InitalSelfBehav, InitalOtherBehav and SysUpdate,
 * because they read the scene config and the waypoints it loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 派对PartyBSMSys
public class CPartyBSMSys : CGameSystem
{
    /// <summary>
    /// Behaviour ids handed to DoExcBehav and compared against BehavID when a behaviour ends; only
    /// Idle, Sit and Navi are started in this class.
    /// </summary>
    const uint cBehavIdIdle = 1;
    const uint cBehavIdDrink = 4;
    const uint cBehavIdDance = 5;
    const uint cBehavIdSit = 6;
    const uint cBehavIdBar = 7;
    const uint cBehavIdStellDance = 8;
    const uint cBehavIdNavi = 10;

    /// <summary>
    /// An arrival counts for an object only within 0.2 units of its Pos. A tap on a character
    /// within 2.2 units opens the menu at once. Otherwise the walk stops 1.2 units short of that
    /// character, which stays inside 2.2, so the arrival check in OnSelfBehavEnd passes.
    /// </summary>
    const float cInteractMaxDis = 0.2f;
    const float cOperOtherVaildDis = 2.2f;
    const float cOperOtherDefaultDis = 1.2f;
    /// <summary>
    /// HandleOtherAICo waits cWaitTime seconds after each state, and a state's DoAI runs again only
    /// once more than cAIChangeTime seconds have passed since its last run.
    /// </summary>
    const float cWaitTime = 1.0f;
    const float cAIChangeTime = 5.0f;

    /// <summary>
    /// Taken from the scene config in SysEnter after BuildWayPoints; COtherState.DoAI picks random
    /// navigation targets from it.
    /// </summary>
    public List<Vector3> mWayPoints;
    CPartySceneCfg mPartySceneCfg;
    /// <summary>
    /// One flag per entry of mPartySceneCfg.mInteractObjs, matched by index. It is set when a
    /// character arrives at an object and cleared when a Hold-class behaviour ends.
    /// </summary>
    bool[] mInteractObjUsed;

    /// <summary>
    /// Set by InitalSelfBehav and nulled by SysLeave; COtherState.DoAI reads its position through
    /// GetGameSystem.
    /// </summary>
    CBehavContainer mSelf;

    /// <summary>
    /// The character whose menu is open. DoAI treats it as near the local character, so it is sent
    /// to idle rather than wandering off. OnInterUILeave clears it.
    /// </summary>
    CCharacter mInteringOther;
    /// <summary>
    /// While true, HandleInput ignores all touches; it is set by the PartyInterUIEnter event and
    /// cleared by PartyInterUILeave.
    /// </summary>
    bool mDoingInterUI;

    // 操作别的角色
    CCharacter mMoveToOtherChar;

    // 交互物品的索引, 操作交互物品阶段
    int mMoveToInteractObjIdx;
    /// <summary>
    /// Pending object target and its index into mInteractObjs. It is checked when navigation ends
    /// and cleared by a ground tap or after the arrival check.
    /// </summary>
    CSceneObjCtrl mMoveToInteractObj;

    /// <summary>
    /// Keyed by character Id; entries are created by InitalOtherBehav and all removed in SysLeave.
    /// </summary>
    Dictionary<ulong, COtherState> mOtherStates = new Dictionary<ulong, COtherState>();
    /// <summary>
    /// True while HandleOtherAICo is running, so SysUpdate never starts a second copy.
    /// </summary>
    bool mOtherAIProcessing = false;

    Camera MainCamera
    {
        get
        {
            // Valid only after SysEnter has loaded mPartySceneCfg.
            return mPartySceneCfg.mMainCamera.camera;
        }
    }

    public override SEventData[] GetEventMap()
    {
        // BehavStart, BehavLast and BehavLeave are registered, but their handlers do nothing
        // beyond the SysEnabled check; only BehavEnd and the two UI events change state.
        return new SEventData[] {
            new SEventData((int)ESysEvent.BehavStart, OnBehavStart),
            new SEventData((int)ESysEvent.BehavLast, OnBehavLast),
            new SEventData((int)ESysEvent.BehavLeave, OnBehavLeave),
            new SEventData((int)ESysEvent.BehavEnd, OnBehavEnd),

            new SEventData((int)ESysEvent.PartyInterUIEnter, OnInterUIEnter),
            new SEventData((int)ESysEvent.PartyInterUILeave, OnInterUILeave),
        };
    }

    public override bool SysEnter()
    {
        // 取当前场景配置
        mPartySceneCfg = CPartySceneCfg.GetCurSceneCfg();
        // Waypoints must be built before the list is read on the next line.
        mPartySceneCfg.BuildWayPoints();
        mWayPoints = mPartySceneCfg.WayPoints;
        // A fresh array on each SysEnter, so reservations from an earlier session do not carry
        // over.
        mInteractObjUsed = new bool[mPartySceneCfg.mInteractObjs.Length];
        for(int i=0; i<mInteractObjUsed.Length; i++)
        {
            mInteractObjUsed[i] = false;
        }
        return false;
    }

    #region Self Behav
    public void InitalSelfBehav(CCharacter self)
    {
        mSelf = self.BehavContainer;
        // The local character starts out in the idle behaviour through DoExcBehavIme rather than
        // DoExcBehav.
        mSelf.DoExcBehavIme(cBehavIdIdle, null);
    }

    public bool OnBehavStart(IEvent evt)
    {
        if(!SysEnabled)
        {
            return false;
        }

        return false;
    }

    public bool OnBehavLast(IEvent evt)
    {
        if(!SysEnabled)
        {
            return false;
        }
        return false;
    }

    public bool OnBehavLeave(IEvent evt)
    {
        if(!SysEnabled)
        {
            return false;
        }

        return false;
    }

    public bool OnBehavEnd(IEvent evt)
    {
        if(!SysEnabled)
        {
            return false;
        }

        // The ended behaviour arrives as the event's first parameter, and its owner decides
        // whether the self path or the per-character path handles it.
        CBehavBase behav = (CBehavBase)evt.GetParam1();
        if(behav.Character.IsSelf)
        {
            OnSelfBehavEnd(behav);
        }
        else
        {
            OnOtherBehavEnd(behav);
        }

        return false;
    }

    void OnSelfBehavEnd(CBehavBase behav)
    {
        bool handled = false;
        if(behav.BehavID == cBehavIdNavi)
        {
            // Only a navigation that ends with a pending character or object target is handled
            // here; any other ending falls through to the idle fallback below.
            if(mMoveToOtherChar != null ||
                mMoveToInteractObj != null)
            {
                // The character target wins when both are set. A character with no RootObj skips
                // this branch, so only a pending object can be handled then.
                if(mMoveToOtherChar != null &&
                    mMoveToOtherChar.RootObj != null)
                {
                    // 操作别人阶段
                    float dis = (mSelf.Character.Pos - mMoveToOtherChar.Pos).magnitude;
                    // The check uses 2.2 rather than the 1.2 stopping distance, so a walk that
                    // ends slightly short still counts. If the target moved farther away, the
                    // target is dropped and no menu opens.
                    if(dis <= cOperOtherVaildDis)
                    {
                        mSelf.DoExcBehav(cBehavIdIdle);
                        // 操作别的玩家
                        DoInterOther(mMoveToOtherChar);
                    }
                    mMoveToOtherChar = null;
                }
                else if(mMoveToInteractObj != null)
                {
                    // 操作物品阶段
                    float dis = (mSelf.gameObject.transform.position - mMoveToInteractObj.Pos).magnitude;
                    // Another character may have reserved the object during the walk, so the flag
                    // is checked again on arrival.
                    if(dis <= cInteractMaxDis &&
                        !mInteractObjUsed[mMoveToInteractObjIdx])
                    {
                        // The object is reserved before the sit starts. param carries Pos,
                        // FacingDir and the index, and the index at position 2 is read back when a
                        // Hold behaviour ends.
                        mInteractObjUsed[mMoveToInteractObjIdx] = true;
                        object[] param = new object[] { mMoveToInteractObj.Pos, mMoveToInteractObj.FacingDir, mMoveToInteractObjIdx };
                        // Only Toilet objects start a behaviour; for other types the flag is set
                        // and nothing else happens here.
                        if(mMoveToInteractObj.mType == ESceneObjType.Toilet)
                        {
                            mSelf.DoExcBehav(cBehavIdSit, param);
                        }
                    }
                    mMoveToInteractObj = null;
                }
                
                // handled is true whenever a target was pending, even if the arrival check failed,
                // so the idle fallback below is skipped in that case.
                handled = true;
            }
        }
                
        // Idle is started only when no behaviour is already queued, so a queued behaviour is not
        // overridden.
        if(!handled && mSelf.NextExcBehav == null)
        {
            mSelf.DoExcBehav(cBehavIdIdle);
        }

        if(behav.BehavClass == EBehavClass.Hold)
        {
            // Every Hold-class behaviour is expected to carry the object[] built above, with the
            // object index at position 2; that slot is released here.
            object[] param2 = (object[])(behav.Param);
            int interactIdx = (int)param2[2];
            mInteractObjUsed[interactIdx] = false;

        }
    }

    /// <summary>
    /// Opens the interaction menu with the guest. PartyInterUIEnter fires first so that input is blocked
    /// at once.
    /// </summary>
    void DoInterOther(CCharacter other)
    {
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PartyInterUIEnter));

        mInteringOther = other;

        //面向对方
        Vector3 face = other.Pos - mSelf.Character.Pos;
        // y is zeroed so that LookRotation turns the characters only around the vertical axis.
        face.y = 0;
        // The other character turns toward the local one only if it is idle, or if it is
        // navigating, in which case it is stopped first. In any other behaviour it keeps its
        // facing.
        if(other.BehavContainer.CurExcBehav != null &&
            other.BehavContainer.CurExcBehav.BehavID == cBehavIdIdle)
        {
            other.transform.rotation = Quaternion.LookRotation(-face);
        }
        else if(other.BehavContainer.CurExcBehav != null &&
            other.BehavContainer.CurExcBehav.BehavID == cBehavIdNavi)
        {
            other.BehavContainer.DoExcBehav(cBehavIdIdle);
            other.transform.rotation = Quaternion.LookRotation(-face);
        }

        // The local character turns to face the other only when it is navigating, which is stopped
        // first, or idle.
        if(mSelf.CurExcBehav.BehavID == cBehavIdNavi)
        {
            mSelf.DoExcBehav(cBehavIdIdle);
            mSelf.transform.rotation = Quaternion.LookRotation(face);
        }
        else if(mSelf.CurExcBehav.BehavID == cBehavIdIdle)
        {
            mSelf.transform.rotation = Quaternion.LookRotation(face);
        }

        // 弹出交互菜单
        CPartyInterUISys sys = CGameRoot.GetGameSystem<CPartyInterUISys>();
        sys.PopInterUI(other);
    }

    public bool OnInterUIEnter(IEvent evt)
    {
        mDoingInterUI = true;
        return false;
    }

    public bool OnInterUILeave(IEvent evt)
    {
        mDoingInterUI = false;
        mInteringOther = null;
        return false;
    }

    #endregion

    #region Self InputHandle
    void HandleInput()
    {
        if(mDoingInterUI)
        {
            return;
        }
        // Only a single-finger tap counts. The finger must have moved less than 100 pixels, since
        // sqrMagnitude is compared with 10000. For example, a drag of (60, 80) gives 3600 + 6400 =
        // 10000, which is not below the limit, so it is ignored.
        if(TouchSimulator.TouchesLen == 1)
        {
            var touch = TouchSimulator.Touches[0];
            if(touch.phase == TouchPhase.Ended)
            {
                if((touch.startPosition - touch.position).sqrMagnitude < 10000)
                {
                    Vector3 pos = touch.position;
                    Camera cam = MainCamera;
                    Ray ray = cam.ScreenPointToRay(pos);
                    RaycastHit hit;
                    bool hited = false;
                    if(Physics.Raycast(ray, out hit, Mathf.Infinity))
                    {
                        // Interactable objects are tested first. A tap on an object that is
                        // already reserved falls through to the layer and character checks below.
                        for(int i=0;i<mPartySceneCfg.mInteractObjs.Length;i++)
                        {
                            GameObject interactObj = mPartySceneCfg.mInteractObjs[i];
                            if(hit.collider.gameObject == interactObj &&
                                !mInteractObjUsed[i])
                            {
                                hited = true;
                                ClickOnInteractObj(interactObj, i);
                                // Returning here also skips the ClickEmpty call at the end.
                                return;
                            }
                        }
                        
                        // A hit on collider layer 16 sends the local character to the hit point.
                        if(hit.collider.gameObject.layer == 16)
                        {
                            hited = true;
                            ClickOnGround(hit.point);
                        }

                        // This runs even after a layer-16 hit. hited is not set here, so a tap on
                        // a character also reaches ClickEmpty.
                        CCharacter otherChar = CCharacter.GetCharFromCollider(hit.collider);
                        if(otherChar != null &&
                            !otherChar.IsSelf)
                        {
                            ClickOnOther(otherChar);
                        }
                    }
                    if(!hited)
                    {
                        ClickEmpty();
                    }
                }
            }
        }
    }

    void ClickOnOther(CCharacter other)
    {
        if(other == null)
        {
            return;
        }
        float dis = (mSelf.Character.Pos - other.Pos).magnitude;
        // Example: at 5 units the character is out of range, so the navigation target is 5 − 1.2 =
        // 3.8 units along the direction toward the other, which leaves 1.2 units between them.
        if(dis <= cOperOtherVaildDis)
        {
            DoInterOther(other);
        }
        else
        {
            // Stored so that OnSelfBehavEnd can re-check the range and open the menu when this
            // navigation ends.
            mMoveToOtherChar = other;
            Vector3 dir = mMoveToOtherChar.Pos - mSelf.Character.Pos;
            dir.Normalize();
            Vector3 destPos = mSelf.Character.Pos + dir * (dis - cOperOtherDefaultDis);
            mSelf.DoExcBehav(cBehavIdNavi, destPos);
        }
    }

    void ClickOnGround(Vector3 pos)
    {
        // A ground tap cancels a pending object target so that arriving at the ground point does
        // not trigger a sit.
        mMoveToInteractObj = null;
        mSelf.DoExcBehav(cBehavIdNavi, pos);
    }

    void ClickOnInteractObj(GameObject interactObj, int idx)
    {
        CSceneObjCtrl ctrl = interactObj.GetComponent<CSceneObjCtrl>();
        // The walk goes straight to the object's Pos, and arrival must land within cInteractMaxDis
        // of that point.
        mSelf.DoExcBehav(cBehavIdNavi, ctrl.Pos);
        mMoveToInteractObj = ctrl;
        mMoveToInteractObjIdx = idx;
    }

    void ClickEmpty()
    {

    }
    #endregion

    #region Other Behav
    public void InitalOtherBehav(CCharacter other)
    {
        // A state is created once per Id. Calling this again for the same character reuses its
        // state and only re-runs DoAI through Initial.
        if(!mOtherStates.ContainsKey(other.Id))
        {
            mOtherStates.Add(other.Id, new COtherState(other.Id, other.BehavContainer));
        }
        COtherState otherState = mOtherStates[other.Id];
        otherState.Initial();
    }

    IEnumerator HandleOtherAICo()
    {
        mOtherAIProcessing = true;
        // A snapshot is iterated because the dictionary can change during the waits, and a
        // Dictionary enumerator throws if the dictionary is modified.
        List<COtherState> otherStates = new List<COtherState>(mOtherStates.Values);
        foreach(var state in otherStates)
        {
            // One state is visited per second, so a pass over N states takes about N seconds. For
            // example, with 3 states the pass takes 3 s, and each state acts only if its last DoAI
            // was more than 5 s ago.
            if(Time.time - state.mLastDoAITime > cAIChangeTime)
            {
                state.DoAI();
            }
            yield return new WaitForSeconds(cWaitTime);
        }
        // With no states, nothing is yielded, so the coroutine completes inside StartCoroutine and
        // SysUpdate starts it again next frame.
        mOtherAIProcessing = false;
    }
    #endregion
    void OnOtherBehavEnd(CBehavBase behav)
    {
        // Behaviour ends of characters that were never passed to InitalOtherBehav are ignored.
        if(mOtherStates.ContainsKey(behav.Character.Id))
        {
            COtherState state = mOtherStates[behav.Character.Id];
            state.OnBehavEnd(behav);
        }
    }

    public override void SysUpdate()
    {
        // Input is handled first, then the AI pass is started if none is running.
        HandleInput();
        if(!mOtherAIProcessing)
        {
            base.StartCoroutine(HandleOtherAICo());
        }
    }

    /// <summary>
    /// Stops the AI coroutine first so that it cannot touch cleared state, and clears its flag so
    /// that SysUpdate starts it again after the next enter.
    /// </summary>
    public override void SysLeave()
    {
        StopAllCoroutines();
        mOtherAIProcessing = false;
        mSelf = null;
        mMoveToInteractObj = null;
        mOtherStates.Clear();
    }

    /// <summary>
    /// Per-character AI for non-local characters. Each state keeps its own pending object target
    /// but reads and writes the shared reservation flags, waypoints and local-character position
    /// through the CPartyBSMSys instance from GetGameSystem.
    /// </summary>
    class COtherState
    {
        /// <summary>
        /// Within this many units of the local character, DoAI only sends the character to idle.
        /// </summary>
        const float cIdleDis = 4.0f;

        public ulong mId;
        public CBehavContainer mBehavContainer;

        /// <summary>
        /// Set at construction and after each DoAI; HandleOtherAICo compares it against
        /// cAIChangeTime.
        /// </summary>
        public float mLastDoAITime;
        int mMoveToInteractObjIdx;
        CSceneObjCtrl mMoveToInteractObj;
        public COtherState(ulong Id, CBehavContainer behavContainer)
        {
            this.mId = Id;
            this.mLastDoAITime = Time.time;
            this.mBehavContainer = behavContainer;
        }

        public void DoAI()
        {
                CPartyBSMSys sys = CGameRoot.GetGameSystem<CPartyBSMSys>();
                // type −1 means do nothing, 0 means idle, 1 means walk to a random waypoint and 2
                // means walk to a random interactable object.
                int type = -1;
                Vector3 selfPos = sys.mSelf.Character.Pos;
                Vector3 otherPos = this.mBehavContainer.Character.Pos;
                // A character is near if it is within 4 units, or if it is the target of the open
                // menu.
                bool nearSelf = (selfPos - otherPos).magnitude <= cIdleDis ||
                    this.mBehavContainer.Character == sys.mInteringOther;
                if(nearSelf)
                {
                    // 靠近自己
                    if(mBehavContainer.CurExcBehav != null &&
                        this.mBehavContainer.CurExcBehav.BehavClass == EBehavClass.Hold)
                    {
                        // 操作动作就跳过操作
                        type = -1;        
                    }
                    else
                    {
                        type = 0;
                    }
                }
                else
                {
                    // random is 0 to 99. With no current behaviour, 0–59 gives idle, 60–94 a
                    // waypoint and 95–99 an object. A Last-class behaviour gives a waypoint on
                    // 0–29, an object on 30–34 and nothing otherwise. A Hold-class behaviour gives
                    // a waypoint on 0–19 only. Any other class gives nothing.
                    int random = UnityEngine.Random.Range(0, 100);
                    if(mBehavContainer.CurExcBehav == null)
                    {
                        if(random < 60)
                        {
                            type = 0;
                        }
                        else if(random < 95)
                        {
                            type = 1;
                        }
                        else
                        {
                            type = 2;
                        }
                    }
                    else if(mBehavContainer.CurExcBehav.BehavClass == EBehavClass.Last)
                    {
                        if(random < 30)
                        {
                            type = 1;
                        }
                        else if(random < 35)
                        {
                            type = 2;
                        }
                    }
                    else if(mBehavContainer.CurExcBehav.BehavClass == EBehavClass.Hold)
                    {
                        if(random < 20)
                        {
                            type = 1;
                        }
                    }
                }

                if(type == 0)
                {
                    // 回休息区
                    mBehavContainer.DoExcBehav(cBehavIdIdle);
                    mMoveToInteractObj = null;
                }
                else if(type == 1)
                {
                // 去某个随机点
                int idx = UnityEngine.Random.Range(0, sys.mWayPoints.Count);
                    Vector3 destPos = sys.mWayPoints[idx];
                    mBehavContainer.DoExcBehav(cBehavIdNavi, destPos);
                    mMoveToInteractObj = null;
                }
                else if(type == 2)
                {
                // 随机交互
                int idx = UnityEngine.Random.Range(0, sys.mInteractObjUsed.Length);
                    // If the chosen object is already reserved, nothing happens this round; there
                    // is no retry until the next DoAI.
                    if(!sys.mInteractObjUsed[idx])
                    {
                    GameObject interactObj = sys.mPartySceneCfg.mInteractObjs[idx];
                        CSceneObjCtrl ctrl = interactObj.GetComponent<CSceneObjCtrl>();
                    mBehavContainer.DoExcBehav(cBehavIdNavi, ctrl.Pos);
                        mMoveToInteractObj = ctrl;
                        mMoveToInteractObjIdx = idx;
                    }       
                }

            // The timestamp is updated even when type is −1, so a skipped round still waits
            // another cAIChangeTime.
            this.mLastDoAITime = Time.time;
        }

        public void Initial()
        {
            // Runs the first decision as soon as the state is initialised, without waiting for the
            // coroutine.
            DoAI();
        }

        public void OnBehavEnd(CBehavBase behav)
        {
            CPartyBSMSys sys = CGameRoot.GetGameSystem<CPartyBSMSys>();
            // Same arrival logic as OnSelfBehavEnd but for this character's own pending object: a
            // distance within 0.2 and a free flag reserve the object, and only a Toilet starts the
            // sit.
            if(mMoveToInteractObj != null &&
                behav.BehavID == cBehavIdNavi)
            {
                // 操作物品阶段
                float dis = (mBehavContainer.gameObject.transform.position - mMoveToInteractObj.Pos).magnitude;
                if(dis <= cInteractMaxDis &&
                    !sys.mInteractObjUsed[mMoveToInteractObjIdx])
                {
                    sys.mInteractObjUsed[mMoveToInteractObjIdx] = true;
                    object[] param = new object[] { mMoveToInteractObj.Pos, mMoveToInteractObj.FacingDir, mMoveToInteractObjIdx };
                    if(mMoveToInteractObj.mType == ESceneObjType.Toilet)
                    {
                        mBehavContainer.DoExcBehav(cBehavIdSit, param);
                    }

                }
                // The target is cleared whether or not arrival succeeded, and in that case no idle
                // fallback follows.
                mMoveToInteractObj = null;

            }
            else if(mBehavContainer.NextExcBehav == null)
            {
                mBehavContainer.DoExcBehav(cBehavIdIdle);
            }

            // Releases the object index stored at position 2 of the Hold behaviour's parameter
            // array.
            if(behav.BehavClass == EBehavClass.Hold)
            {
                object[] param2 = (object[])(behav.Param);
                int interactIdx = (int)param2[2];
                sys.mInteractObjUsed[interactIdx] = false;

            }
        }
    }
}
