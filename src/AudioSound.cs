/*
 * Base audio player contract with inert defaults: getters report zero, false or null, and setters
 * and actions do nothing. Subclasses override what they support, and m_Songtype holds the channel
 * type that identifies their sound.
 */
using UnityEngine;

public class AudioSound
{
    protected VOC_SongType m_Songtype;

    public virtual AudioClip clip
    {
        get { return null; }
        set { }
    }

    public virtual float Length
    {
        get { return 0f; }
    }

    public virtual float time
    {
        get { return 0f; }
        set { }
    }

    public virtual bool mute
    {
        get { return false; }
        set { }
    }

    public virtual bool isPlaying
    {
        get { return false; }
    }

    public virtual bool hasSound
    {
        get { return false; }
    }

    /// <summary>
    /// Calling these on the base class has no effect, so any subclass that does not override one
    /// silently does nothing for that call.
    /// </summary>
    public virtual void Load(string filename, AudioClip clip = null)
    {

    }

    public virtual void SetAudio(CTrackDataLoader dataloader)
    {

    }

    public virtual void Play()
    {

    }

    public virtual void Stop()
    {

    }

    public virtual void UnloadAssets()
    {

    }

    public virtual void Pause()
    { }


    public virtual void SaveRecord(string filename)
    {
    }

    public virtual void PlayBack(AudioMicrophone micSnd)
    {
    }

    public virtual void PlayBegin()
    { }

    public virtual bool IsPlayBegin()
    {
        return false;
    }
}
