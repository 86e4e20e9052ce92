/*
 * Each time it is enabled, it can first set its material colour to transparent black. It then
 * plays its Animation once, delayTime seconds later.
 */
using UnityEngine;

/// <summary>
/// 动画延迟播放
/// </summary>
public class DelayToPlayAnim : MonoBehaviour
{
    public float delayTime;//延迟时间
    public bool mainColorToBlack;//设定动画主贴图到的颜色

    private float startTime;
    private bool played;
    void OnEnable()
    {
        startTime = Time.time;
        played = false;
        // renderer.material gives this renderer its own material instance, so shared users stay
        // unchanged.
        if (mainColorToBlack && renderer)
        {
            Color c = Color.black;
            c.a = 0;
            
            if (renderer.material.HasProperty("_Color"))
            {
                renderer.material.SetColor("_Color", c);
            }
            if (renderer.material.HasProperty("_TintColor"))
            {
                renderer.material.SetColor("_TintColor", c);
            }
        }
    }
	// Update is called once per frame
	void Update () 
    {
        // played is reset in OnEnable, so re-enabling plays the animation again after a new delay.
        if (!played && startTime + delayTime <= Time.time)
        {            
           played = true;
           animation.Play();
        }
	}
}
