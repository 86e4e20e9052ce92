/*
 * Component that keeps a CTriggerData reference in mData for its GameObject.
 */
using UnityEngine;

public class CTriggerCtrl : MonoBehaviour
{
    public CTriggerData mData;

    public void UpdateObjByData()
    {
    }
}
