/*
 * One row of the luxury sender list. SingleLuxuryCtrl fills its widgets and giver id, and clicking
 * the head opens that giver's personal page.
 */
using UnityEngine;

public class SingleLuxuryElement : CBaseUICtrl
{
    public UILabel m_sendGiftPlayerName;
    public UILabel m_luxuryName;
    public UILabel m_giftCount;
    public UILabel m_time;
    public UITexture m_luxuryIcon;
    public UITexture m_sendGiftPlayerHeadIcon;

    public GameObject m_head_small;
    public GameObject m_myLabel;
    public GameObject m_otherLabel;
    public UIEventListener m_headClickEL;
    /// <summary>
    /// Zero means no giver was set, and headClick then only logs.
    /// </summary>
    ulong m_playerID;

    void Start()
    {
        m_headClickEL.onClick = headClick;
    }

    void Update()
    {

    }

    public void setPlayerID(ulong id)
    {
        m_playerID = id;
    }

    void headClick(GameObject go)
    {
        if(m_playerID == 0)
        {
            Debug.Log("[SingleLuxuryElement] m_playerID == 0");
            return;
        }
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            // Opens the personal info page for this row's giver id, passing true and no callback.
            sys.showPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, m_playerID, true, null);
        }
    }

}
