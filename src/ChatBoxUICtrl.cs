/*
 * Controls the chat box screen in one of two layouts. In the room-waiting state it shows a close
 * button and backdrop. Elsewhere it shows a return button and adds a ShowOnePlayer that displays
 * the local player. Close asks SingleChatSys to close the box, and return switches game state
 * according to m_RetUIType, which the caller sets beforehand.
 */
using UnityEngine;
public class ChatBoxUICtrl : MonoBehaviour
{
    public UIEventListener m_ClearAllListClick;
    public UIButton m_ReturnClick;
    public InfiniteListPopulator m_InfiniteList;
    private ShowOnePlayer m_ShowOnePlayer;
    public GameObject m_BtnClose;
    public UIEventListener m_BtnCloseClick;
    public GameObject m_BlackObj;


    [HideInInspector]
    private bool m_bInRoom = false;
    [HideInInspector]
    public LookChatSys.RetUIType m_RetUIType = LookChatSys.RetUIType.RetUIType_None;

    public void ShowInRoom(bool bInRoom)
    {
        m_bInRoom = bInRoom;
        if (bInRoom)
        {
            m_BtnClose.SetActive( true);
            m_BlackObj.SetActive( true);
            m_ReturnClick.gameObject.SetActive(false);

        }
        else
        {
            m_BtnClose.SetActive(false);
            m_BlackObj.SetActive(false);
            m_ReturnClick.gameObject.SetActive(true);
        }
    }

    #region Unity lifecycle

    private void Start()
    {
        // EventDelegate.Set replaces any handlers already on the button rather than adding one.
        EventDelegate.Set(m_ReturnClick.onClick, OnReturnClick);
        if (CGameRoot.CurState != EStateType.RoomWaitingSys)
        {
            if (m_ShowOnePlayer == null)
            {
                m_ShowOnePlayer = gameObject.AddComponent<ShowOnePlayer>();
            }
            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
            m_ShowOnePlayer.ShowPlayer(playerSys.self.id);
            ShowInRoom(false);
        }
        else
        {
            ShowInRoom(true);
        }
        if (m_BtnCloseClick)
        {
            m_BtnCloseClick.onClick = CloseUI;
        }

    }

    #endregion
    private void CloseUI(GameObject go)
    {
        SingleChatSys singleChatSys= CGameRoot.GetGameSystem<SingleChatSys>();
        singleChatSys.CloseChatBoxUI();
        
    }
    private void OnReturnClick()
    {
        if(m_RetUIType == LookChatSys.RetUIType.RetUIType_Room)
        {
            CGameRoot.SwitchToState(EStateType.RoomHallSys);
        }
        else if(m_RetUIType == LookChatSys.RetUIType.RetUIType_PlayerInfo)
        {
            NewPersonalInfoSys newPersonalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
            // The target player is set to the local player before switching, so the info page
            // opens on them.
            newPersonalInfoSys.m_currentState.playerID = playerSys.self.id;
            
            CGameRoot.SwitchToState(EStateType.PlayerInfo);
        }
        else
        {
            CGameRoot.SwitchToState(EStateType.MainPage);
        }
    }

}
