/*
 * Registers with the CTimeMgr game system once CGameRoot is initialised and that system exists,
 * and unregisters on destroy. Play and the CurTime setter move every animation state to a given
 * time at full weight; Pause stops playback. Play and Pause also pass an animation index to and
 * from an emotionControl child.
 */
using System.Collections;
using UnityEngine;

public class TimeableAnim : MonoBehaviour, ITimingable
{
    public float CurTime
    {
        get { return mCurTime; }
        set
        {
            mCurTime = value;
            foreach (AnimationState aniState in animation)
            {
                aniState.enabled = true;
                aniState.weight = 1.0f;
                // Speed is 0 while paused, so setting CurTime then holds the pose at that time.
                aniState.speed = (mPlaying ? 1 : 0);
                aniState.time = mCurTime;
            }
            animation.Play();
        }
    }

    public void Play(float curTime)
    {
        mPlaying = true;
        mCurTime = curTime;

        foreach (AnimationState aniState in animation)
        {
            aniState.enabled = true;
            aniState.weight = 1.0f;
            aniState.speed = 1;
            aniState.time = mCurTime;
        }
        animation.Play();

        // The XML asset is looked up under a fixed folder by the default clip's name.
        string uuid = animation.clip.name;
        string animname = "animation/EmotionXml/" + uuid;

        var control = gameObject.GetComponentInChildren<emotionControl>() as emotionControl;
        if (control)
        {
            // The XML is reloaded and the saved index reset to 0 only when the clip name changes;
            // replaying the same clip restores the animId saved by Pause.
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
        // Polls once per frame until the system is available, then registers exactly once.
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
