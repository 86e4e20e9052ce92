/*
 * Sets up the local player's character, already built by CActorSys, for learning states. SysEnter
 * starts the scene's opening camera and attaches the main player's scene effects to the character.
 * It then gives the character time control and a camera target, moves it onto the main player's
 * marker and starts a fixed swing clip. In SoundGamingLearn it also fires MicrophoneBegin, which
 * SysLeave matches with MicrophoneEnd.
 */
using UnityEngine;

public class CLearnActorSys : CGameSystem
{
    
    public CLearnActorSys()
    {
        
    }

    public override bool SysEnter()
    {
        SceneCfg curSceneCfg = SceneCfg.GetCurSceneCfg();

        //set position
        curSceneCfg.PlayBeginShowCamera();


        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        // Every step below uses selfChar without a check, so CActorSys must have built the self
        // character.
        CCharacter selfChar = actorSys.GetSelfChar();

        AttachSelfEffect(selfChar,curSceneCfg);
        //actor can be time control
        ActorManagerSysX.AttachTimeAble(selfChar.AvatarModel, selfChar.Gender);
        ActorManagerSysX.AttachPlayerCameraTarget(selfChar.AvatarModel, curSceneCfg.GetMainPlayer());

        Transform actorPos = curSceneCfg.GetMainPlayer().GetActorPosObj().transform;
        // World position and rotation are copied from the main player's marker.
        selfChar.transform.position = actorPos.position;
        selfChar.transform.rotation = actorPos.rotation;

        string name = "animation/Anilibrary/swing/100bpm/8/swing_100bpm_8_001";
        selfChar.PlayAni(name);

        if (EnableInState == EStateType.SoundGamingLearn)
        {
            CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.MicrophoneBegin, 0, false));
        }
        return false;
    }


    public override void SysLeave()
    {
        if (EnableInState == EStateType.SoundGamingLearn)
        {
            CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.MicrophoneEnd, 0, false));
        }
    }

    /// <summary>
    /// For each effect that has an object, the ref count is raised. Entries flagged mAttachParent
    /// attach the effect object itself to the model at the dummy point; the others get an
    /// Effectmask whose AttachObj is the dummy point object found on the model. Unlike
    /// CMainGameActorSys, no copy is made and the ref count is raised in both branches.
    /// </summary>
    void AttachSelfEffect(CCharacter character, SceneCfg sceneCfg)
    {
        //add begin effect
        SceneCfg.Effect[] effectInfoList = sceneCfg.GetMainPlayer().m_EffectList;

        if (effectInfoList != null)
        {
            foreach (SceneCfg.Effect infoEntry in effectInfoList)
            {
                if (infoEntry.EffectObj)
                {
                    infoEntry.AddRefCount();
                    if(infoEntry.mAttachParent)
                    {
                        ActorManagerSysX.AttachEffect(character.AvatarModel, sceneCfg.GetDummyPoint(infoEntry.dummyPoint), infoEntry.EffectObj);
                    }
                    else
                    {
                        GameObject dummyPointObj = ActorManagerSysX.Find(character.AvatarModel, sceneCfg.GetDummyPoint(infoEntry.dummyPoint));

                        Effectmask mask = infoEntry.EffectObj.AddComponent<Effectmask>();
                        mask.AttachObj = dummyPointObj;
                    }
                }
            }
        }
    }
}
