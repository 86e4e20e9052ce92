/*
 * Runs the opening show before a play state. On entry it places the player's own character and
 * each other actor at the scene's marked positions and starts each one's opening clip. It also
 * plays applause and the scene's effect and camera. After the own character's clip length it plays
 * a shared swing clip on everyone, then switches from the current opening state to its matching
 * play state. Every step reads the scene config fetched in SysEnter.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

/// <summary>
/// 按照位置预加载开场动作
/// 然后播放音乐和拍手
/// 拍手完成就跳转
/// </summary>
public class CBeginShow : CGameSystem
{
    /// <summary>
    /// Scene config of the current scene, set in SysEnter; the coroutine and every helper read it,
    /// so none of them may run before SysEnter.
    /// </summary>
    private SceneCfg mSceneCfg;

    public override bool SysEnter()
    {
        mSceneCfg = SceneCfg.GetCurSceneCfg();
        if (mSceneCfg == null)
        {
            // Without a scene config there are no positions or clips to use, so entering fails
            // with an exception before the coroutine starts.
            throw new Exception();
        }

        // StartCoroutine runs the coroutine synchronously up to its first yield. So actors are
        // placed and animated, and audio, effect and camera are started, before BeginMC is called
        // below.
        StartCoroutine(StartBeginShow());

        mSceneCfg.BeginMC();
        return false;
    }

    IEnumerator StartBeginShow()
    {
        SetActorPos();
        // The wait below uses only the own character's clip length; the other actors' clips are
        // not measured.
        float totalTime = SetActorAnim();
        // Each run adds another AudioSource to this object for the applause clip.
        AudioSource audio=  gameObject.AddComponent<AudioSource>();
        audio.clip = (AudioClip)Resources.Load("Audio/鼓掌", typeof(AudioClip));
        audio.Play();
        mSceneCfg.PlayBeginShowEffect();
        mSceneCfg.PlayBeginShowCamera();

        yield return new WaitForSeconds(totalTime);
        PlaySwingAnim();

        // The state is read once, so every comparison below sees the state from before any switch;
        // a state not listed leaves the game where it is.
        EStateType WithInState = CGameRoot.CurState;
        if (WithInState == EStateType.RhythmBeginShow)
        {
            CGameRoot.SwitchToState(EStateType.RhythmPlay);
        }
        if (WithInState == EStateType.RoomPaPaBeginShow)
        {
            CGameRoot.SwitchToState(EStateType.RoomPaPaPlay);
        }
        else if (WithInState == EStateType.SoundBeginShow)
        {
            CGameRoot.SwitchToState(EStateType.SoundPlay);
        }
        else if (WithInState == EStateType.SoundPlayBackBeginShow)
        {
            CGameRoot.SwitchToState(EStateType.SoundPlayBack);
        }
        else if (WithInState == EStateType.RoomBeginShow)
        {
            CGameRoot.SwitchToState(EStateType.RoomRhythmPlay);
        }
    }


    public void PlaySwingAnim()
    {
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        CCharacter selfActor = actorSys.GetSelfChar();
        int otherCnt = actorSys.GetOtherActorCnt();
        // The own character and every other actor get this same fixed swing clip.
        const string AniResPath = "animation/Anilibrary/swing/100bpm/8/swing_100bpm_8_001";
        selfActor.PlayAni(AniResPath);
        for (int i = 0; i < otherCnt; ++i)
        {
            CCharacter otherActor = actorSys.GetOtherChar(i);
            otherActor.PlayAni(AniResPath);
        }
    }

    void SetActorPos()
    {
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        CCharacter selfActor=actorSys.GetSelfChar();
        // The own character copies both the position and the rotation of the main player's marker
        // object.
        Transform mainPos = mSceneCfg.GetMainPlayer().GetActorPosObj().transform;
        selfActor.transform.position = mainPos.position;
        selfActor.transform.rotation = mainPos.rotation;

        int otherCnt = actorSys.GetOtherActorCnt();
        for(int i=0;i<otherCnt;++i )
        {
            CCharacter otherActor= actorSys.GetOtherChar(i);
            // Other actor i goes to the scene's other-player slot i, so the scene must have at
            // least as many slots as there are other actors.
            Transform otherPos = mSceneCfg.GetOtherPlayerInfo(i).GetActorPosObj().transform;
            otherActor.transform.position = otherPos.position;
            otherActor.transform.rotation = otherPos.rotation;
        }
    }

    float SetActorAnim()
    {
        CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
        CCharacter selfActor = actorSys.GetSelfChar();
        int otherCnt = actorSys.GetOtherActorCnt();
        // The chosen clip path depends on the actor's gender and on how many other actors there
        // are.
        string mainPlayerAniPath = mSceneCfg.GetMainPlayer()
            .m_BeginShowClipX.GetCurAnimPath(
                true, selfActor.Gender, otherCnt);

        selfActor.PlayAni(mainPlayerAniPath);
        // The animation state is looked up by the path's last segment; a path ending in "/clip01"
        // gives "clip01", so the loaded clip must carry that name.
        string fileName = Path.GetFileName(mainPlayerAniPath);
        float totalTime = selfActor.AvatarModel.animation[fileName].length;
        for (int i = 0; i < otherCnt; ++i )
        {
            CCharacter otherActor = actorSys.GetOtherChar(i);
            string curPlayerAniPath = mSceneCfg.GetOtherPlayerInfo(i)
                            .m_BeginShowClipX.GetCurAnimPath(
                            true, otherActor.Gender, otherCnt);
    
            otherActor.PlayAni(curPlayerAniPath);       
        }
        return totalTime;
    }
}
