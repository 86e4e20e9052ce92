/*
 * Stages the summary scene. SysEnter places the characters on their markers and loads the Ava_mov
 * clip onto the avatar root's Animation. It then starts the summary camera, flagged for the room
 * summary states, and plays end-show clips chosen by gender, slot and actor count. ShowPlayer and
 * HidePlayer play that clip backward or forward, so SysEnter must run first.
 */
using UnityEngine;

public class CSumActorSys : CGameSystem
{
    SceneCfg mSceneCfg;

    //summerize show anim 
    Animation mShowPlayAnim;
    string cShowPlayerAnimPath = "animation/Scene/Ava_mov";
 

    #region Override
    public CSumActorSys()
    {

    }

    public override bool SysEnter()
    {
        GameObject sceneCfgObj = GameObject.Find("SceneCfg");
        mSceneCfg = sceneCfgObj.GetComponent<SceneCfg>();

        //set actor pos
        SetActorPos();

        //set self actor actor
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();

        //load animations avatar
        GameObject avatarRootObj = actorSys.AvatarRoot;

        // CActorSys adds an Animation when it creates the root; it is reused when present and
        // added otherwise.
        if (avatarRootObj.animation == null)
        {
            mShowPlayAnim = avatarRootObj.AddComponent<Animation>();
        }
        else
        {
            mShowPlayAnim = avatarRootObj.animation;
        }

        AnimationClip playerAnimClip = Resources.Load(cShowPlayerAnimPath) as AnimationClip;

        // The clip is registered under its own name, while ShowPlayer and HidePlayer index
        // "Ava_mov", so the loaded clip must carry that name.
        mShowPlayAnim.AddClip(playerAnimClip, playerAnimClip.name);


        //startshow cam
        mSceneCfg.PlaySumCamAnim(
            EnableInState == EStateType.RoomRhythmSummarize || EnableInState == EStateType.RoomPaPaSum
            );
        CCharacter selfChar = actorSys.GetSelfChar();

        int otherCnt = actorSys.GetOtherActorCnt();
        // The count of others is passed so the scene can choose a clip that fits the group size.
        selfChar.PlayAni(mSceneCfg.GetMainEndShowAnim(selfChar.Gender, otherCnt));

        //stop wing animation
        ActorManagerSysX.StopWingAnimation(selfChar.AvatarModel);


        // Each other character gets its clip by slot index, and its wing animation is stopped as
        // the self character's is.
        for (int i = 0; i < otherCnt; i++)
        {
            CCharacter otherChar = actorSys.GetOtherChar(i);
            otherChar.PlayAni(mSceneCfg.GetOtherEndShowAnim(otherChar.Gender, i, otherCnt));

            //stop wing animation
            ActorManagerSysX.StopWingAnimation(otherChar.AvatarModel);
        }

        return false;
    }

   

    /// <summary>
    /// Speed -1 with time set to the clip length plays it backward: a 2 s clip runs from 2 s down
    /// to 0. HidePlayer starts at 0 with speed 1 and plays forward.
    /// </summary>
    public void ShowPlayer()
    {
        mShowPlayAnim["Ava_mov"].speed = -1;
        mShowPlayAnim["Ava_mov"].time = mShowPlayAnim["Ava_mov"].length;
        mShowPlayAnim.Play("Ava_mov");
    }

    public void HidePlayer()
    {
        mShowPlayAnim["Ava_mov"].speed = 1;
        mShowPlayAnim["Ava_mov"].time = 0;
        mShowPlayAnim.Play("Ava_mov");
    }
    #endregion

    /// <summary>
    /// Same placement as in CMainGameActorSys: world position and rotation come from the main
    /// marker and then from other slot i.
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
}
