using UnityEngine;

/// <summary>
/// Effect animation whose start time (theTime) is set when its object is activated.
/// </summary>
public class animTX : MonoBehaviour
{
    public float theTime;
}
