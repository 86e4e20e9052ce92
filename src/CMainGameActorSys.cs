/*
 * Prepares every character built by CActorSys for the main game scene. SysEnter finds the scene
 * object named SceneCfg and moves the local and other characters onto their markers. It then
 * attaches the main player's effects to the local character and gives each character time control,
 * a camera target and head info on the avatar camera. Other character i is paired with scene slot
 * i through GetOtherPlayerInfo(i), so the scene needs a slot for each other actor. SysLeave
 * deactivates the main player's effect objects.
 */
using System;
using UnityEngine;

public class CMainGameActorSys : CGameSystem
{

    /// <summary>
    /// Set in SysEnter and read again by DisableEffects, so SysLeave relies on SysEnter having run.
    /// </summary>
    SceneCfg mSceneCfg;
    #region Override
    public CMainGameActorSys()
    {

    }

    public override bool SysEnter()
    {
        // GameObject.Find only finds active objects, and GetComponent is called on the result
        // unchecked.
        GameObject sceneCfgObj = GameObject.Find("SceneCfg");
        mSceneCfg = sceneCfgObj.GetComponent<SceneCfg>();

        //set actor pos
        SetActorPos();

        //set self actor actor
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        CCharacter selfChar = actorSys.GetSelfChar();

        // The self character must exist; this and the calls below use it without a null check.
        AttachSelfEffect(selfChar);
        //actor can be time control
        ActorManagerSysX.AttachTimeAble(selfChar.AvatarModel, selfChar.Gender);
        ActorManagerSysX.AttachPlayerCameraTarget(selfChar.AvatarModel, mSceneCfg.GetMainPlayer());
 
        // One avatar camera serves the head info of every character.
        Camera cam = GetCamera();
        selfChar.ShowHeadInfo(cam);

        string name = "Avatar/avatarstander";
        // Loaded with a GameObject type filter; the cast below assumes the prefab exists at this
        // path.
        UnityEngine.Object targetPrefab = Resources.Load(name, typeof(GameObject));
        mTestObj = (GameObject)GameObject.Instantiate(targetPrefab);
        mTestObj.name = "avatarcube12456";

        // Only the instance gets time control; SysLeave clears the mTestObj reference.
        ActorManagerSysX.AttachTimeAbleCube(mTestObj);

        // Positions were set in SetActorPos above, so this loop only adds time control, camera
        // targets and head info.
        int otherCnt = actorSys.GetOtherActorCnt();
        for (int i = 0; i < otherCnt; i++)
        {
            CCharacter otherChar = actorSys.GetOtherChar(i);
            ActorManagerSysX.AttachTimeAble(otherChar.AvatarModel, otherChar.Gender);
            // The camera target is attached to each other player's model, using that player's scene
            // info.
            ActorManagerSysX.AttachPlayerCameraTarget(otherChar.AvatarModel, mSceneCfg.GetOtherPlayerInfo(i));
            otherChar.ShowHeadInfo(cam);
        }

        return false;
    }


    public override void SysLeave()
    {
        DisableEffects();
        mTestObj = null;
    }


    /// <summary>
    /// Deactivates the main player's effect templates. Copies that AttachSelfEffect made for
    /// mAttachParent entries are not in this list.
    /// </summary>
    void DisableEffects()
    {
        SceneCfg.Effect[] effectInfoList = mSceneCfg.GetMainPlayer().m_EffectList;

        if (effectInfoList != null)
        {
            foreach (SceneCfg.Effect infoEntry in effectInfoList)
            {
                if (infoEntry.EffectObj != null)
                {
                    infoEntry.EffectObj.SetActive(false);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Copies world position and rotation from each marker, self first and then each other actor by
    /// index.
    /// </summary>
    void SetActorPos()
    {
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        //self actor pos
        CCharacter selfChar = actorSys.GetSelfChar();
        Transform mainActorPos = mSceneCfg.GetMainPlayer().GetActorPosObj().transform;
        selfChar.transform.position = mainActorPos.position;
        selfChar.transform.rotation = mainActorPos.rotation;

        int otherCnt = actorSys.GetOtherActorCnt();
        for (int i = 0; i < otherCnt; i++)
        {
            CCharacter otherChar = actorSys.GetOtherChar(i);
            Transform otherActorPos = mSceneCfg.GetOtherPlayerInfo(i).GetActorPosObj().transform;
            otherChar.transform.position = otherActorPos.position;
            otherChar.transform.rotation = otherActorPos.rotation;
        }
    }

    /// <summary>
    /// Effects flagged mAttachParent are cloned. The template is activated so the clone starts
    /// active, then deactivated again so the template stays inactive. The other effects raise their
    /// ref count and get an Effectmask pointing at the dummy point found on the model.
    /// </summary>
    void AttachSelfEffect(CCharacter character)
    {
        //add begin effect
        SceneCfg.Effect[] effectInfoList = mSceneCfg.GetMainPlayer().m_EffectList;

        if (effectInfoList != null)
        {
            foreach (SceneCfg.Effect infoEntry in effectInfoList)
            {
                if (infoEntry.EffectObj)
                {
                    if (infoEntry.mAttachParent)
                    {
                        infoEntry.EffectObj.SetActive(true);
                        GameObject efobj = (GameObject)GameObject.Instantiate(infoEntry.EffectObj);
                        ActorManagerSysX.AttachEffect(character.AvatarModel, mSceneCfg.GetDummyPoint(infoEntry.dummyPoint), efobj);
                        infoEntry.EffectObj.SetActive(false);
                    }
                    else
                    {
                        infoEntry.AddRefCount();
                        GameObject dummyPointObj = ActorManagerSysX.Find(character.AvatarModel, mSceneCfg.GetDummyPoint(infoEntry.dummyPoint));

                        Effectmask mask = infoEntry.EffectObj.AddComponent<Effectmask>();
                        mask.AttachObj = dummyPointObj;
                    }

                }
            }
        }
    }

    /// <summary>
    /// The avatar camera that CCameraMgr provides.
    /// </summary>
    Camera GetCamera()
    {
        CCameraMgr cameraMgr = CGameRoot.GetGameSystem<CCameraMgr>();
        return cameraMgr.GetAvatarCam();
    }


    /// <summary>
    /// Assigned in SysEnter and set to null in SysLeave.
    /// </summary>
    public GameObject mTestObj;
}
