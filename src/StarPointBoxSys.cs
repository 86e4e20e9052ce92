/*
 * Shows a star point box: SetReward stores the point count and raises m_bShow, entering the system
 * builds the box from a resource prefab and shows that count, and leaving destroys it.
 */
using UnityEngine;

public class StarPointBoxSys : CGameSystem
{ 
    public StarpointBoxCtrl mUICtrl;
    EStateType mGotoState;
    int m_Point;
    DVoid m_Func;
    public bool m_bShow = false;
    string starPointBoxCtrlPath = "UI/Mail/StarpointBox";

    public void SetReward(EStateType gotoState, int nPoint)
    {
        m_bShow = true;
        mGotoState = gotoState;
        m_Point = nPoint;
    }

    public override bool SysEnter()
    {
		ShowUI(null);
        Debug.Log("StarPointBoxSys SysEnter");
        return false;
    }

    /// <summary>
    /// The prefab is loaded only while no controller exists, so later calls reuse the box; each
    /// call refreshes the points and replaces the close callback.
    /// </summary>
    public void ShowUI(DVoid onClose)
    {
        if (mUICtrl == null)
        {
            GameObject rpath = (GameObject)Resources.Load(starPointBoxCtrlPath);
            GameObject o = (GameObject)GameObject.Instantiate(rpath);
            mUICtrl = o.GetComponent<StarpointBoxCtrl>();
            mUICtrl.m_OnClick.onClick = OnBoxClick;
        }

        mUICtrl.SetStarPoint(m_Point);

        m_Func = onClose;
    }

    /// <summary>
    /// Runs the callback from the latest ShowUI call; after SysEnter it is null, so a click does
    /// nothing.
    /// </summary>
    public void OnBoxClick(GameObject go)
    {
        if (m_Func != null)
        {
            m_Func();
        }
    }


    public override void SysLeave()
    {
        CloseUI();
    }

    public void CloseUI()
    {
        if (mUICtrl != null)
        {
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // Cleared even when no UI was built.
        m_bShow = false;
    }

}
