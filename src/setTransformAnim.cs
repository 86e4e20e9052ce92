/*
 * Loops the local position through positions, holding each entry for its durationTimes seconds;
 * positions needs at least as many entries as durationTimes.
 */
using UnityEngine;

[AddComponentMenu("Tools/setTransformAnim")]
public class setTransformAnim : MonoBehaviour {

    float startTime=0;

    public float[] durationTimes;
    int idx;
    public Vector3[] positions;
	
	void Start () {
        startTime=Time.time;
	}
	
	// Update is called once per frame
	protected void Update () {

        if (idx < durationTimes.Length)
        {
            if ((Time.time - startTime) < durationTimes[idx])
            {
                transform.localPosition = positions[idx];
            }
            else
            {
                // Adding the duration, rather than resetting to the current time, keeps the
                // schedule from drifting.
                startTime += durationTimes[idx];
                idx++;
            }
        }
        else {
            idx = 0;
        }

	}

}
