/*
 * Holds the seven item slots of the login bonus page. Its receive button sends a login award
 * request with argument 1 through the main page system, skipped when that system is unavailable.
 */
using UnityEngine;

public class LoginBonusUICtrl : CBaseUICtrl
{
    public LoginBonusItem m_item1;
    public LoginBonusItem m_item2;
    public LoginBonusItem m_item3;
    public LoginBonusItem m_item4;
    public LoginBonusItem m_item5;
    public LoginBonusItem m_item6;
    public LoginBonusItem m_item7;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnBtnReceiveClick()
    {
        CMainPageSys mainPageSys = CGameRoot.GetGameSystem<CMainPageSys>();
        if (mainPageSys != null)
        {
            mainPageSys.NetRequest_LoginAward(1);
        }
    }
}
