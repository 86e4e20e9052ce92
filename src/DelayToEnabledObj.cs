/*
 * After delayTime seconds, it activates this object and all its children, then restarts any animTX
 * timer below. After a further lastTime seconds it deactivates them all again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 给定一个时间到激活隐藏的物体
/// </summary>
public class DelayToEnabledObj : MonoBehaviour {

    public float delayTime; //延迟时间

    private float startTime ;
    private float stampTime;//创建对象到激活的时间
    private animTX ani;

    public float lastTime = 20f;
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delayTime);
        // Passing true includes inactive children, which are the ones to show.
        Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>(true);
        
        foreach (Transform t in trans)
        {
            t.gameObject.SetActive(true);
        }
        animTX ani = this.gameObject.GetComponentInChildren<animTX>();
        if (ani != null)
        {
            ani.theTime = Time.time;
        }
        stampTime = Time.time;

        // With the default of 20 seconds, the whole hierarchy, this object included, is hidden
        // after that.
        yield return new WaitForSeconds(lastTime);
        Transform[] trans01 = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trans01)
        {
            t.gameObject.SetActive(false);
        }
    }
}
