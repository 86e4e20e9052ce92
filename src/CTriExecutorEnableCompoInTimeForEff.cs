/*
 * Enables a named component on trigger, moves this object under the go object horizontally, and
 * disables the component again after time seconds. timer holds the remaining seconds, with
 * negative meaning idle. OnTrigger starts the countdown and Update runs it down by frame time, so
 * a new trigger restarts it from the full time. The move happens only when the component was
 * found.
 */
using UnityEngine;

[AddComponentMenu("Trigger/EnableCompoInTimeForEff")]
public class CTriExecutorEnableCompoInTimeForEff : CTriExecutor
{
    public ECompoName compoName;
    public GameObject go;
    public float time;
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

            if (go != null)
            {
                Vector3 temp = go.transform.position;
                // Only x and z come from go and this object keeps its own height: go at (3,0,7)
                // with this at (0,2,0) gives (3,2,7).
                transform.position = new Vector3(temp.x, transform.position.y, temp.z);
            }
        }
    }

    /// <summary>
    /// Counts down like the other timed executors; once below zero it disables the component and
    /// parks timer at -1.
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
