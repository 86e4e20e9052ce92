/*
 * Holds two effect objects and an index; its Start and Update are empty.
 */
using UnityEngine;

public class CRoomAvatarPosControl : MonoBehaviour
{
    public GameObject mShowEffect;
    public GameObject mHideStopEffect;
    public int mIdx = 0;

    void Start()
    {

    }

    void Update()
    {
    }
}
