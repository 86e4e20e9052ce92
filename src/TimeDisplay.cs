using UnityEngine;

// This script should be attached to a gui text in the scene 

[AddComponentMenu("Tools/TimeDisplay")]
public class TimeDisplay : MonoBehaviour
{
    private float thetime = 0;

    protected void Update()
    {
        // Counts scaled time since this component started updating, shown to one decimal.
        thetime += Time.deltaTime;
        string format = System.String.Format("Elapsed Time: {0:F1}s", thetime);
        guiText.text = format;
        guiText.material.color = Color.gray;
    }
}
