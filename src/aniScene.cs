/*
 * animQueuedPlay plays the Animation component's clips one after another with timed gaps;
 * goToAndPlay loads levelID on space or any touch; mainController, on the first space or touch
 * only, hides the tip text, plays its audio clip and loads level 1 once the clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class animQueuedPlay : MonoBehaviour
{
    List<string> aniNames = new List<string>();
    public float DelayTime;
	public float animSpeed=1.0f;
	public float[] animPlayingTime;
	int animCnt = 0;
	int animIdx = 0;
	float theTime;
	int mPlayingTimeLen = 0;
    void Start()
    {
        aniNames.Clear();
		foreach (AnimationState state in animation)
        {
			state.speed =animSpeed;
            aniNames.Add(state.name);
        }
        animCnt = aniNames.Count;
		mPlayingTimeLen = animPlayingTime.Length;
        theTime = Time.time;
    }

    void OnEnable()
    {
        // Re-enabling restarts at the first clip, with DelayTime still holding the last gap
        // assigned.
        theTime = Time.time;
        animIdx = 0;
    }

    void Update()
    {
        // After each play, DelayTime becomes the gap before the next clip: that clip's
        // animPlayingTime entry, or 0.2 s past the array's end; with {1.5}, clip two starts 1.5 s
        // after clip one and clip three 0.2 s later.
        if ((Time.time - theTime >= DelayTime) && (animIdx < animCnt) && (animCnt >= 1))
        {
            animation.Play(aniNames[animIdx]);
			if(animIdx < mPlayingTimeLen)
			{
				DelayTime = animPlayingTime[animIdx];
			}
			else
			{
				DelayTime = 0.2f;
			}
            theTime = Time.time;
            animIdx++;
        }
    }
}


public class goToAndPlay : MonoBehaviour
{
    public int levelID;

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            Application.LoadLevel(levelID);
        }
        if (Input.touchCount > 0)
        {
            Application.LoadLevel(levelID);
        }
    }
}

public class mainController : MonoBehaviour
{

    public bool audioPlay = false;

    bool beginPlay = false;

    public GameObject tipsObject;

    int touchCnt = 0;

    bool playEnd = false;



    void Update()
    {
        if (Input.GetKeyDown("space")&&touchCnt==0)
        {
            beginPlay = true;
            touchCnt++;
        }
        if (Input.touchCount > 0&&touchCnt==0)
        {
            beginPlay = true;
            touchCnt++;
        }
        if (playEnd)
        {
            Application.LoadLevel(1);
        }
        if (beginPlay)
        {
            beginPlay = false;
            tipsObject.guiText.enabled = false;
            // Without an AudioSource, or with audioPlay off, playEnd is never set and no level
            // loads.
            if ((gameObject.audio) != null&&audioPlay)
            {
                audio.Play();
                StartCoroutine(WaitAndLoad(audio.clip.length));
            }


        }
    }
    IEnumerator WaitAndLoad(float theTime)
    {
        yield return new WaitForSeconds(theTime);
        playEnd = true;
    }

}
