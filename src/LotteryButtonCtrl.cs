/*
 * Shows the cost of one lottery button. setLotteryCount stores how many draws the button stands
 * for. updateUI reads the current tab from MusicBoxSys, looks up the prop record for its cost
 * type, and shows the matching currency icon and cost text.
 */
using UnityEngine;
using csproto;

public class LotteryButtonCtrl : CBaseUICtrl {

    public UILabel                  m_costProsCount;
    public UISprite                 m_doubleLuckSprite;
    public GameObject               m_doubleLuckEffect;   

    public UISprite                 m_xingSpeite;
    public UISprite                 m_diamondSprite;
    public UISprite                 m_goldSprite;

    private int                      m_lotteryCount; 


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    public void setLotteryCount(int  count)
    {
        m_lotteryCount = count;
    }
    /// <summary>
    /// Returns without touching the label or icons when the system, the current tab or the prop
    /// record for its cost type is missing, so the button keeps whatever it showed before.
    /// </summary>
    public void updateUI()
    {
        MusicBoxSys musicBoxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
        if(null == musicBoxSys)
            return;

        MusicBoxSys.LotteryTabInfo tabInfo = musicBoxSys.getCurrentTabInfo();
        if(null == tabInfo)
            return;
        if(!musicBoxSys.m_lotteryPropsMap.ContainsKey(tabInfo.costType))
            return;

        // All three currency icons are hidden first, so only the one matching iMoneyType ends up
        // visible. For any other money type no icon shows, and the label keeps the "x" plus draw
        // count set below.
        m_xingSpeite.active       = false;
        m_diamondSprite.active    = false;
        m_goldSprite.active       = false;

        ResTable.ResMartProps propTab = musicBoxSys.m_lotteryPropsMap[tabInfo.costType];

        m_costProsCount.text = "x" + m_lotteryCount;

        if(propTab.iMoneyType == 1)
        {
            if(tabInfo.costCountMap.ContainsKey(m_lotteryCount))
            {
                int iPropsCouont = tabInfo.costCountMap[m_lotteryCount].costPropsCount*m_lotteryCount;
                m_costProsCount.text = iPropsCouont.ToString();
            }
            m_costProsCount.text = "x" +musicBoxSys.getCostMoney(m_lotteryCount).ToString();
            m_goldSprite.active = true;
        }
        else if(propTab.iMoneyType == 3)
        {
            if(tabInfo.costCountMap.ContainsKey(m_lotteryCount))
            {
                // For money type 3, the stored cost is shown as it is, without multiplying by the
                // draw count.
                int iPropsCouont = tabInfo.costCountMap[m_lotteryCount].costPropsCount;

                m_costProsCount.text ="x" + iPropsCouont.ToString();
            }
            m_diamondSprite.active = true;
        }
        else if(propTab.iMoneyType == 9)
        {
            if(tabInfo.costCountMap.ContainsKey(m_lotteryCount))
            {
                int iPropsCouont = tabInfo.costCountMap[m_lotteryCount].costPropsCount*m_lotteryCount;
                m_costProsCount.text = iPropsCouont.ToString();
            }
            m_xingSpeite.active = true;
            m_costProsCount.text = "x" +musicBoxSys.getCostMoney(m_lotteryCount).ToString();
        }
    }
}
