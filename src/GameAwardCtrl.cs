/*
 * Builds and reveals a reward list after a box opens. insertAward adds one filled-in row per
 * server reward, and playBoxBombEffect swaps the idle box effect for the burst. showAward then
 * hides the burst, lays the rows out and centres them when they fit. clearScrollView empties the
 * table before a new round.
 */
using UnityEngine;
using csproto;

public class GameAwardCtrl:CBaseUICtrl
{

    public GameObject  			   m_stayBoxEff;
    public GameObject              m_bombBoxEff;
    public GameObject              m_awardPrefab;
    public UIScrollView			   m_scrollView;
    public GameObject  			   m_table;
    public UILabel       		   m_title;
    public GameAwardCtrl(){}

    public void setUITitle(string title)
    {
        m_title.text = title;
    }

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    /// <summary>
    /// Each call adds a row before it reads bRewType, so a type outside 1 to 5 leaves a row with
    /// the prefab's default look. The table is not laid out here; showAward does that once for all
    /// rows.
    /// </summary>
    public void insertAward(CSActivityReward award)
    {
        GameObject awardGo     = NGUITools.AddChild(m_table,m_awardPrefab);
        AwardItemCtrl awardCtrl = awardGo.GetComponent<AwardItemCtrl>();
        if(null == awardCtrl)
            return;

        if(1 == award.bRewType )
        {
            awardCtrl.updateEquipAward(award.stRewData.stEquip.iResID);
            // A duration of 0 is shown as a 0-day unit.
            if(0 == award.stRewData.stEquip.iDurTime)
            {
                awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_DAY,0);
            }
            else
            {
                // This is integer division of seconds by 86400, so partial days drop. For example,
                // 172800 gives 2, 100000 gives 1, and anything under a day gives 0.
                float fDay = award.stRewData.stEquip.iDurTime/(24*60*60);
                awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_DAY,(int)fDay);
            }

        }
        else if(2 == award.bRewType)
        {
            awardCtrl.updateGiftAndItem(award.stRewData.stProp.iResID,8);
            awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_COUNT,(int)award.stRewData.stProp.wCount);
        }
        else if(3 == award.bRewType)
        {
            awardCtrl.updateGoldAward();
            awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_COUNT,award.stRewData.iGold);
        }
        else if(4 == award.bRewType)
        {
            awardCtrl.updateDiamondAward();
            awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_COUNT,award.stRewData.iDiamond);
        }
        else if(5 == award.bRewType)
        {
            awardCtrl.updateExpAward();
            awardCtrl.setAwardUnit((byte)AwardItemCtrl.AWARD_UNIT_TYPE.AUT_COUNT,award.stRewData.iExp);
        }
    }

    private void updateScrollView()
    {
        // The table must be repositioned before ResetPosition, so that the scroll view measures
        // the new row layout.
        m_table.GetComponent<UITable>().Reposition();
        m_scrollView.ResetPosition();
    }

    public void clearScrollView()
    {
        UITable tab = m_scrollView.GetComponentInChildren<UITable>();
        if(null == tab)
            return;

        //清除实例
        for(int i = tab.transform.childCount - 1; i >= 0; --i)
        {
            // Walking from the last child down keeps the remaining indices valid while children
            // are removed. Detaching each child first takes it out of the table's count at once,
            // before it is destroyed.
            GameObject go = tab.transform.GetChild(i).gameObject;
            go.transform.parent = null;
            GameObject.DestroyImmediate(go);
        }
    }

    public void playBoxBombEffect()
    {
        m_stayBoxEff.active = false;
        m_bombBoxEff.active = true;
    }

    public void showAward()
    {
        m_bombBoxEff.active  = false;
        m_scrollView.active  = true;
        updateScrollView();
        makeListPosInMiddle();
    }
    
    /// <summary>
    /// Centres a short row by giving the anchor half the unused width. For example, an 800-wide
    /// panel with three 150-wide items leaves 350, so the offset is 175. With six items the space
    /// is -100, so the anchor is turned off and the list keeps its own position.
    /// </summary>
    private void makeListPosInMiddle()
    {
        int iNum = m_table.transform.childCount;
        if(iNum <= 0)
            return;

        float fPanelSizeWidth = m_table.transform.parent.GetComponent<UIPanel>().GetViewSize().x;
        int iItemWidth        = (int)m_awardPrefab.GetComponent<BoxCollider>().size.x;
        int ileftSpace        = (int)fPanelSizeWidth - iItemWidth*iNum;
        if(ileftSpace <= 0)
        {
            enableAnchor(m_table,false);
            return;
        }
        enableAnchor(m_table,true);

        UIAnchor uiAnchor = m_table.GetComponent<UIAnchor>();
        if(null == uiAnchor)
            return;

        uiAnchor.pixelOffset.x = ileftSpace*0.5f;
    }

    //开启或关闭anchor组件
    private void enableAnchor(GameObject go,bool isEnable)
    {
        if(null == go)
            return;

        UIAnchor uiAnchor = go.GetComponent<UIAnchor>();
        if(null == uiAnchor)
            return;

        uiAnchor.enabled =  isEnable;
    }


}
