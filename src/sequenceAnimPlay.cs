/*
 * At start, removes every clip on the Animation component and adds the animations array under the
 * names newAnim0, newAnim1 and so on; on the first space press or touch, if animPlay is set,
 * queues them to play in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class sequenceAnimPlay : MonoBehaviour {

    public bool animPlay=false;

    public AnimationClip[] animations;
    public int[] animDelayTime;

    bool beginPlay=false;

    int touchCnt = 0;

    List<string> aniNames = new List<string>();
    List<string> newAnims=new List<string>();
	// Use this for initialization
	void Start () {
        foreach (AnimationState state in animation)
        {

            aniNames.Add(state.name);
        }
        foreach (string aniName in aniNames)
        {
            animation.RemoveClip(animation[aniName].clip);
        }
        for (int i = 0; i < animations.Length; i++)
        {
            string newAnim = "newAnim" + i;
            newAnims.Add(newAnim);
            // Sets the clip's last frame: its full length in frames, or animDelayTime seconds
            // times the frame rate when that is positive, so 2 at 30 fps gives 60; animDelayTime
            // needs an entry for each animation.
            int clipLength = (int)(animations[i].length * animations[i].frameRate);
            if (animDelayTime[i] > 0)
            {
                clipLength = (int)(animDelayTime[i] * animations[i].frameRate);
            }
            animation.AddClip(animations[i], newAnim, 0, clipLength);
        }
	}
	
	// Update is called once per frame
	void Update () {
        PlayController();
	}
    void PlayController()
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
        if (beginPlay)
        {
            if (animPlay)
            {
                for (int i = 0; i < newAnims.Count;i++ )
                {
                    Debug.Log(newAnims[i]);
                    // PlayQueued's default mode waits for the other clips to finish, so the clips
                    // run back to back.
                    animation.PlayQueued(newAnims[i]);
                }
            }
            beginPlay = false;
        }
    }
}
