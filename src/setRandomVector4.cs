/*
 * Every shinningFreqency seconds, gives each material that has a _NosieMap property a new random
 * _RandomVector4, and sets _NosieCol to either the fixed noiseColor or a random color.
 */
using UnityEngine;

public class setRandomVector4 : MonoBehaviour {

	public bool randomColor = false;

	private float timeDetect;
	public float shinningFreqency = 0.02f;
	public Color noiseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    void Update()
    {

        // Time builds up until it reaches the threshold, and the frame that does so only updates
        // and resets, so each interval lasts the threshold plus about one frame.
        if (timeDetect < shinningFreqency)
        {
            timeDetect += Time.deltaTime;
            return;
        }
        else
        {
            Vector4 v4 = new Vector4(Random.value, Random.value, Random.value, 1);

            foreach (Material var in renderer.materials)
            {
                if (var.HasProperty("_NosieMap"))
                {
                    var.SetVector("_RandomVector4", v4);
                }
                if (!randomColor)
                {
                    if (var.HasProperty("_NosieMap"))
                    {
                        var.SetColor("_NosieCol", noiseColor);
                    }
                }
                else
                {
                    // A new random color is drawn for each material.
                    Color randomCol = new Color(Random.value, Random.value, Random.value, 1);
                    if (var.HasProperty("_NosieMap"))
                    {
                        var.SetColor("_NosieCol", randomCol);
                    }
                }
            }

            timeDetect = 0.0f;
        }

    }
}
