/*
 * Enables a named component on trigger and disables it again after time seconds. timer holds the
 * remaining seconds, and a negative value means idle. OnTrigger starts the countdown and Update
 * runs it down by frame time. Triggering again while counting restarts the countdown from the full
 * time.
 */
using UnityEngine;

[AddComponentMenu("Trigger/EnableCompoInTime")]
public class CTriExecutorEnableCompoInTime : CTriExecutor
{
    public ECompoName compoName;
    public float time;
    /// <summary>
    /// Negative means no countdown is running, so Update does nothing until a trigger sets it.
    /// </summary>
    private float timer = -1f;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        if (compoName != ECompoName.None && gameObject != null)
        {
            Component compo = gameObject.GetComponent(compoName.ToString());
            if (compo == null) return;

            Renderer renderer = compo as Renderer;
            if (renderer != null) renderer.enabled = true;
            Behaviour behaviour = compo as Behaviour;
            if (behaviour != null) behaviour.enabled = true;

            timer = time;
        }
    }

    /// <summary>
    /// With time 0.5 at 60 frames per second, about 30 frames pass before timer drops below zero.
    /// The component is then looked up again and disabled, and timer returns to -1. A time of 0
    /// disables it on the next Update, and a negative time leaves it enabled.
    /// </summary>
    void Update()
    {
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                if (compoName != ECompoName.None && gameObject != null)
                {
                    Component compo = gameObject.GetComponent(compoName.ToString());
                    if (compo != null)
                    {
                        Renderer renderer = compo as Renderer;
                        if (renderer != null) renderer.enabled = false;
                        Behaviour behaviour = compo as Behaviour;
                        if (behaviour != null) behaviour.enabled = false;
                        
                    }
                }
                timer = -1;
            }
        }
    }
}
