/*
 * Each LateUpdate, moves this object onto the avatar head transform and turns it to face the main
 * camera. The camera transform is cached once a main camera exists.
 */
using UnityEngine;

//控制3D相对2D头像的物体移动，以及广告牌特效
public class HeadSceneCtrl : MonoBehaviour {
    public Transform mAvatarHeadTrans;
    private Transform mCameraTrans;

	void LateUpdate () 
    {
        if (mAvatarHeadTrans != null)
        {
            transform.position = mAvatarHeadTrans.position;
        }

        if (mCameraTrans == null && Camera.main != null)
        {
            mCameraTrans = Camera.main.transform;
        }
        if (mCameraTrans != null)
        {
            transform.LookAt(mCameraTrans, Vector3.up);
        }
	}
}
