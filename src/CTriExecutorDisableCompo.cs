/*
 * Switches off one component on this object when triggered, looked up by the string name of
 * compoName. A Renderer or a Behaviour is disabled, while a missing component, any other component
 * type, or None leaves everything unchanged.
 */
using UnityEngine;

[AddComponentMenu("Trigger/DisableCompo")]
public class CTriExecutorDisableCompo : CTriExecutor
{
    public ECompoName compoName;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        if (compoName != ECompoName.None)
        {
            Component compo = gameObject.GetComponent(compoName.ToString());
            if (compo == null) return;

            Renderer renderer = compo as Renderer;
            if (renderer != null) renderer.enabled = false;
            Behaviour behaviour = compo as Behaviour;
            if (behaviour != null) behaviour.enabled = false;
        }
    }
}
