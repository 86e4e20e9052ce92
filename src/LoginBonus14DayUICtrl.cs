/*
 * Holds the fourteen item slots of the 14-day login bonus page. Its receive button sends a login
 * award request with argument 2 through the main page system, and does nothing if that system is
 * missing.
 */
using UnityEngine;

public class LoginBonus14DayUICtrl : CBaseUICtrl
{
    public LoginBonus14DayItem m_item1;
    public LoginBonus14DayItem m_item2;
    public LoginBonus14DayItem m_item3;
    public LoginBonus14DayItem m_item4;
    public LoginBonus14DayItem m_item5;
    public LoginBonus14DayItem m_item6;
    public LoginBonus14DayItem m_item7;
    public LoginBonus14DayItem m_item8;
    public LoginBonus14DayItem m_item9;
    public LoginBonus14DayItem m_item10;
    public LoginBonus14DayItem m_item11;
    public LoginBonus14DayItem m_item12;
    public LoginBonus14DayItem m_item13;
    public LoginBonus14DayItem m_item14;  

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
    }

    public void OnBtnReceiveClick()
    {
        CMainPageSys mainPageSys = CGameRoot.GetGameSystem<CMainPageSys>();
        if (mainPageSys != null)
        {
            // The seven-slot bonus page sends 1 here, so the argument tells the server which bonus
            // page claimed.
            mainPageSys.NetRequest_LoginAward(2);
        }

    }
}
