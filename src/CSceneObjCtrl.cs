/*
 * Marks a scene object with a type and two anchor transforms. Pos is the world position of
 * mPosTrans. FacingDir is the vector from that position to mFacingPosTrans; it is not normalized,
 * so its length equals the distance between the two anchors. Editor gizmos draw each anchor that
 * is assigned.
 */
using UnityEngine;

public class CSceneObjCtrl : MonoBehaviour
{
    public ESceneObjType mType;

    public Transform mPosTrans;
    public Transform mFacingPosTrans;

    public Vector3 Pos
    {
        get
        {
            return mPosTrans.position;
        }
    }

    public Vector3 FacingDir
    {
        get
        {
            // Anchors at (0,0,0) and (0,0,2) give (0,0,2), not a unit vector.
            return mFacingPosTrans.position - mPosTrans.position;
        }
    }

    void OnDrawGizmos()
    {
        if (mPosTrans != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(mPosTrans.position, 0.2f);
        }

        if (mFacingPosTrans != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(mFacingPosTrans.position, 0.2f);   
        }
    }
}
