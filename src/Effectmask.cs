/*
 * Makes this object follow an attached target every frame. Setting AttachObj caches the target's
 * transform and name, and Update fills any cache still empty, such as when m_AttachObj is assigned
 * in the inspector. For a target named "Bip001", only its x and z are followed, and this object
 * keeps its own height and rotation. For any other target, full position and rotation are copied.
 */
using UnityEngine;

public class Effectmask : MonoBehaviour
{

    public  GameObject m_AttachObj;

    private Transform mMyTrans;
    private Transform mAttachTrans;
    private string mAttachName;

    public GameObject AttachObj
    {
        get
        {
            return m_AttachObj;
        }
        set
        {
            m_AttachObj = value;
            if(m_AttachObj != null)
            {
                mAttachTrans = m_AttachObj.transform;
                mAttachName = m_AttachObj.name;
            }
        }
    }

    void Update()
    {
        if(m_AttachObj == null)
        {
            return;
        }
        if(mMyTrans == null)
        {
            mMyTrans = transform;
        }
        if(mAttachTrans == null)
        {
            mAttachTrans = m_AttachObj.transform;
        }

        if(mAttachName == null)
        {
            mAttachName = m_AttachObj.name;
        }

        if (mAttachName == "Bip001")
        {
            mMyTrans.position = new Vector3(mAttachTrans.position.x, mMyTrans.position.y, mAttachTrans.position.z);
        }
        else
        {
            mMyTrans.position = mAttachTrans.position;
            mMyTrans.rotation = mAttachTrans.rotation;
        }
    }

}
