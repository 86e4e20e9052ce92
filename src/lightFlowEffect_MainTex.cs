/*
 * Same stepped offset animation as lightFlowEffect, but applied to _MainTex, with the step taken
 * from the inspector offset field instead of from texture tiling.
 */
using UnityEngine;

public class lightFlowEffect_MainTex : MonoBehaviour {
	
	public float deplayTime=0;

	public Vector2 speed = new Vector2(1,1);
	Vector2 speed_in = new Vector2(1, 1);
	Vector2 speed_dir = new Vector2(1, 1);

	public Vector2 offset = new Vector2(0, 0);
	
	Vector2 v = new Vector2(0, 0);
	Vector2 tilling1 = new Vector2(1, 1);
	Vector2 tilling2 = new Vector2(1, 1);
	// Use this for initialization
	void Start () {
		// offset is entered as jumps per cycle and turned into a step size here, so 4 becomes
		// 0.25; an axis set to 0 is left at 0.
		if(offset.x != 0)
		offset.x=1/offset.x;
		if(offset.y != 0)
		offset.y=1/offset.y;
	}
	
	// Update is called once per frame
	void Update () {
		if (deplayTime <= 0)
		{
			if (speed.x != 0)
			{
				speed_dir.x = speed.x / Mathf.Abs(speed.x);
				if (speed_in.x <= 0)
				{
					if (speed_dir.x < 0)
					{
						// Negative speed moves the offset up and positive speed moves it down,
						// each wrapping to 0 or 1 at the limits.
						v.x += offset.x;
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
			
			renderer.material.SetTextureOffset("_MainTex", v);
		}
		else
		{
			deplayTime-=Time.deltaTime;
		}
	}
}
