/*
 * Sets this renderer's material render queue to queue at start, then gives shared material i the
 * value queues[i] for as many slots as both arrays have; nothing changes if queues is null.
 */
using UnityEngine;

[RequireComponent(typeof (Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    //子模型队序

    //子模型
    public int[] queues;
    public int queue = 1;

    protected void Start()
    {
        if (!renderer || !renderer.material || queues == null)
        {
            return;
        }

        renderer.material.renderQueue = queue;
        for (int i = 0; i < queues.Length && i < renderer.sharedMaterials.Length; ++i)
        {
            renderer.sharedMaterials[i].renderQueue = queues[i];
        }
    }
}
