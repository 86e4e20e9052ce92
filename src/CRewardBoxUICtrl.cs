/*
 * Drives a reward chest. Initial shows the closed chest with its idle effect, and OpenBox switches
 * to the opening effect, then after three seconds hides the chest and shows the opened panel.
 */
using System.Collections;
using UnityEngine;

// CRewardBoxUICtrl : 奖励宝箱UI控制

public class CRewardBoxUICtrl : CBaseUICtrl
{
    public UIWidget Chest;
    public UISprite Btn_Open;
    public UIEventListener Btn_Open_Listener;
    public UILabel Label_Floor;

    public UIWidget Opened;
    public UILabel Label_GoldNum;
    public UIWidget Btn_Conti;

    public UIEventListener Btn_Conti_Listener;
    public GameObject eff_ui_box_01;
    public GameObject eff_ui_box_02;

    /// <summary>
    /// This flag is true while OpenBoxCo waits, which makes OpenBox ignore repeated calls until the
    /// chest has opened.
    /// </summary>
    private bool mOpening;



    #region Box Opening

    public void OpenBox()
    {
        if (mOpening == false)
        {
            StartCoroutine(OpenBoxCo());
        }
    }

    public IEnumerator OpenBoxCo()
    {
        mOpening = true;
        eff_ui_box_01.SetActive(false);
        eff_ui_box_02.SetActive(true);

        yield return new WaitForSeconds(3);
        Chest.gameObject.SetActive(false);
        Opened.gameObject.SetActive(true);
        mOpening = false;
    }
    #endregion

    public void Initial()
    {
        Chest.gameObject.SetActive(true);
        Opened.gameObject.SetActive(false);
        eff_ui_box_01.SetActive(true);
        eff_ui_box_02.SetActive(false);
    }
}
