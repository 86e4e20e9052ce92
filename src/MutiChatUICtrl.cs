/*
 * Drives a chat panel that has a small and a large layout, each held in a ControlInfo, and shows
 * only one of them at a time. Start wires the same handlers into both layouts, and the handlers
 * act through GetCurControlInfo, so whichever layout m_bLarge selects receives every change. Typed
 * text ends up in m_SendRealInput, the field a send reads. Sending, layout refresh and channel
 * switching are handed to the OnSendMsg, OnRefeshUI and ChangeChannelClick delegates.
 */
using UnityEngine;

public class MutiChatUICtrl : MonoBehaviour
{
    /// <summary>
    /// Scene references for one layout of the panel, set in the inspector; the component keeps one
    /// instance for the small layout and one for the large.
    /// </summary>
    [System.Serializable]
    public class ControlInfo
    {
        public InfiniteListPopulator m_TopInfiniteList;
        public InfiniteListPopulator m_InfiniteList;

        public UIInput m_SendInputText;
        public UIEventListener m_SendInputClick;

        public GameObject m_LargerRectObj;
        public UIEventListener m_LargerUIClick;

        public GameObject m_ParentObj;

        public bool m_bFirst;
        public bool m_bFirstLaba;

        public GameObject m_Menu;
        public GameObject m_InInputUIObj;

        public UIEventListener m_ChangeChannelClick;
        public UIEventListener m_SendClick;
        public UIEventListener m_SendCancel;
        public UILabel m_ChatChannelLabal;
        public UIInput m_SendRealInput;
        public UIEventListener m_SendRealInputClick;


        public UISprite m_BackSprite;
        public UISprite m_TopBackSprite;

        public ControlInfo()
        {
            m_bFirst = true;
            m_bFirstLaba = true;
            m_TopInfiniteList = null;
        }
    }

    public VoidDelegate OnSendMsg;
    InfiniteListPopulator m_CurInfiniteList;
    public VoidDelegate OnRefeshUI;
    public VoidDelegate ChangeChannelClick;
    public ControlInfo m_SmallControlInfo;
    public ControlInfo m_LargeControlInfo;
    
    public GameObject m_MessgeBoxUI;
    public UIEventListener m_MsgBoxOk;
    public UIEventListener m_MsgBoxCancel;
    public UILabel m_MsgBoxCnt;

    public UILabel m_labaCnt;

    /// <summary>
    /// Selects the layout that GetCurControlInfo returns; it starts false, meaning the small
    /// layout, until SetDisplayRect(true) runs.
    /// </summary>
    private bool m_bLarge;
    private bool m_bShowKeyBoard;
    
    public bool m_bFirstShow = true;
    public MutiChatUICtrl.ControlInfo GetCurControlInfo()
    {
        if (m_bLarge)
        {
            return m_LargeControlInfo;
        }
        return m_SmallControlInfo;
    }

    /// <summary>
    /// Passing true puts the close caption on the current layout's send button and false puts the
    /// send caption. The label is read from the button's first child, which must exist.
    /// </summary>
    public void SetSendButtonText(bool bNonText)
    {
        if (bNonText)
        {
            UILabel cntLab = GetCurControlInfo().m_SendClick.gameObject.transform.GetChild(0).GetComponent<UILabel>();
            if (cntLab)
            {
                cntLab.text = "关闭";
            }
        }
        else
        {
            UILabel cntLab = GetCurControlInfo().m_SendClick.gameObject.transform.GetChild(0).GetComponent<UILabel>();
            if (cntLab)
            {
                cntLab.text = "发送";
            }
        }
    }

    /// <summary>
    /// Switches the active layout, hides the other layout's root object, and records the choice so
    /// that later handlers target the new layout.
    /// </summary>
    public void SetDisplayRect(bool bLarger)
    {
        m_bLarge = bLarger;
        if (bLarger)
        {
            m_LargeControlInfo.m_ParentObj.SetActive(true);
            m_SmallControlInfo.m_ParentObj.SetActive(false);
        }
        else
        {
            m_LargeControlInfo.m_ParentObj.SetActive(false);
            m_SmallControlInfo.m_ParentObj.SetActive(true);
        }

        // The refresh runs 0.2 seconds later through Invoke by method name, so DelayFunc must keep
        // that name. It is only scheduled when a refresh delegate is already set at this moment.
        if (null != OnRefeshUI)
        {
            Invoke("DelayFunc", 0.2f); 
        }
    }

    public void ShowBackSprite(bool bShow)
    {
        GetCurControlInfo().m_BackSprite.gameObject.SetActive(bShow);
    }

    public void ShowTopBackSprite(bool bTopShow)
    {
        if (GetCurControlInfo().m_TopBackSprite)
        {
            GetCurControlInfo().m_TopBackSprite.gameObject.SetActive(bTopShow);
        }
        
    }

    /// <summary>
    /// Checks the delegate again because it may have been cleared during the delay.
    /// </summary>
    void DelayFunc()
    {
        if (null != OnRefeshUI)
        {
            OnRefeshUI();
        }
    }

    void Start()
    {
        m_bFirstShow = false;
		// The small layout's enlarge button switches to the large layout, and the large layout's
		// button switches back.
		m_SmallControlInfo.m_LargerUIClick.onClick = OnLargerClick;
		m_LargeControlInfo.m_LargerUIClick.onClick = OnSmallClick;

        m_SmallControlInfo.m_ChangeChannelClick.onClick = OnChangeChannelClick;
        m_LargeControlInfo.m_ChangeChannelClick.onClick = OnChangeChannelClick;

        m_SmallControlInfo.m_SendInputClick.onClick = OnShowInputUIClick;
        m_LargeControlInfo.m_SendInputClick.onClick = OnShowInputUIClick;

        m_SmallControlInfo.m_SendCancel.onClick = OnCloseInputUIClick;
        m_LargeControlInfo.m_SendCancel.onClick = OnCloseInputUIClick;
        m_SmallControlInfo.m_SendClick.onClick = OnSendMsgClick;
        m_LargeControlInfo.m_SendClick.onClick = OnSendMsgClick;
        m_SmallControlInfo.m_InfiniteList.m_bFirstItemBottom = true;
        m_LargeControlInfo.m_InfiniteList.m_bFirstItemBottom = true;
        if(m_SmallControlInfo.m_TopInfiniteList != null)
            m_SmallControlInfo.m_TopInfiniteList.m_bFirstItemBottom = true;
        if (m_LargeControlInfo.m_TopInfiniteList != null)
            m_LargeControlInfo.m_TopInfiniteList.m_bFirstItemBottom = true;

        m_SmallControlInfo.m_SendRealInput.value = string.Empty;
        m_LargeControlInfo.m_SendRealInput.value = string.Empty;

        m_SmallControlInfo.m_SendRealInputClick.onClick = OnSendRealInputClick;
        m_LargeControlInfo.m_SendRealInputClick.onClick = OnSendRealInputClick;

        // Edits to both the real input and the visible input are watched, so text typed in either
        // one updates the caption.
        EventDelegate.Add(m_SmallControlInfo.m_SendRealInput.onChange, TextWordsChange);
        EventDelegate.Add(m_LargeControlInfo.m_SendRealInput.onChange, TextWordsChange);
        EventDelegate.Add(m_SmallControlInfo.m_SendInputText.onChange, FakeInputWordsChange);
        EventDelegate.Add(m_LargeControlInfo.m_SendInputText.onChange, FakeInputWordsChange);
        SetSendButtonText(true);

        m_SmallControlInfo.m_SendRealInput.OnDesSelectEvent = HideKeyBoardEvent;
        m_LargeControlInfo.m_SendRealInput.OnDesSelectEvent = HideKeyBoardEvent;
        m_SmallControlInfo.m_SendInputText.OnDesSelectEvent = HideKeyBoardEvent;
        m_LargeControlInfo.m_SendInputText.OnDesSelectEvent = HideKeyBoardEvent;

        // On Android the visible input components are destroyed and their references cleared,
        // which leaves m_SendRealInput as the only typing field. FakeInputWordsChange and
        // OnCloseInputUIClick both check for the missing reference.
        if (Application.platform == RuntimePlatform.Android)
        {
            DestroyImmediate(m_SmallControlInfo.m_SendInputText);
            m_SmallControlInfo.m_SendInputText = null;
            DestroyImmediate(m_LargeControlInfo.m_SendInputText);
            m_LargeControlInfo.m_SendInputText = null;
        }
	}

	void HideKeyBoardEvent()
	{
	}

    /// <summary>
    /// Hides the menu, then copies the visible input into m_SendRealInput. Once the visible input
    /// has been removed on Android, it stops after hiding the menu.
    /// </summary>
    public void FakeInputWordsChange()
    {
        ShowMenu(false);
		if (GetCurControlInfo().m_SendInputText == null)
		{
			return ;
		}

        GetCurControlInfo().m_SendRealInput.value = GetCurControlInfo().m_SendInputText.value;
        // Only non-empty text switches the button to the send caption. Clearing the text leaves
        // the caption as it is until a send or OnShowInputUIClick resets it.
        if (GetCurControlInfo().m_SendRealInput.value != string.Empty)
        {
            SetSendButtonText(false);
        }
    }

    void OnSendRealInputClick(GameObject go)
    {
        ShowMenu(false);
    }

    public void TextWordsChange()
    {
        ShowMenu(false);
        if(GetCurControlInfo().m_SendRealInput.value != string.Empty)
        {
            SetSendButtonText(false);
        }
    }

    void ShowMenu(bool bshwow)
    {
        GetCurControlInfo().m_Menu.SetActive(bshwow);
    }

    void OnLargerClick(GameObject go)
    {
        SetDisplayRect(true);
    }

    void OnSmallClick(GameObject go)
    {
        SetDisplayRect(false);
    }

    void OnChangeChannelClick(GameObject go)
    {
        if (ChangeChannelClick != null)
        {
            ChangeChannelClick();
        }
    }

    void ShowKeyBoardOnMobile()
    {
        TouchScreenKeyboard.Open(string.Empty);
    }

    /// <summary>
    /// Shows the current layout's input area in place of its enlarge control, labels the channel
    /// from ChatSys.m_CurChatChannel, and resets the button to the close caption, since the field
    /// may be empty.
    /// </summary>
    void OnShowInputUIClick(GameObject go)
    {
        m_bShowKeyBoard = true;
        if (m_bLarge)
        {
            m_LargeControlInfo.m_InInputUIObj.SetActive(true);
            m_LargeControlInfo.m_LargerRectObj.SetActive(false);
        }            
        else
        {
            m_SmallControlInfo.m_InInputUIObj.SetActive(true);
            m_SmallControlInfo.m_LargerRectObj.SetActive(false);
        }

        ChatSys sys = CGameRoot.GetGameSystem<ChatSys>();

        int nChatChannel = sys.m_CurChatChannel;
        // Only the room, nearby and paid channels set a caption; any other channel leaves the
        // previous label text.
        if (nChatChannel == csproto.csprotoMacros.CS_CHAT_TYPE_ROOM)
        {
            GetCurControlInfo().m_ChatChannelLabal.text = "房间";
        }
        else if (nChatChannel == csproto.csprotoMacros.CS_CHAT_TYPE_NEARBY)
        {
            GetCurControlInfo().m_ChatChannelLabal.text = "附近";
        }
        else if (nChatChannel == csproto.csprotoMacros.CS_CHAT_TYPE_PAY)
        {
            GetCurControlInfo().m_ChatChannelLabal.text = "喇叭";
        }

        SetSendButtonText(true);
 
    }

    /// <summary>
    /// Reverses OnShowInputUIClick for the current layout, empties the inputs and hides the menu.
    /// It also runs after each message sent by either send method.
    /// </summary>
    void OnCloseInputUIClick(GameObject go)
    {
        m_bShowKeyBoard = false;
        if (m_bLarge)
        {
            m_LargeControlInfo.m_InInputUIObj.SetActive(false);
            m_LargeControlInfo.m_LargerRectObj.SetActive(true);
        }
        else
        {
            m_SmallControlInfo.m_InInputUIObj.SetActive(false);
            m_SmallControlInfo.m_LargerRectObj.SetActive(true);
        }
        GetCurControlInfo().m_SendRealInput.value = string.Empty;
        if (GetCurControlInfo().m_SendInputText)
        {
            GetCurControlInfo().m_SendInputText.value = string.Empty;
        }
        ShowMenu(false);
    }

    /// <summary>
    /// With no send delegate, or with empty text, the click only closes the input. Otherwise
    /// OnSendMsg runs before the field is cleared, so a handler can still read the message, and
    /// then the close caption is restored.
    /// </summary>
    void OnSendMsgClick(GameObject go)
    {
        if (OnSendMsg != null)
        {
            if (string.IsNullOrEmpty(GetCurControlInfo().m_SendRealInput.value))
            {
                OnCloseInputUIClick(null);
                return;
            }
            OnSendMsg();
            GetCurControlInfo().m_SendRealInput.value = string.Empty;
            SetSendButtonText(true);
        }

        OnCloseInputUIClick(null);
    }

	/// <summary>
	/// Sends only when the real input has text; empty text returns without closing the input. After
	/// sending, it clears the field, hides ChatSys's channel menu and closes the input area.
	/// </summary>
	public void TextBox_OnSubmit()
	{
		if (string.IsNullOrEmpty(GetCurControlInfo().m_SendRealInput.value))
		{
			return ;
		}

		OnSendMsg();
		GetCurControlInfo().m_SendRealInput.value = string.Empty;
        ChatSys sys = CGameRoot.GetGameSystem<ChatSys>();
        sys.HideChannelMenu();
		OnCloseInputUIClick(null);
	}
}
