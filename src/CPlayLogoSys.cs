/*
 * Plays the logo sequence at startup. SysEnter instantiates the logo UI prefab and starts the
 * video, and SysEnterCo holds entry until the video-end callback sets mPlayEnd. WaitToSwitchCo
 * separately waits for the root to report the Initial state, then switches to PreLoad and destroys
 * the UI through Hide. Both flags are reset on every enter.
 */
using System.Collections;
using UnityEngine;

public class CPlayLogoSys : CGameSystem
{
    private string UILogoSeqFrame { get { return "UI/Login/RalreVioLogoUI"; } }
    private GameObject m_SeqframeUI = null;
    private CLogoSeqframeUICtrl mUICtrl;

    public override void SysInitial()
    {
        base.SysInitial();
        // Subscribed once at initialization, so the Initial state is recorded whenever it arrives,
        // not only while the logo is playing.
        CGameRoot.OnPostStateChange += new DGameStateChangeEventHandler(CGameRoot_OnPostStateChange);
        mGUIBugHelper = gameObject.AddComponent<OnGUIBugHelper>();
    }


    OnGUIBugHelper mGUIBugHelper;
    bool mStateInitialed = false;
    bool mPlayEnd = false;
    void CGameRoot_OnPostStateChange(EStateType newState, EStateType oldState)
    {
        if (newState == EStateType.Initial)
        {
            mStateInitialed = true;
        }
    }

    public override bool SysEnter()
    {
        mStateInitialed = false;
        mPlayEnd = false;
        //init    
        GameObject obj = Resources.Load(UILogoSeqFrame) as GameObject;
        m_SeqframeUI = Object.Instantiate(obj) as GameObject;
        // Kept alive across scene loads so the logo stays on screen until Hide destroys it.
        Object.DontDestroyOnLoad(m_SeqframeUI);
        mUICtrl = m_SeqframeUI.GetComponent<CLogoSeqframeUICtrl>();
        mUICtrl.PlayLogoVideo();
        mUICtrl.OnEndPlayLogoVideo = () =>
        {
            mPlayEnd = true;
        };

        StartCoroutine(WaitToSwitchCo());
        return true;
    }


    public override IEnumerator SysEnterCo()
    {
        while (mPlayEnd == false)
            yield return null;
    }

    IEnumerator WaitToSwitchCo()
    {
        // Polls once per frame; the state switch waits on the root reaching Initial, not on the
        // video finishing.
        while (mStateInitialed == false)
        {
            yield return null;
        }
        CGameRoot.SwitchToState(EStateType.PreLoad);
        Hide();
    }

    public void Hide()
    {
        // Releases the texture through the controller before the object holding it is destroyed,
        // and only then drops the reference.
        mUICtrl.ReleaseTexture();
        Object.DestroyObject(m_SeqframeUI);
        mUICtrl = null;
    }
}
