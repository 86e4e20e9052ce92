/*
 * Runs the rhythm game's in-play HUD: score, progress bar, song name, blood bar, pause menu, and
 * the Ready/Go and 3-2-1 countdowns. Button clicks wired in Awake and finished countdowns report
 * outward only through the public delegate fields, each checked for null first. Initial resets
 * score and progress and starts the opening countdown, which hides the mask and calls
 * OnRhythmStart. Continue runs the 3-2-1 countdown, which ends by calling OnContinue. Countdowns
 * are started by name so OnGamePause can stop them by name.
 */
using UnityEngine;
using System.Collections;

public class CRhythmUICtrl : CBaseUICtrl
{
    // inspector
    public UIEventListener BtnPause_Listener;

    public GameObject eff_showtime_text_01;
    public GameObject Num1;
    public GameObject Num2;
    public GameObject Num3;
    public GameObject go;
    public GameObject go_glow;
    public GameObject countEff;
    public GameObject Ready;

    public UISprite PauseMenu;
    public UIEventListener BtnContinue_Listener;
    public UIEventListener BtnReStart_Listener;
    public UIEventListener btnReSel_Listener;

    public UILabel NameLabel;

    public GameObject ReliveNotify;
    public UIEventListener Btn_ReliveOK;
    public UIEventListener Btn_ReliveCancel;
    public UILabel Label_ReliveCnt;

    public GameObject NoReliveNotify;
    public UIEventListener Btn_NoReliveCancel;

    public CBloodBarUICtrl BloodBar;

    public UILabel Score;
    public UISprite Prog;

    public GameObject ProgEffect;
    public GameObject Mask;

    public GameObject Tween_Top;

    public GameObject CondiBg;
    public UILabel FloorCondi;

    // callbacks
    public VoidDelegate OnPause;
    public VoidDelegate OnRestart;
    public VoidDelegate OnReSelectSong;
    public VoidDelegate OnContinue;
    public VoidDelegate OnRhythmStart;


    // attributes

    public float mCountDownSpace = 0.8f;




    public void Initial()
    {
        SetScore(0);
        SetProg(0);

        StartCoroutine("StartCountDownCo");
    }

    /// <summary>
    /// prog is a 0 to 1 fraction, and Mathf.Lerp clamps anything outside it. The bar is anchored at
    /// the left edge (-width / 2) and its width set to the filled length, so a width of 1000 and
    /// prog 0.25 give a fill of 250.
    /// </summary>
    public void SetProg(float prog)
    {
        float width = UIRoot.GetAjustWidth();
        int fill = (int)Mathf.Lerp(0f, width, prog);

        Vector3 pos = Prog.transform.localPosition;
        pos.x = -width / 2;
        Prog.transform.localPosition = pos;

        Prog.width = fill;

        // The progress effect's local x is set to the fill length.
        pos = ProgEffect.transform.localPosition;
        pos.x = fill;
        ProgEffect.transform.localPosition = pos;
    }

    public void SetScore(int score)
    {
        Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.RhythmScore, score);
    }

    public void ShowPauseMenu()
    {
        PauseMenu.gameObject.SetActive(true);
        Mask.SetActive(true);
    }

    void Awake()
    {
        ReliveNotify.SetActive(false);
        NoReliveNotify.SetActive(false);

        BtnPause_Listener.onClick = (GameObject button) =>
        {
            if (OnPause != null)
                OnPause();
        };

        // Restart and reselect hide the menu and the mask at once, whereas Continue keeps the mask
        // up until its countdown ends.
        BtnReStart_Listener.onClick = (GameObject button) =>
        {
            PauseMenu.gameObject.SetActive(false);
            Mask.SetActive(false);
            if (OnRestart != null)
                OnRestart();
        };

        BtnContinue_Listener.onClick = (GameObject button) =>
        {
            PauseMenu.gameObject.SetActive(false);
            StartCoroutine("ContinueCountDownCo");
        };

        btnReSel_Listener.onClick = (GameObject button) =>
        {
            PauseMenu.gameObject.SetActive(false);
            Mask.SetActive(false);
            if (OnReSelectSong != null)
                OnReSelectSong();
        };

        SetScore(0);
        SetProg(0);
    }

    public void ContinueCountDown()
    {
        StartCoroutine("ContinueCountDownCo");
    }

    /// <summary>
    /// Steps are mCountDownSpace seconds apart, so OnContinue comes three intervals after the start
    /// (2.4 s at the default 0.8).
    /// </summary>
    IEnumerator ContinueCountDownCo()
    {
        Num3.SetActive(true);
        PlayAnim(Num3);
        Num3.audio.Play();
        // The effect is switched off and on so its object is re-enabled for each number.
        countEff.SetActive(false);
        countEff.SetActive(true);

        yield return new WaitForSeconds(mCountDownSpace);

        Num2.SetActive(true);
        PlayAnim(Num2);
        countEff.SetActive(false);
        countEff.SetActive(true);

        yield return new WaitForSeconds(mCountDownSpace);

        Num2.SetActive(false);
        Num1.SetActive(true);
        PlayAnim(Num1);
        countEff.SetActive(false);
        countEff.SetActive(true);

        yield return new WaitForSeconds(mCountDownSpace);

        Num1.SetActive(false);
        countEff.SetActive(false);
        // Num3 stays active through the whole countdown and is turned off only here, while Num2 is
        // hidden when Num1 appears.
        Num3.SetActive(false);
        Mask.SetActive(false);

        if (OnContinue != null)
            OnContinue();
    }

    /// <summary>
    /// Shows Ready, then Go, and after two intervals (1.6 s at the default) hides both and the mask
    /// before calling OnRhythmStart.
    /// </summary>
    IEnumerator StartCountDownCo()
    {
        Ready.SetActive(true);
        PlayAnim(Ready);
        Ready.audio.Play();

        yield return new WaitForSeconds(mCountDownSpace);

        go.SetActive(true);
        go_glow.SetActive(true);
        PlayAnim(go);
        PlayAnim(go_glow);
        go.audio.Play();

        yield return new WaitForSeconds(mCountDownSpace);

        Ready.SetActive(false);
        go.SetActive(false);
        go_glow.SetActive(false);
        Mask.SetActive(false);

        if (OnRhythmStart != null)
            OnRhythmStart();
    }

    public void SetSongName(string songName)
    {
        NameLabel.text = songName;
    }

    /// <summary>
    /// Only 3, 2 and 1 are handled, so any other value does nothing; unlike the coroutines, this
    /// never hides a number.
    /// </summary>
    public void ShowCountDown(int num)
    {
        if (num == 3)
        {
            Num3.SetActive(true);
            PlayAnim(Num3);

            countEff.SetActive(false);
            countEff.SetActive(true);

        }
        else if (num == 2)
        {
            Num2.SetActive(true);
            PlayAnim(Num2);

            countEff.SetActive(false);
            countEff.SetActive(true);
        }
        else if (num == 1)
        {
            Num1.SetActive(true);
            PlayAnim(Num1);

            countEff.SetActive(false);
            countEff.SetActive(true);
        }
    }

    /// <summary>
    /// Activates the object and rewinds every animation state in its children to time 0 before
    /// playing, so a replay starts from the beginning.
    /// </summary>
    void PlayAnim(GameObject rootObj)
    {
        Debug.Log("PlayAnim: " + rootObj.name);

        rootObj.SetActive(true);

        foreach (Animation anim in rootObj.GetComponentsInChildren<Animation>())
        {
            foreach (AnimationState state in anim)
            {
                state.time = 0;
            }

            anim.Play();
        }
    }

    public void StartShowTime()
    {
        StartCoroutine(DoShowTimeCo());
    }

    /// <summary>
    /// If eff_showtime_text_01 is unassigned, nothing runs, not even the Tween_Top tween.
    /// </summary>
    IEnumerator DoShowTimeCo()
    {
        if (eff_showtime_text_01 != null)
        {
            eff_showtime_text_01.gameObject.SetActive(true);
            eff_showtime_text_01.audio.Play();

            TweenPosition tweenPos = Tween_Top.GetComponent<TweenPosition>();
            // The tween is set to its end and played in reverse; EndShowTimeCo sets it to 0 and
            // plays it forward, undoing this move.
            tweenPos.tweenFactor = 1;
            tweenPos.PlayReverse();

            yield return new WaitForSeconds(2.0f);

            eff_showtime_text_01.gameObject.SetActive(false);
        }
    }

    public void EndShowTime()
    {
        StartCoroutine(EndShowTimeCo());
    }

    IEnumerator EndShowTimeCo()
    {
        TweenPosition tweenPos = Tween_Top.GetComponent<TweenPosition>();
        tweenPos.tweenFactor = 0;
        tweenPos.PlayForward();

        Num1.SetActive(false);
        Num2.SetActive(false); 
        Num3.SetActive(false);
        countEff.SetActive(false);

        yield return new WaitForSeconds(2.0f);

        go.SetActive(false);
        go_glow.SetActive(false);
    }

    /// <summary>
    /// Stores the rate, adds the current wobble offset and clamps the result to 0..1; a rate of
    /// exactly 1 is shown as 1 with no wobble. Rate 0.5 with an offset of 0.003 shows 0.503.
    /// </summary>
    public void SetLive(float rate)
    {
        mLiveRate = rate;

        float curRate = Mathf.Max(0, Mathf.Min(1, mLiveRate + mLiveRateDelta));

        if (mLiveRate == 1)
        {
            curRate = mLiveRate;
        }

        BloodBar.SetRate(curRate);
    }

    /// <summary>
    /// Speed scales Time.time inside the sine, and length is the wobble's amplitude in bar units.
    /// </summary>
    public float mLiveEffectSpeed = 15;
    public float mLiveEffectLen = 0.005f;

    float mLiveRate;
    float mLiveRateDelta;

    void Update()
    {
        // Only the offset is recomputed each frame; the bar picks it up on the next SetLive call.
        mLiveRateDelta = mLiveEffectLen * Mathf.Sin(Time.time * mLiveEffectSpeed);
    }

    /// <summary>
    /// Stops the Num3 sound and both countdown coroutines; any number or effect already shown stays
    /// as it is.
    /// </summary>
    public void OnGamePause()
    {
        Num3.audio.Stop();
        StopCoroutine("ContinueCountDownCo");
        StopCoroutine("StartCountDownCo");
    }
}
