/*
 * Chooses a Unity scene from the state this system is enabled in, loads it asynchronously in a
 * coroutine, and raises IsSceneLoaded when it is finished. SysEnter clears the flag. SysEnterCo
 * sets it true at the end whether or not a load was needed, so other code can poll it. When a load
 * does happen, SceneLODSys switches the camera to back-buffer use once the new level is done.
 */
using System.Collections;
using UnityEngine;

public class CSceneLoadSys : CGameSystem
{
    public CSceneLoadSys()
    {
    }

    public bool IsSceneLoaded;

    public override bool SysEnter()
    {
        IsSceneLoaded = false;
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        float fStart = Time.time;
        AsyncOperation op = null;

        string LevelName = string.Empty;

        // The scene comes from EnableInState; states not listed below fall back to the same
        // waiting room as the player-info and main-page states.
        switch (EnableInState)
        {
            case EStateType.PlayerInfo:
            case EStateType.CompositionInfo:
            case EStateType.MainPage:
                LevelName = "voice_waitingroom_01";
                break;

            case EStateType.SoundGamingLearn:
            case EStateType.SoundPrePlayBack:
            case EStateType.SoundGame:
                // Chorus voice selection uses stage_02; every other VoiceSelect value uses
                // stage_03.
                CSelectSongSys Sys = CGameRoot.GetGameSystem<CSelectSongSys>();
                if (Sys.GetVoiceSelect() == VoiceSelect.Chorus)
                {
                    LevelName = "stage_02";
                }
                else
                {
                    LevelName = "stage_03";
                }
                break;
            case EStateType.RhythmLearn:
            case EStateType.RhythmGame:
                // fRand is in [0,1]. Values above 0.6 give stage_08 (about 40%), values above 0.3
                // give stage_01 (about 30%), and the rest give stage_09. For example, 0.45 fails
                // the first test and passes the second, so it picks stage_01.
                float fRand = Random.Range(0, 1f);
                if(fRand > 0.6f)
                    LevelName = "stage_08";
                else if (fRand > 0.3f)
                    LevelName = "stage_01";
                else
                    LevelName = "stage_09";                   
                
                break;
            case EStateType.RoomLoading:
            case EStateType.RoomPaPaLoading:
                // Room states take the file name from the scene stored in
                // RoomSelectSongSys.GameInfo. If no scene was stored, LevelName stays empty and no
                // load happens.
                CRoomSelectSceneRes sceneInfo = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.ResScene;
                if (sceneInfo != null)
                {
                    LevelName = sceneInfo.FileName;
                }
                break;
            case EStateType.Shop:
            case EStateType.GuiderScene:
            case EStateType.ChatSysUI:
            case EStateType.Rank:
            case EStateType.SelectSong:
            case EStateType.RhythmFloorStart:
            case EStateType.SelectFriends:
            case EStateType.RoomHallSys:
                LevelName = "waitingroom_03";
                break;
            case EStateType.RealTimeParty:
                LevelName = "party_test";
                break;
            case EStateType.RoleSelect:
                LevelName = "waitingroom_05";
                break;
            case EStateType.RoomWaitingSys:
                LevelName = "waitingroom_06";
                break;
            default:
                LevelName = "voice_waitingroom_01";
                break;               
        }       

        // Loading is skipped when there is no name or when that level is already loaded.
        // IsSceneLoaded is still set below, so waiters are released either way.
        if (LevelName != string.Empty && LevelName != Application.loadedLevelName)
        {
            Log(ELogLevel.Verbose, ELogTag.SceneLoad, string.Format("LoadStart LevelName: {0} / Application.loadedLevelName: {1}", LevelName, Application.loadedLevelName));
            op = Application.LoadLevelAsync(LevelName);
            // Yields one frame per poll until the async load reports done.
            while (!op.isDone)
            {
                yield return null;
            }

            SceneLODSys sys = CGameRoot.GetGameSystem<SceneLODSys>();
            sys.CameraUseBackBuffer();

            Log(ELogLevel.Verbose, ELogTag.SceneLoad, string.Format("LoadEnd LevelName: {0}", LevelName));
        }

        IsSceneLoaded = true;

        // The duration is measured with Time.time, so it covers every frame spent waiting on the
        // load.
        float fDur = Time.time - fStart;

        Log(ELogLevel.Verbose, ELogTag.SceneLoad, string.Format("Scene Load cost time={0}", fDur.ToString()));

    }

}
