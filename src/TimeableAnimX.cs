/*
 * Plays one assigned clip, m_CurAnimationClip, under its own name and adds it to the Animation the
 * first time it is missing. Once CGameRoot is initialised and a CTimeMgr exists, this registers
 * with it, and it unregisters on destroy. Play and the CurTime setter move the clip to a given
 * time at full weight, and Pause stops all playback. Play and Pause also pass an animation index
 * to and from an emotionControl child. That child's XML asset is reloaded only when the clip name
 * changes.
 */
using System.Collections;
using UnityEngine;

public class TimeableAnimX : MonoBehaviour, ITimingable
{
    /// <summary>
    /// The current animation clip that this component should play.
    /// </summary>
    public AnimationClip m_CurAnimationClip = null;


    public float CurTime
    {
        get { return mCurTime; }
        set
        {
            mCurTime = value;
            // m_CurAnimationClip must be assigned before either CurTime or Play is used.
            AnimationState aniState = animation[m_CurAnimationClip.name];
            if (aniState == null)
            {
               
                // Adding the clip under its own name makes the lookup below succeed, so any clip
                // can be played without being listed on the Animation.
                animation.AddClip(m_CurAnimationClip, m_CurAnimationClip.name);
                aniState = animation[m_CurAnimationClip.name];
            }

            aniState.enabled = true;
            aniState.weight = 1.0f;
            // Speed is 0 while paused, so setting CurTime only seeks and holds that frame.
            aniState.speed = (mPlaying ? 1 : 0);
            aniState.time = mCurTime;

            animation.Play(m_CurAnimationClip.name);
        }
    }

    public void Play(float curTime)
    {
        AnimationState aniState = animation[m_CurAnimationClip.name];
        if (aniState == null)
        {
            animation.AddClip(m_CurAnimationClip, m_CurAnimationClip.name);
            aniState = animation[m_CurAnimationClip.name];
        }

        mPlaying = true;
        mCurTime = curTime;

        aniState.enabled = true;
        aniState.weight = 1.0f;
        aniState.speed = 1;
        aniState.time = mCurTime;

        animation.Play(m_CurAnimationClip.name);

        string uuid = m_CurAnimationClip.name;
        string animname = "animation/EmotionXml/" + uuid;

        var control = gameObject.GetComponentInChildren<emotionControl>() as emotionControl;
        if (control)
        {
            // Switching to a different clip name loads that clip's XML and restarts the index at
            // 0; the same clip resumes the animId saved by Pause.
            if (uuid != m_LastAnimstring)
            {
                m_LastAnimstring = uuid;
                animId = 0;
                TextAsset textasset = Resources.Load(animname) as TextAsset;
                control.SetXMLFile(textasset);
            }
            control.animId = animId;
        }
    }

    public void Pause()
    {
        mPlaying = false;
        // Stops every clip on the Animation, not only the current one.
        animation.Stop();

        var control = gameObject.GetComponentInChildren<emotionControl>() as emotionControl;
        if (control)
        {
            // Saves the control's index for the next Play, then sets it to -1.
            animId = control.animId;
            control.animId = -1;
        }
    }


    IEnumerator Start()
    {
        while (!CGameRoot.IsInitialed)
        {
            yield return null;
        }

        var timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        // Retried once per frame until the system exists, so registration happens exactly once.
        while (timeMgr == null)
        {
            yield return null;
            timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        }

        timeMgr.RegisterTimingable(this);
    }

    void OnDestroy()
    {
        var timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        if (timeMgr != null)
            timeMgr.UnRegisterTimingable(this);
    }

    private int animId = 0;

    //record the current time and speed
    private float mCurTime = 0.0f;

    //the flag of playing or pausing
    private bool mPlaying = false;

    private string m_LastAnimstring = string.Empty;

}
