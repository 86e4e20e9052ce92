/*
 * Sets the global quality level to Simple and skin blending to four bones when started.
 */
using UnityEngine;

public class Projectsetting : MonoBehaviour
{
	// Use this for initialization
    public void Start()
    {
        QualitySettings.currentLevel = QualityLevel.Simple;
        QualitySettings.blendWeights = BlendWeights.FourBones;
    }
}
