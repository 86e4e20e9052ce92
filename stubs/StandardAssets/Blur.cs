// Stand-in for the Standard Assets blur image effect: holds the blur size that scene code sets; nothing is rendered here.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public float blurSize = 3.0f;
}
