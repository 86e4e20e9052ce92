using UnityEngine;

/// <summary>
/// Invite button that shares an invite image through MSDK.
/// </summary>
public class InviteItemUICtrl : MonoBehaviour
{
    public UIEventListener mInviteEventListener;
    // Use this for initialization
    void Start()
    {
        mInviteEventListener.onClick = (
            (GameObject go) =>
            {
                MSDK.Instance.ShareStruct(2, EShareTag.SEND_INVITE, CGameRoot.GetGameSystem<CResourceSys>().GetUnVerResPath("voc_Share.jpg"), MSDK.TargetUrl);
            }
        );
    }

    // Update is called once per frame
    void Update()
    {
    }
}
