/*
 * Room hall screen that holds references to the room list, the line list and the create, enter and
 * find room dialogs. Awake hides the line, create and enter frames, while the find frame keeps its
 * prefab state. CreateItem instantiates the room node prefab from Resources under the room grid,
 * and CreateTest adds ten of them, lays them out and scrolls to the top. SetStopInvite shows or
 * hides the stop-invite toggle mark.
 */
using UnityEngine;

public class RoomHallCtrl : CBaseUICtrl
{
    const string strRoomNodePrefabPath = "UI/RoomHall/RoomNode";

    public UIButton m_Btn_Return;

    public UIEventListener m_EL_Btn_Line;
    public UILabel m_Lab_Line;
    public UIEventListener m_EL_Btn_Refresh;
    public UIEventListener m_EL_Btn_SearchRoom;
    public UIEventListener m_EL_Btn_CreateRoom;
    public UIEventListener m_EL_Btn_QuickStart;
    public UIEventListener m_EL_Btn_StopInvite;
    public GameObject m_Toggle_StopInvite;
    public UIScrollView m_SV_RoomList;
    public UIGrid m_Grid_RoomList;

    public UISprite m_Spt_LineFrame;
    public UIEventListener m_EL_LineClose;
    public UIGrid m_Grid_LineList;
    public UIEventListener m_EL_LineMask;
    public UIScrollView m_SV_RoomLineList;

    public UISprite m_Spt_CreateRoomFrame;
    public UIEventListener m_EL_CreateRoomClose;
    public UIEventListener m_EL_CreateRoomConfirm;
    public UIEventListener m_EL_CreateRoomCancel;
    public UILabel m_Lab_CreateRoomName;
    public UILabel m_Lab_CreateRoomPassword;

    public UISprite m_Spt_EnterRoomFrame;
    public UIEventListener m_EL_EnterRoomClose;
    public UIEventListener m_EL_EnterRoomConfirm;
    public UIEventListener m_EL_EnterRoomCancel;
    public UILabel m_Lab_EnterRoomID;
    public UILabel m_Lab_EnterRoomPassword;
    public UIEventListener m_EL_EnterRoomMask;

    public UILabel m_label_RoomName;

    public UISprite m_Spt_FindRoomFrame;
    public UIEventListener m_EL_FindRoomClose;
    public UIEventListener m_EL_FindRoomConfirm;
    public UIEventListener m_EL_FindRoomCancel;
    public UILabel m_Lab_FindRoomNum;
    public UIEventListener m_EL_FindRoomMask;

    void Awake()
    {
        m_Spt_LineFrame.gameObject.SetActive(false);
        m_Spt_CreateRoomFrame.gameObject.SetActive(false);
        m_Spt_EnterRoomFrame.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    void CreateTest()
    {
        for (int i = 0; i < 10; i++)
            CreateItem();

        m_Grid_RoomList.Reposition();

        // The grid is repositioned before the scroll and reset so the list bounds include the new
        // items.
        StartCoroutine(UIListAssist.ScrollTop(m_Grid_RoomList, 0));
        m_SV_RoomList.ResetPosition();
    }

    /// <summary>
    /// Loads the prefab from Resources on each call and parents the new node under the room grid;
    /// the RoomNodeCtrl and UISprite lookups are not used further.
    /// </summary>
    void CreateItem()
    {
        GameObject prefab = Resources.Load(strRoomNodePrefabPath, typeof(GameObject)) as GameObject;
        GameObject obj = (GameObject)GameObject.Instantiate(prefab);
        UISprite spt = obj.GetComponent<UISprite>();
        RoomNodeCtrl room = obj.GetComponent<RoomNodeCtrl>();

        // Setting parent keeps the world transform, so the local position, scale and rotation are
        // reset afterwards for the grid to lay the node out from a known state.
        obj.transform.parent = m_Grid_RoomList.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
    }
    public void SetStopInvite(bool tf)
    {
        m_Toggle_StopInvite.SetActive(tf);
    }
}
