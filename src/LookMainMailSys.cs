/*
 * Opens the mail screen on entry. MailSys shows either the main or the dance mail UI, chosen by
 * m_MailLookType, which must be set before entering. The top bar back button returns to the main
 * page until SysLeave unhooks it and closes the mail UI.
 */
using UnityEngine;

public class LookMainMailSys : CGameSystem 
{
    public enum LookMailType
    {
        LookMailType_MainMailUI = 0,
        LookMailType_DanceParteren = 1,
    }

    public LookMailType m_MailLookType = LookMailType.LookMailType_MainMailUI;
    MailSys m_MailSys;

    public override bool SysEnter()
    {
        Debug.Log("LookMainMailSys enter");

        m_MailSys = CGameRoot.GetGameSystem<MailSys>();
        if ( m_MailLookType == LookMailType.LookMailType_MainMailUI )
        {
            m_MailSys.ShowMainMailUI();
        }
        else if( m_MailLookType == LookMailType.LookMailType_DanceParteren )
        {
            m_MailSys.ShowDanceMailUI();
        }

        // The handler is added on every enter and taken off again in SysLeave.
        EventDelegate.Add(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, TopBar_Button_Back_OnClick);
     
        return false;
    }

    public override void SysLeave()
    {
        // Removes the same delegate added in SysEnter so that repeated enters do not stack
        // back-button handlers.
        EventDelegate.Remove(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, TopBar_Button_Back_OnClick);
        
        m_MailSys.CloseMailUI();
    }


    private void TopBar_Button_Back_OnClick()
    {
        CGameRoot.SwitchToState( EStateType.MainPage );
    }
}//end class
