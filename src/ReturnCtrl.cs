/*
 * Sends its one return button back to the personal information page through NewPersonalInfoSys,
 * passing false.
 */
using UnityEngine;

public class ReturnCtrl : CBaseUICtrl 
{
    public UIEventListener m_returnEL;

    void Start()
    {
        m_returnEL.onClick = OnReturnClick;
    }

    public void OnReturnClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if ((bool)sys)
        {
            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, false);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

}
