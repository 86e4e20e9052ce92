/*
 * Plays a show clip followed by a general clip when triggered. In Normal mode the show clip
 * replaces everything and the general clip is queued to start once other clips complete. The other
 * mode only cross-fades into the show clip over fadeLength and queues nothing. Both clips get the
 * same speed. If either name is empty the default clip plays, and an object without an Animation
 * component throws.
 */
using UnityEngine;

[AddComponentMenu("Trigger/InsertAni")]
public class CTriExecutorInsertAni : CTriExecutor
{
    public AniClipStartMode startMode;
    public float fadeLength;
    public string showClipName = string.Empty;
    public string generalClipName = string.Empty;
    public float speed = 1;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        if (animation != null)
        {
            if (showClipName != string.Empty && generalClipName != string.Empty)
            {
                if (startMode == AniClipStartMode.Normal)
                {
                    animation.Play(showClipName, PlayMode.StopAll);
                    animation.PlayQueued(generalClipName, QueueMode.CompleteOthers);
                }
                else
                {
                    animation.CrossFade(showClipName, fadeLength);                    
                }
                animation[showClipName].speed = speed;
                animation[generalClipName].speed = speed;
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
