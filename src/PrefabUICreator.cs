/*
 * On Awake, instantiates the prefab as a child, anchors it to this widget with zero offsets, and
 * shifts the child's depths by this widget's depth. If either object lacks a UIWidget, it logs a
 * warning and stops.
 */
using UnityEngine;

public class PrefabUICreator : MonoBehaviour
{
    public GameObject prefab;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        UIWidget widget = GetComponent<UIWidget>();

        if (widget == null)
        {
            Debug.LogWarning("Parent widget no found.");

            return;
        }

        GameObject par = NGUITools.AddChild(gameObject, prefab);

        UIWidget sub = par.GetComponent<UIWidget>();

        if (sub == null)
        {
            Debug.LogWarning("Widget no found.");

            // At this point the child has already been added and remains unanchored.
            return;
        }

        sub.SetAnchor(gameObject, 0, 0, 0, 0);

        NGUITools.AdjustDepth(par, widget.depth); 
    }

    // Update is called once per frame
    void Update()
    {
    }
}
