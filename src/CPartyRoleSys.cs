/*
 * Keeps the party scene's roles in one map keyed by 64-bit id, filled from room notifications (the
 * full partner list, single joins and leaves) and, on entry, from the child transforms of the
 * "_WayPoint" object. Each frame SysUpdate updates every role and moves its head info against the
 * camera system's camera. When more than a second has passed and no pass is running, it also
 * starts a coroutine that ranks roles by priority relative to the self role and gives each visible
 * non-self role an avatar show level within a fixed budget. The coroutine reads mSelfRole's
 * position, so it relies on a self role having been set. SysLeave clears every role and stops a
 * running pass.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using csproto;

public class CPartyRoleSys : CGameSystem
{
    /// <summary>
    /// Set by OnNotifyRoomInfo for the partner whose id equals CPartyEnterSys.SelfID, and by
    /// SysEnter for the "self" waypoint; ClearRoles leaves this reference as it is.
    /// </summary>
    private CPartyRole mSelfRole;
    private Dictionary<UInt64, CPartyRole> mRoleMap = new Dictionary<UInt64, CPartyRole>();

    /// <summary>
    /// Minimum seconds between starts of UpdateAvatarShowLevelCo; SysUpdate measures it from
    /// mLastShowLevelUpdateTime using Time.time.
    /// </summary>
    private const float cShowLevelUpdateDuration = 1f;
    private float mLastShowLevelUpdateTime;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] {
            new SEventData(csprotoMacros.CS_NOTIFY_ROOM_INFO, (DGameEventHandle)OnNotifyRoomInfo),
            new SEventData(csprotoMacros.CS_NOTIFY_ROOM_LOGIN, (DGameEventHandle)OnNotifyRoomLogin),
            new SEventData(csprotoMacros.CS_NOTIFY_ROOM_LOGOUT, (DGameEventHandle)OnNotifyRoomLogout)
        };
    }

    private bool OnNotifyRoomInfo(IEvent cmd)
    {
        var cmdEvent = (CNetSysEvent)cmd;
        var msg = cmdEvent.mMsg.stBody.stNotifyRoomInfo;

        // Clamps the partner count to the range 0 to MAX_PARTNER_NUM so the loop never indexes
        // past astPartnerList; a bPartnerNum above the maximum is cut down to the maximum.
        var num = Mathf.Max(0, Mathf.Min(csprotoMacros.MAX_PARTNER_NUM, (int)msg.bPartnerNum));
        Debug.Log("OnNotifyRoomInfo num: " + num);

        for (var i = 0; i < num; ++i)
        {
            var info = msg.astPartnerList[i];
            Debug.Log(String.Format("SelfID {0} id {1}", CPartyEnterSys.SelfID, info.ullPartnerId));
            var role = new CPartyRole(info, info.ullPartnerId == CPartyEnterSys.SelfID);
            // Dictionary.Add throws on an id already in the map, for example one added by SysEnter
            // or by an earlier notification.
            mRoleMap.Add(role.mId, role);

            if (role.mIsSelf)
            {
                mSelfRole = role;
            }
        }

        return true;
    }

    public bool OnNotifyRoomLogin(IEvent cmd)
    {
        var cmdEvt = cmd as CNetSysEvent;
        var partnerInfo = cmdEvt.mMsg.stBody.stNotifyRoomLogin.stOperateInfo;

        Debug.Log("OnNotifyRoomLogin" + partnerInfo.ullPartnerId);

        // A login for an id already present is logged and ignored, so no second role is built and
        // no PartyRoleIn event fires.
        if (mRoleMap.ContainsKey(partnerInfo.ullPartnerId))
        {
            Debug.LogError("OnNotifyRoomLogin Same Id Exist: " + partnerInfo.ullPartnerId);
            return true;
        }

        var role = new CPartyRole(partnerInfo, false);
        mRoleMap.Add(role.mId, role);

        // The event fires only after the role is in the map, so listeners can fetch it through
        // GetRole.
        var evt = new CGameEvent((int)ESysEvent.PartyRoleIn, role.mId);
        EventMgr.TriggerEvent(evt);
        return true;
    }

    public bool OnNotifyRoomLogout(IEvent cmd)
    {
        var cmdEvt = cmd as CNetSysEvent;
        var logoutId = cmdEvt.mMsg.stBody.stNotifyRoomLogout.ullLogoutId;
        Debug.Log("OnNotifyRoomLogout" + logoutId);

        // PartyRoleOut fires before the role is cleared and removed, so listeners can still reach
        // it through GetRole; it fires even when the id is not in the map.
        var evt = new CGameEvent((int)ESysEvent.PartyRoleOut, logoutId);
        EventMgr.TriggerEvent(evt);

        if (mRoleMap.ContainsKey(logoutId))
        {
            mRoleMap[logoutId].Clear();
            mRoleMap[logoutId] = null;
            mRoleMap.Remove(logoutId);
        }
        return true;
    }

    private bool mAvatarShowLevelUpdating = false;

    /// <summary>
    /// Walks the children of "_WayPoint" in order and gives them ids 1, 2, 3 and so on. For
    /// example, children "a", "self", "b" get ids 1, 2 and 3. Only the child named "self" becomes
    /// the male self role with Full show level and self behaviour. Every other child gets a random
    /// sex and the other-role behaviour.
    /// </summary>
    public override bool SysEnter()
    {
        mAvatarShowLevelUpdating = false;

        var sceneCfg = CPartySceneCfg.GetCurSceneCfg();
        sceneCfg.BuildWayPoints();

        // Cached here because UpdateAvatarShowLevelCo tests visibility against this camera, not
        // against the camera system's camera used by UpdateRole.
        mMainCamera = sceneCfg.mMainCamera.camera;
        var bsmSys = CGameRoot.GetGameSystem<CPartyBSMSys>();

        var wayPointGo = GameObject.Find("_WayPoint");
        UInt64 id = 1;
        int otherId = 0;
        foreach (Transform tran in wayPointGo.transform)
        {
            if (tran.name == "self")
            {
                var sex = CommonEnum.Sex.Male;
                var role = new CPartyRole(id, sex, tran.name == "self", tran.gameObject);
                mSelfRole = role;
                mSelfRole.Character.ChangeShowLevel(EAvatarShowLevel.Full);

                bsmSys.InitalSelfBehav(mSelfRole.Character);
                mRoleMap.Add(id, role);
            }
            else
            {
                // Range(0, 100) yields 0 to 99; even values give Male and odd values Female, an
                // even split.
                var sex = UnityEngine.Random.Range(0, 100) % 2 == 0 ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;
                var role = new CPartyRole(id, sex, tran.name == "self", tran.gameObject);
                mRoleMap.Add(id, role);

                bsmSys.InitalOtherBehav(role.Character);
                ++otherId;
            }
            ++id;
        }

        return false;
    }

    public override void SysLeave()
    {
        ClearRoles();
        // The flag is true only while a show-level pass is between its start and its end.
        if (mAvatarShowLevelUpdating)
        {
            StopAllCoroutines();
        }
    }

    private void ClearRoles()
    {
        foreach (var pair in mRoleMap)
        {
            pair.Value.Clear();
        }
        mRoleMap.Clear();
    }

    public CPartyRole SelfRole
    {
        get
        {
            return mSelfRole;
        }
    }

    public override void SysUpdate()
    {
        // The flag stops passes from overlapping: a pass whose waits run longer than a second is
        // not restarted until it sets the flag back to false.
        if ((Time.time - mLastShowLevelUpdateTime) > cShowLevelUpdateDuration && !mAvatarShowLevelUpdating)
        {
            mLastShowLevelUpdateTime = Time.time;
            StartCoroutine(UpdateAvatarShowLevelCo());
        }

        UpdateRole();
    }

    private void UpdateRole()
    {
        var camSys = CGameRoot.GetGameSystem<CPartyCamSys>();
        var cam = camSys.mMainCamera;

        foreach (var pair in mRoleMap)
        {
            pair.Value.Update();
            // Head info is optional per character; roles without it are still updated.
            if(pair.Value.Character.HeadInfoCtrl != null)
            {
                pair.Value.Character.HeadInfoCtrl.UpdatePos(cam);
            }
        }
    }

    private Camera mMainCamera = null;

    private Camera MainCamera
    {
        get
        {
            return mMainCamera;
        }
    }

    /// <summary>
    /// Number of top-ranked visible non-self roles given the Full show level.
    /// </summary>
    private int ShowAvatarCnt
    {
        get
        {
            return 3;
        }
    }

    /// <summary>
    /// Number of visible non-self roles after the Full ones that get the Simple level, so at most 3
    /// + 15 = 18 visible others are drawn.
    /// </summary>
    private int ShowSimpleAvatarCnt
    {
        get
        {
            return 15;
        }
    }

    private IEnumerator UpdateAvatarShowLevelCo()
    {
        mAvatarShowLevelUpdating = true;

        var priorityList = new List<CPartyRole>();
        foreach(var pair in mRoleMap)
        {
            pair.Value.CalPriority(mSelfRole.mPos);
            priorityList.Add(pair.Value);
        }

        // Sorts in descending mPriority; List.Sort is unstable, so roles with equal priority have
        // no fixed order.
        priorityList.Sort((CPartyRole role1, CPartyRole role2) =>
        {
            if(role1.mPriority > role2.mPriority)
            {
                return -1;
            }
            if(role1.mPriority < role2.mPriority)
            {
                return 1;
            }

            return 0;
        });

        // idx counts only visible non-self roles, so off-screen roles use no slots. For example,
        // with 20 visible others, ranks 1 to 3 get Full, 4 to 18 get Simple and 19 to 20 get None.
        var idx = 0;
        for (var i = 0; i < priorityList.Count; ++i)
        {
            var role = priorityList[i];
            // The self role is skipped, so its level stays as set elsewhere, such as Full in
            // SysEnter.
            if (role != mSelfRole)
            {
                if (IsVisibleFrom(role.VisualBounds, MainCamera))
                {
                    ++idx;
                    if (idx <= ShowAvatarCnt)
                    {
                        role.ChangeShowLevel(EAvatarShowLevel.Full);
                        // Pauses of 0.05 s after each Full change and 0.01 s after each Simple
                        // change spread the work over frames; None changes do not wait.
                        yield return new WaitForSeconds(0.05f);
                    }
                    else if (idx <= (ShowAvatarCnt + ShowSimpleAvatarCnt))
                    {
                        role.ChangeShowLevel(EAvatarShowLevel.Simple);
                        yield return new WaitForSeconds(0.01f);
                    }
                    else
                    {
                        role.ChangeShowLevel(EAvatarShowLevel.None);
                    }
                }
                else
                {
                    role.ChangeShowLevel(EAvatarShowLevel.None);
                }
            }
        }

        mAvatarShowLevelUpdating = false;
    }

    public bool IsVisibleFrom(Bounds bounds, Camera camera)
    {
        // Builds the camera's six frustum planes and tests the axis-aligned box against them; a
        // box that lies inside or crosses the frustum counts as visible, and occlusion is not
        // considered.
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }

    public CPartyRole GetRole(ulong id)
    {
        // An unknown id gives null instead of the exception the dictionary indexer would throw.
        if(mRoleMap.ContainsKey(id))
        {
            return mRoleMap[id];
        }

        return null;
    }
}
