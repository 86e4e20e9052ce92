/*
 * Opens a chat screen when this game system is entered and closes it when it is left. SysEnter
 * reads m_ChatUIType and m_RetUIState, which must be set beforehand, and asks SingleChatSys for
 * either a one-to-one chat view or a chat message box; the multi-chat type opens nothing here.
 * SysLeave closes all SingleChatSys UI and resets the return target to none.
 */
using UnityEngine;

public class LookChatSys : CGameSystem
{
    public enum LookChatSysUIType
    {
        LookChatSys_ShowC2CChatUI,
        LookChatSys_ShowMutiChatUI,
        LookChatSys_ShowChatMsgBox,
    }

    public enum RetUIType
    {
        RetUIType_None,
        RetUIType_ChatBox,
        RetUIType_Room,
        RetUIType_PlayerInfo,
    }

    public LookChatSysUIType m_ChatUIType;
    public RetUIType m_RetUIState;
    
    public override bool SysEnter()
    {
        if (m_ChatUIType == LookChatSysUIType.LookChatSys_ShowC2CChatUI)
        {
            SingleChatSys sys = CGameRoot.GetGameSystem<SingleChatSys>();
            sys.ShowSingChatUI(m_RetUIState);
        }
        else if (m_ChatUIType == LookChatSysUIType.LookChatSys_ShowChatMsgBox)
        {
            SingleChatSys sys = CGameRoot.GetGameSystem<SingleChatSys>();
            sys.ShowChatBoxUI(m_RetUIState);
        }
        return true;
    }

    public override void SysLeave()
    {
        SingleChatSys sys = CGameRoot.GetGameSystem<SingleChatSys>();
        sys.CloseAllUI();
        m_RetUIState = RetUIType.RetUIType_None;
    }
}
