/*
 * Holds references to bone transforms and a title anchor. In the editor it draws a small green
 * sphere at mTitleBase raised by mTitleHeightDelta, marking that point.
 */
using UnityEngine;


public class SkeletonCtrl : MonoBehaviour
{
    public Transform mTitleBase;
    public float mTitleHeightDelta;
    public Transform mCenter;

    public Transform m_bBack;
    public Transform m_bBoot;
    public Transform m_bFace;
    public Transform m_bHand_r;
    public Transform m_bHead;
    public Transform m_bTail;
    public Transform m_bHairRoot;

    public Transform m_bBootRoom;

    private void OnDrawGizmos()
    {
        if (mTitleBase != null)
        {
            Gizmos.color = Color.green;
            var pos = mTitleBase.position;
            pos.y += mTitleHeightDelta;
            // The sphere radius is 0.02 world units.
            Gizmos.DrawSphere(pos, 0.02f);
        }
    }
}
