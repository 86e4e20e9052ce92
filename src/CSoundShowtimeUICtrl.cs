/*
 * Plays a countdown overlay that shows the number objects 3, 2 and 1 in turn, restarting their
 * animations and a shared count effect for each one. ContinueCountDown runs the whole timed
 * sequence and then calls OnContinue, while ShowCountDown shows a single number for a caller that
 * keeps its own clock. StartShowTime shows the show-time text for 2 s, and EndShowTime hides the
 * countdown objects 2 s after it is called. OnGamePause stops the two countdown coroutines that
 * were started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSoundShowtimeUICtrl: MonoBehaviour
{
    public GameObject eff_showtime_text_01;

    public GameObject Num1;
    public GameObject Num2;
    public GameObject Num3;

    public GameObject go;
    public GameObject go_glow;

    /// <summary>
    /// Seconds each number stays up in ContinueCountDownCo; at 0.8 the three steps take 2.4 s
    /// before OnContinue runs.
    /// </summary>
    public float mCountDownSpace = 0.8f;

    public GameObject Ready;
    public GameObject dang;
    public GameObject countEff;
    public GameObject Mask;

    public VoidDelegate OnContinue;
    public void Initial()
    {
        // Started by name so that OnGamePause can stop it with StopCoroutine(string), which only
        // finds coroutines that were started by name.
        StartCoroutine("StartCountDownCo");
    }

    void Awake()
    {
        
    }
    public void ContinueCountDown()
    {
        StartCoroutine("ContinueCountDownCo");            
    }
	
    private IEnumerator ContinueCountDownCo()
    {
        Num3.SetActive(true);
        PlayAnim(Num3);

        // Only the 3 plays its sound; OnGamePause stops this same source.
        Num3.audio.Play();
        // Turning countEff off and then on re-enables it, so whatever it starts on enable begins
        // again for each number.
        countEff.SetActive(false);
        countEff.SetActive(true);

        yield return new WaitForSeconds(mCountDownSpace);
        Num3.SetActive(false);
			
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
        countEff.SetActive(false);
        Num1.SetActive(false);
        // Mask is hidden only when the whole sequence finishes; a run stopped by OnGamePause
        // leaves it showing.
        Mask.SetActive(false);

        if (OnContinue != null)
            OnContinue();
    }

    private IEnumerator StartCountDownCo()
    {
        yield return null;

        dang.audio.Play();
    }

    public void ShowCountDown(int num)
    {
        // Values other than 3, 2 or 1 do nothing, and numbers shown earlier are not hidden here;
        // EndShowTimeCo hides them.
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

    void PlayAnim(GameObject rootObj)
    {
        // The root is activated first because GetComponentsInChildren skips inactive objects by
        // default. Each state is then rewound to time 0 before Play, so a number shown again
        // starts from its first frame.
        rootObj.SetActive(true);

        float longestClimpTime = 0;
        Animation[] animList = rootObj.GetComponentsInChildren<Animation>();
        foreach (Animation anim in animList)
        {
            foreach (AnimationState state in anim)
            {
                state.time = 0;
                if (longestClimpTime < state.length)
                {
                    longestClimpTime = state.length;
                }
            }

            anim.Play();
        }
    }

    public void StartShowTime()
    {
        StartCoroutine(DoShowTimeCo());
    }

    IEnumerator DoShowTimeCo()
    {
        if (eff_showtime_text_01 != null)
        {
            eff_showtime_text_01.gameObject.SetActive(true);
            eff_showtime_text_01.audio.Play();

            yield return new WaitForSeconds(2);

            eff_showtime_text_01.gameObject.SetActive(false);
        }
    }
    public void EndShowTime()
    {
        StartCoroutine(EndShowTimeCo());
    }

    IEnumerator EndShowTimeCo()
    {
        // After the 2 s delay this hides go, go_glow, the count effect and all three numbers,
        // whatever the countdown left showing.
        yield return new WaitForSeconds(2);

        go.SetActive(false);
        go_glow.SetActive(false);
        countEff.SetActive(false);
        Num1.SetActive(false);
        Num2.SetActive(false);
        Num3.SetActive(false);
    }
    
    public float mLiveEffectSpeed = 15f;
    public float mLiveEffectLen = 0.005f;
	
    private float mLiveRate;
    private float mLiveRateDelta;
	
    void Update()
    {
        mLiveRateDelta = mLiveEffectLen * Mathf.Sin(Time.time * mLiveEffectSpeed);
    }

    public void OnGamePause()
    {
        Num3.audio.Stop();

        StopCoroutine("ContinueCountDownCo");
        StopCoroutine("StartCountDownCo");
    }
    public void ShowPauseMenu()
    {
    }
}
