/*
 * One cell of the luxury gift grid, holding its gift ID. A click copies the cell's name, gift ID
 * and icon texture into static fields of SingleLuxuryCtrl, then asks NewPersonalInfoSys to open
 * the single-luxury page, which reads them from there.
 */
using UnityEngine;

public class LuxuryElementCtrl : CBaseUICtrl {

    public UILabel              m_luxuryName;
    public UILabel              m_luxuryCount;
    public UITexture            m_luxuryIcon;
    public UIEventListener      m_clickEL;

    public UITexture            m_headIcon;
    public GameObject           m_head_small;

    private uint                m_giftID;
    public LuxuryElementCtrl(){}

	// Use this for initialization
	void Start () 
    {
        m_clickEL.onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if(sys)
        {
            // The static fields must be filled before interalShowPage runs, so that the new page
            // sees this cell's data.
            SingleLuxuryCtrl.s_luxuryName = m_luxuryName.text;
            SingleLuxuryCtrl.s_giftID = m_giftID;
            SingleLuxuryCtrl.s_luxuryTex = m_luxuryIcon.mainTexture;

            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_SINGLE_LUXURY, false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setGiftID(uint giftID)
    {
        m_giftID = giftID;
    }
}
