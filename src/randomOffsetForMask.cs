/*
 * After deplayTime counts down, moves the _AlphaTex x offset to a random cell every spaceTime
 * seconds, with tiling set so the alpha cells line up with the main texture's grid.
 */
using UnityEngine;

public class randomOffsetForMask : MonoBehaviour {
    public float MainTexX_Grids;
    public float AlphaX_Grids;

    public float deplayTime=0;

	//timespan
    public float spaceTime;

    float m=1;
    float o = 1;

    Vector2 v = new Vector2(0, 0);

    float tempTime=0;

	// Use this for initialization
	void Start () {
        // For example, 8 main grids and 4 alpha grids give tiling 2 and a cell width o of 0.25.
        m = MainTexX_Grids / AlphaX_Grids;
        o = 1/AlphaX_Grids;
        renderer.material.SetTextureScale("_AlphaTex", new Vector2(m, 1));
	}
	
	// Update is called once per frame
	void Update () {
        if (deplayTime <= 0)
        {
            if (tempTime <= 0)
            {
                v.x = Mathf.FloorToInt(Random.value * AlphaX_Grids) * o;
                renderer.material.SetTextureOffset("_AlphaTex", v);
                tempTime = spaceTime;
            }
            else
            {
                tempTime -= Time.deltaTime;
            }
        }
        else
        {
            deplayTime -= Time.deltaTime;
        }
	}
}
