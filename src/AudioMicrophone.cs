/*
 * Base microphone type with inert defaults: no clip, a log line on start, nothing on stop and a
 * pitch of -1.
 */
using UnityEngine;

public class AudioMicrophone
{
    public virtual AudioClip Clip
    {
        get { return null; }
    }

    public virtual void StartRecord(int timelen)
    {
        Debug.Log("audio record");
    }

    public virtual void StopRecord()
    {
    }

    public virtual int GetPitch()
    {
        return -1;
    }
}
