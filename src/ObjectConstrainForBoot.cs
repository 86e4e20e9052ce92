/*
 * Each frame while parentObject is set, this copies the parent's local position to this object for
 * each followed axis, plus positionOffset, and holds unfollowed axes at their starting values. It
 * can also copy the parent's local rotation. Child particle start rotation is taken from
 * parentPtl's Y angle, not parentObject's.
 */
using System;
using UnityEngine;

public class ObjectConstrainForBoot : MonoBehaviour
{
    public GameObject parentObject = null;
    /// <summary>
    /// Only read when rotateParticle is on and parentObject is set; it must be assigned in that
    /// case.
    /// </summary>
    public GameObject parentPtl = null;

    public bool followPositionX = false;
    public bool followPositionY = false;
    public bool followPositionZ = false;
    public bool followRotation = false;
    public bool rotateParticle = false;

    private Vector3 goPosition;
    private Quaternion goRot;

    public Vector3 positionOffset = new Vector3(0.0f, 0.0f, 0.0f);

    void Start()
    {
        // Captured once; unfollowed axes return to these values every frame.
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
                pos.x += positionOffset.x;
            }
            else
            {
                // An unfollowed axis ignores both the parent and the offset.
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
                    // Degrees to radians, e.g. a Y angle of 180 gives about 3.142.
                    pt.startRotation = parentPtl.transform.localRotation.eulerAngles.y * (float) Math.PI/180.0f;
                }
            }
        }
    }
}
