/*
 * Shows a purchase confirmation dialog with a message and a diamond cost. The dialog prefab is
 * loaded and instantiated on first use and reused after that. ShowDlg stores the caller's
 * callback, and the OK or cancel button then reports Yes or No to it and hides the dialog.
 */
using UnityEngine;

public class BuyPropDlgSys : CGameSystem {
    GameObject m_BuyPropDlgUI=null;
    BuyPropDlgUICtrl m_UICtrl=null;
    DBuyPropCallback m_CallBack=null;

    string strBuyPropDlgPrefab = "UI/BuyPropDlg/BuyPropDlg";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void ShowDlg(string strContent, int nNeedDiamonds, DBuyPropCallback callBack)
    {
        // The prefab is instantiated and its buttons bound only once; later calls reuse the same
        // instance, so handlers are never bound twice.
        if(m_BuyPropDlgUI == null)
        {
            GameObject loaded = Resources.Load(strBuyPropDlgPrefab) as GameObject;
            m_BuyPropDlgUI = (GameObject)GameObject.Instantiate(loaded);
            m_UICtrl = m_BuyPropDlgUI.GetComponent<BuyPropDlgUICtrl>();

            
            //绑定
            m_UICtrl.OKEventListener.onClick = OnOKClick;
            m_UICtrl.CancleEventlistener.onClick = OnCancleClick;
        }

        // Each call replaces the stored callback, so if ShowDlg runs again before a button is
        // pressed, only the latest caller gets the answer.
        m_CallBack = callBack;

        //修改提示内容
        m_UICtrl.lblContent.text = strContent;

        //需要钻石
        m_UICtrl.lblNeedDiamonds.text = "X" + nNeedDiamonds.ToString();

        m_UICtrl.Show();
    }

    public void OnOKClick(GameObject go)
    {
        //执行可续回调
        if(m_CallBack != null)
        {
            m_CallBack(EBuyPropDlgBtnType.Yes);
        }

        m_UICtrl.Hide();
    }

    public void OnCancleClick(GameObject go)
    {
        //执行取消回调
        if(m_CallBack != null)
        {
            m_CallBack(EBuyPropDlgBtnType.No);
        }

        m_UICtrl.Hide();
    }
}
