/*
 * Base MonoBehaviour for controls, giving them an overridable OnMove hook that does nothing.
 */
using UnityEngine;

public class CBaseCtrl : MonoBehaviour
{
    public virtual void OnMove()
    {
    }
}
