/*
 * Starts an animation when the trigger fires. With a clip name it either plays that clip outright,
 * stopping the others, or cross-fades into it over fadeLength, depending on startMode, and then
 * applies speed to that clip. With an empty name it plays the default clip, and an object without
 * an Animation component throws.
 */
using UnityEngine;

[AddComponentMenu("Trigger/BeginAni")]
public class CTriExecutorBeginAni : CTriExecutor
{
    public AniClipStartMode startMode;
    public float fadeLength;
    public string clipName = string.Empty;
    public float speed = 1;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        if (animation != null)
        {
            if (clipName != string.Empty)
            {
                if (startMode == AniClipStartMode.Normal)
                {
                    animation.Play(clipName, PlayMode.StopAll);
                }
                else
                {
                    animation.CrossFade(clipName, fadeLength);
                }
                animation[clipName].speed = speed;
            }
            else
            {
                animation.Play();
            }
        }
        else
        {
            throw new System.Exception();
        }
    }
}
