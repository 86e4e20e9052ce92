/*
 * After deplayTime counts down, steps the _AlphaTex offset in discrete jumps: on each axis with
 * nonzero speed, a jump happens every |speed| seconds, moves by the alpha-to-main tiling ratio and
 * wraps into 0 to 1, and the sign of speed picks the direction.
 */
using UnityEngine;

public class lightFlowEffect : MonoBehaviour {

    public float deplayTime=0;

    public Vector2 speed = new Vector2(1,1);
    Vector2 speed_in = new Vector2(1, 1);
    Vector2 speed_dir = new Vector2(1, 1);

    Vector2 offset = new Vector2(0, 0);

    Vector2 v = new Vector2(0, 0);
    Vector2 tilling1 = new Vector2(1, 1);
    Vector2 tilling2 = new Vector2(1, 1);
	// Use this for initialization
	void Start () {
        tilling1 = renderer.material.GetTextureScale("_MainTex");
        tilling2 = renderer.material.GetTextureScale("_AlphaTex");

        // Step size per axis; for example, main tiling 1 and alpha tiling 0.25 give steps of 0.25.
        offset.x = tilling2.x / tilling1.x;
        offset.y = tilling2.y / tilling1.y;
	}
	
	// Update is called once per frame
	void Update () {
	if (deplayTime <= 0)
	{
        if (speed.x != 0)
        {
            speed_dir.x = speed.x / Mathf.Abs(speed.x);
            // speed_in counts down to the next jump and starts at 1, so the first jump comes after
            // one second whatever speed is.
            if (speed_in.x <= 0)
            {
                if (speed_dir.x < 0)
                {
                    v.x += offset.x;
                    // Wrapping sets exactly 0 or 1 instead of carrying the remainder: 0.9 plus
                    // 0.25 becomes 0, not 0.15.
                    if (v.x >= 1)
                        v.x = 0;
                }
                else
                {
                    v.x -= offset.x;
                    if (v.x <= 0)
                        v.x = 1;
                }
                speed_in.x = Mathf.Abs(speed.x);
            }
            else
            {
                speed_in.x -= Time.deltaTime;
            }
        }
        if (speed.y != 0)
        {
            speed_dir.y = speed.y / Mathf.Abs(speed.y);
            if (speed_in.y <= 0)
            {
                if (speed_dir.y < 0)
                {
                    v.y += offset.y;
                    if (v.y >= 1)
                        v.y = 0;
                }
                else
                {
                    v.y -= offset.y;
                    if (v.y <= 0)
                        v.y = 1;
                }
                speed_in.y = Mathf.Abs(speed.y);
            }
            else
            {
                speed_in.y -= Time.deltaTime;
            }
        }
            
		renderer.material.SetTextureOffset("_AlphaTex", v);
	}
		else
		{
			deplayTime-=Time.deltaTime;
		}
	}
}
