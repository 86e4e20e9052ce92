/*
 * One room entry in the room hall list: room id, lock flag, labels, mode label, VIP badges and
 * four member slots, each with empty, boy, girl and forbidden sprites. Awake resets the entry to
 * its default look: member area shown, every slot showing only its empty sprite, gaming mask
 * hidden, unlocked icon shown and both VIP badges hidden.
 */
using UnityEngine;

public class RoomNodeCtrl : MonoBehaviour
{
    public uint m_uRoomID;
    /// <summary>
    /// Awake does not read this flag; the lock and unlock sprites are set on their own.
    /// </summary>
    public bool m_bLock;
    public UIEventListener m_EL_Spt_Node;
    public UILabel m_Lab_RoomNum;
    public UILabel m_Lab_RoomName;
    public UISprite m_Spt_Lock;
    public UISprite m_Spt_Unlock;

    public UIWidget m_Wgt_Member;
    public UILabel m_label_Mode;
    public UISprite m_Spt_Member1_Empty;
    public UISprite m_Spt_Member1_Boy;
    public UISprite m_Spt_Member1_Girl;
    public UISprite m_Spt_Member1_Forbiden;
    public UISprite m_Spt_Member2_Empty;
    public UISprite m_Spt_Member2_Boy;
    public UISprite m_Spt_Member2_Girl;
    public UISprite m_Spt_Member2_Forbiden;
    public UISprite m_Spt_Member3_Empty;
    public UISprite m_Spt_Member3_Boy;
    public UISprite m_Spt_Member3_Girl;
    public UISprite m_Spt_Member3_Forbiden;
    public UISprite m_Spt_Member4_Empty;
    public UISprite m_Spt_Member4_Boy;
    public UISprite m_Spt_Member4_Girl;
    public UISprite m_Spt_Member4_Forbiden;

    public GameObject m_GamingMask;

    public UISprite m_Spt_SVip;
    public UISprite m_Spt_Vip;
    public UISprite m_Spt_LingWu;
    public UISprite m_Spt_JiGu;

    void Awake()
    {
        m_Wgt_Member.gameObject.SetActive(true);
        // In each slot exactly one of the four sprites is left visible, here the empty one.
        m_Spt_Member1_Empty.gameObject.SetActive(true);
        m_Spt_Member1_Boy.gameObject.SetActive(false);
        m_Spt_Member1_Girl.gameObject.SetActive(false);
        m_Spt_Member1_Forbiden.gameObject.SetActive(false);
        m_Spt_Member2_Empty.gameObject.SetActive(true);
        m_Spt_Member2_Boy.gameObject.SetActive(false);
        m_Spt_Member2_Girl.gameObject.SetActive(false);
        m_Spt_Member2_Forbiden.gameObject.SetActive(false);
        m_Spt_Member3_Empty.gameObject.SetActive(true);
        m_Spt_Member3_Boy.gameObject.SetActive(false);
        m_Spt_Member3_Girl.gameObject.SetActive(false);
        m_Spt_Member3_Forbiden.gameObject.SetActive(false);
        m_Spt_Member4_Empty.gameObject.SetActive(true);
        m_Spt_Member4_Boy.gameObject.SetActive(false);
        m_Spt_Member4_Girl.gameObject.SetActive(false);
        m_Spt_Member4_Forbiden.gameObject.SetActive(false);

        m_GamingMask.gameObject.SetActive(false);

        m_Spt_Lock.gameObject.SetActive(false);
        m_Spt_Unlock.gameObject.SetActive(true);
        // The LingWu and JiGu sprites are not touched here, so they keep their prefab state.
        m_Spt_SVip.gameObject.SetActive(false);
        m_Spt_Vip.gameObject.SetActive(false);
    }
}
