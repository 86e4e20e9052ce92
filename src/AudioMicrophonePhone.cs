/*
 * Microphone backed by the platform layer: construction initialises the platform bridge, start,
 * stop and pitch forward to it, and the clip is always null.
 */
using UnityEngine;

class AudioMicrophonePhone : AudioMicrophone
{
    public AudioMicrophonePhone(GameObject gameObject)
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.Init();
    }

    public override void StartRecord(int timelen)
    {
        // The requested duration is not passed on; recording runs until StopRecord is called.
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallBeginRecord();
    }

    public override void StopRecord()
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallEndRecord();
    }

    public override AudioClip Clip
    {
        get { return null; }
    }

    public override int GetPitch()
    {
        return CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallGetPitch();
    }
}
