/*
 * Plays this object's AudioSource once, delayTime seconds after start.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 延迟播放音效
/// </summary>
public class DelayToPlayAudio : MonoBehaviour {

    public float delayTime;
    private float startTime ;
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delayTime);
        gameObject.audio.Play();
    }
}
