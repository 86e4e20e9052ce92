/*
 * Sets this renderer's material to render queue 2000, Unity's Geometry queue, at start.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;

public class setRenderType : MonoBehaviour {
    protected void Start()
    {
            renderer.material.renderQueue = 2000;
    }
}
