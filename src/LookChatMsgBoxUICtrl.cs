/*
 * Sets up the chat message box view. In the room waiting state it shows a close button and a dark
 * backdrop; elsewhere it shows the player's own model and a return button. Both buttons act
 * through SingleChatSys.
 */
using UnityEngine;

public class LookChatMsgBoxUICtrl : MonoBehaviour
{
	public UIButton	m_ReturnClick;
	public InfiniteListPopulator	m_InfiniteList;
	public UILabel	m_TitleLabel;
	private ShowOnePlayer m_ShowOnePlayer;
	public GameObject m_BtnClose;
	public UIEventListener	m_BtnCloseClick;
	public GameObject m_BlackObj; 

	[HideInInspector]
	private bool m_bInRoom;

	/// <summary>
	/// The close button and backdrop are always in the opposite state to the return button.
	/// </summary>
	public void ShowInRoom(bool bInRoom)
	{
		m_bInRoom = bInRoom;
		if ( bInRoom )
		{
			m_BtnClose.SetActive(true);
			m_BlackObj.SetActive(true);
			m_ReturnClick.gameObject.SetActive(false);
		}
		else
		{
			m_BtnClose.SetActive(false);
			m_BlackObj.SetActive(false);
			m_ReturnClick.gameObject.SetActive(true);
		}
	}

	void Start ()
	{
		EventDelegate.Set(m_ReturnClick.onClick, OnReturnClick);

		if (CGameRoot.CurState != EStateType.RoomWaitingSys )
		{
			// Reuses the component if it already exists instead of adding a second one.
			if( m_ShowOnePlayer == null )
			{
				m_ShowOnePlayer = this.gameObject.AddComponent<ShowOnePlayer>();
			}

			PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
			m_ShowOnePlayer.ShowPlayer(pSys.self.id);

			ShowInRoom(false);
		}
		else
		{
			ShowInRoom(true);
		}

		// The close listener is optional and is wired only when it is assigned.
		if ( m_BtnCloseClick )
		{
			m_BtnCloseClick.onClick = CloseUI;
		}
	}

	void CloseUI(GameObject go)
	{
		SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
		singleChatSys.CloseAllUI();
	}

	/// <summary>
	/// Closes this box first, then reopens the chat box screen.
	/// </summary>
	void OnReturnClick()
	{
		SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
		singleChatSys.CloseLookChatBoxMsg();
		singleChatSys.ShowChatBoxUI(LookChatSys.RetUIType.RetUIType_ChatBox);
	}
}
