/*
 * Drives a one-to-one chat window: the follow toggle, return navigation and close button, and
 * sending on submit. Start decides once whether it runs in room mode, which shows the close button
 * and black overlay and hides the return button. updateAttentionInfo stores the player shown,
 * displays that player through ShowOnePlayer outside room mode, and rewrites the follow label. The
 * attention click then reads that label back to decide whether to follow or unfollow.
 */
using UnityEngine;
public class SingleChatUICtrl : MonoBehaviour
{
    public UIEventListener m_SendMsg;
    public InfiniteListPopulator m_InfiniteList;
    public UIInput m_SendMsgText;
    public UILabel m_PlayerNameText;
    public UIEventListener m_AttentionCLick;
    public UIButton m_ReturnClick;
    public GameObject m_AttentionSprite;
    public GameObject m_UnAttentionSprite;
    public UILabel m_attentionLabel;
	public GameObject m_BtnClose;
	public UIEventListener m_BtnCloseClick;
	public GameObject m_BlackObj;

	/// <summary>
	/// Set by ShowInRoom and read by updateAttentionInfo to skip ShowOnePlayer while in a room.
	/// </summary>
	[HideInInspector]
	private bool m_bInRoom = false;

    /// <summary>
    /// Invoked directly by TextBox_OnSubmit, so it must be assigned before the input can be
    /// submitted.
    /// </summary>
    public VoidDelegate OnSendMsg;

    /// <summary>
    /// This stays 0 until updateAttentionInfo runs, and the follow requests ignore 0.
    /// </summary>
    ulong m_curPlayerID = 0;

	public void ShowInRoom(bool bInRoom)
	{
		m_bInRoom = bInRoom;
		if (bInRoom){
			m_BtnClose.SetActive(true);
			m_BlackObj.SetActive(true);
            m_ReturnClick.gameObject.SetActive(false);
		}
		else{
			m_BtnClose.SetActive(false);
			m_BlackObj.SetActive(false);
            m_ReturnClick.gameObject.SetActive(true);
		}
	}

    void Start()
    {
        m_SendMsgText.value = string.Empty;

        if (m_AttentionCLick)
        {
            //关注
            m_AttentionCLick.onClick = OnAttentionClick;
        }

        if (m_ReturnClick)
        {
            EventDelegate.Set(m_ReturnClick.onClick, OnReturnClick);
        }

		if (m_BtnCloseClick)
		{
			m_BtnCloseClick.onClick = CloseUI;
		}
		// Room mode is fixed from the game state at Start; a later ShowInRoom call can change it.
		if (CGameRoot.CurState != EStateType.RoomWaitingSys)
		{
			ShowInRoom(false);
		}
		else
		{
			ShowInRoom(true);
		}
    }

	private void CloseUI(GameObject go)
	{
		SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
		singleChatSys.CloseSingChatUI();
	}

	private ShowOnePlayer m_ShowOnePlayer;
	[HideInInspector]
	public LookChatSys.RetUIType m_RetUIType = LookChatSys.RetUIType.RetUIType_None;

    void OnAttentionClick(GameObject go)
    {
        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys != null)
        {
            // The label text doubles as the follow state. It matches the string
            // updateAttentionInfo writes in its followed branch, so the click unfollows; any other
            // text follows.
            if (m_attentionLabel.text.CompareTo("已是好友") == 0)
            {
                NetRequest_UnFollowBtn(m_curPlayerID);
            }
            else
            {
                NetRequest_FollowBtn(m_curPlayerID);
            }            
        }
    }
    /// <summary>
    /// 取消关注
    /// </summary>
    /// <param name="id"></param>
    public void NetRequest_UnFollowBtn(ulong id)
    {
        // Because id is ulong, this check only rejects 0.
        if (id <= 0)
        {
            return;
        }
        var req = new csproto.CSMsgReqBody();
        req.construct(csproto.csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);//请求取消关注
        req.stUnFollowPlayer.ullPlayerGID = id;
        // Unfollow is sent through CNetSys, while follow goes through CReConnectSys together with
        // its response id.
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(req, csproto.csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);
    }

    public void NetRequest_FollowBtn(ulong id)
    {
        if (id <= 0)
        {
            return;
        }
        var req = new csproto.CSMsgReqBody();
        req.construct(csproto.csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER);
        req.stFollowPlayer.ullPlayerGID = id;
        CGameRoot.GetGameSystem<CReConnectSys>().SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER, req, csproto.csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, null);
    }

    void OnReturnClick()
    {
        SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
		// All chat UI is closed before navigating back to the screen recorded in m_RetUIType.
		singleChatSys.CloseAllUI();
		if (m_RetUIType == LookChatSys.RetUIType.RetUIType_ChatBox)
		{
			singleChatSys.ShowChatBoxUI(LookChatSys.RetUIType.RetUIType_ChatBox);
		}
		else if(m_RetUIType == LookChatSys.RetUIType.RetUIType_Room)
		{
            CGameRoot.SwitchToState(EStateType.RoomHallSys); 
        }
	    else if(m_RetUIType == LookChatSys.RetUIType.RetUIType_PlayerInfo)
	    {
            NewPersonalInfoSys newPersonalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            // The player id is stored on the info system before the state switch, so the page
            // opens on this player.
            newPersonalInfoSys.m_currentState.playerID = m_curPlayerID;
            CGameRoot.SwitchToState(EStateType.PlayerInfo);
	    }
		else
		{
			// None and any unlisted value fall back to the main page.
			CGameRoot.SwitchToState(EStateType.MainPage);
		}
    }
    /// <summary>
    /// 点击好友接受返回消息后更新好友
    /// </summary>
    public void updateAttentionInfoByMsg()
    {
        // Refreshes after the server reply; it does nothing before any player has been set.
        if (m_curPlayerID > 0)
        {
            updateAttentionInfo(m_curPlayerID);
        }
    }
    /// <summary>
    /// 聊天中是否为好友处理
    /// </summary>
    /// <param name="curPlayerId"></param>
	public void updateAttentionInfo(ulong curPlayerId)
	{
        if (!m_bInRoom)
        {
            if (m_ShowOnePlayer == null)
            {
                m_ShowOnePlayer = gameObject.AddComponent<ShowOnePlayer>();
            }
            m_ShowOnePlayer.ShowPlayer(curPlayerId);
        }
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys != null)
		{
			if (playerSys.self.id == curPlayerId)
			{
				// The follow button is hidden when chatting with oneself.
				m_AttentionCLick.gameObject.SetActive(false);
			}
			else
			{
				m_AttentionCLick.gameObject.SetActive(true);
			}
	        m_curPlayerID = curPlayerId;
			bool bFollow = false;
			// The player counts as followed only if the PlayerSys entry for this id is contained
			// in its fans list.
			if (playerSys.fans.Contains(playerSys.GetPlayer(curPlayerId)))
	        {
	            bFollow = true;
	        }
			if(bFollow)
	        {
	            m_attentionLabel.text = "已是好友";
	            m_AttentionSprite.SetActive(true);
	            m_UnAttentionSprite.SetActive(false);
	        }
	        else
	        {
	            m_attentionLabel.text = "加好友";
	            m_AttentionSprite.SetActive(false);
	            m_UnAttentionSprite.SetActive(true);
	        }
		}
	}

    public void TextBox_OnSubmit()
    {
        OnSendMsg.Invoke();
    }
}
