/*
 * Drives a screen overlay through two animation clips. With ischangescreen set, the object
 * destroys itself once screen_black is within 0.1 s of its end; otherwise, when isscencecam is
 * set, raising iscloseUI plays screen_wtroom forward and raising isopenUI plays it backward, each
 * flag being cleared after one use. blackbg freezes that clip at its start and deactivates the
 * closeobj entries.
 */
using UnityEngine;

public class blackscreen : MonoBehaviour {

    public Texture2D overlayTexture;
    public float progress = 0;
	public bool ischangescreen=true;

    public bool isscencecam = false;

    public bool isopenUI = false;
    public bool iscloseUI = false;
    public GameObject[] closeobj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(ischangescreen){
			float nowaniTime = this.animation["screen_black"].time;
			float aniLength = this.animation["screen_black"].length;
			if (nowaniTime >= aniLength - 0.1f)
			{
                Destroy(this.gameObject);
			}
		}
        else if (isscencecam)
        {

                if (iscloseUI)
                {
                    this.animation["screen_wtroom"].speed = 1;
                    this.animation.Play("screen_wtroom");
                    iscloseUI = false;
                }
                if (isopenUI)
                {
                    // Starting at the clip's end lets speed -1 run it backward over its full
                    // length.
                    this.animation["screen_wtroom"].time = this.animation["screen_wtroom"].length;
                    this.animation["screen_wtroom"].speed = -1;
                    this.animation.Play("screen_wtroom");
                    isopenUI = false;
                }

        }

	}

    void blackbg()
    {
        this.animation["screen_wtroom"].time = 0;
        this.animation["screen_wtroom"].speed = 0;
        if (closeobj != null)
        {
            int length = closeobj.Length;
            if (length > 0)
            {
                foreach (GameObject obj in closeobj)
                {
                    // Null slots in closeobj are skipped.
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                }
            }
        }
    }
}
