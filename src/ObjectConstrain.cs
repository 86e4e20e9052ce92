/*
 * Each frame while parentObject is set, this copies the parent's local position to this object for
 * each followed axis and adds positionOffset. Axes that are not followed stay at the local
 * position captured in Start. It can also copy the parent's local rotation, and set the start
 * rotation of child particle systems from the parent's Y angle.
 */
using System;
using UnityEngine;

[AddComponentMenu("Tools/Object Constrain")]
public class ObjectConstrain : MonoBehaviour
{
    public GameObject parentObject = null;

    public bool followPositionX = false;
    public bool followPositionY = false;
    public bool followPositionZ = false;
    public bool followRotation = false;
    public bool rotateParticle = false;

    private Vector3 goPosition;
    private Quaternion goRot;

    public Vector3 positionOffset = new Vector3(0.0f, 0.0f, 0.0f);

    void Start ()
	{
	    // Captured once here; every unfollowed axis is pinned to these values on each frame.
	    goPosition = transform.localPosition;
        goRot = transform.localRotation;

	}

    private ParticleSystem[] pts;
    protected void Update()
    {
        if (parentObject)
        {
            Vector3 pos = parentObject.transform.localPosition;

            if (followPositionX)
            {
                // A followed axis takes the parent's value plus the offset, e.g. parent x 2 and
                // offset 0.5 give 2.5.
                pos.x += positionOffset.x;
            }
            else
            {
                pos.x = goPosition.x;
            }

            if (followPositionY)
            {
                pos.y += positionOffset.y;
            }
            else
            {
                pos.y = goPosition.y;
            }

            if (followPositionZ)
            {
                pos.z += positionOffset.z;
            }
            else
            {
                pos.z = goPosition.z;
            }

            transform.localPosition = pos;

            if (followRotation)
            {
                transform.localRotation = parentObject.transform.localRotation;
            }

            if (rotateParticle)
            {
                pts = GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem pt in pts)
                {
                    // Converts the parent's Y Euler angle from degrees to radians, e.g. 90 gives
                    // about 1.571.
                    pt.startRotation = parentObject.transform.localRotation.eulerAngles.y * (float) Math.PI/180.0f;
                }
            }
        }
    }
}
