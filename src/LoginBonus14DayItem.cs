/*
 * Shows one cell of the 14-day login bonus grid. Its background, icon, price and day objects are
 * set up by other code. The id, type and duration are runtime-only fields skipped by Unity
 * serialization. OnPress toggles a tooltip for items of type 7 with a nonzero id. The tooltip
 * lists the item's equipment record name, charm value and duration.
 */
using System;
using UnityEngine;

public class LoginBonus14DayItem : MonoBehaviour
{
    public GameObject m_spriteBgNormal;  //普通底框
    public GameObject m_spriteBgActive;  //已经选择的完成状态  
    public GameObject m_spriteBgGray;     //还没有领取的  
    public GameObject m_spriteBgBlack;     //不是本月的日期 

    public GameObject m_spriteReceive;   //已领取确认
    public UILabel m_labelPrice;        //价格
    public UILabel m_labelDay;          //月份  
    public UILabel m_labelTips;
    public UITexture m_textureIcon;     //物品显示

    public GameObject m_effetReceive;  //奖励领取播放特效

    [NonSerialized]  
    public int m_id;  //  奖励选项的唯一id
    [NonSerialized]  
    public int m_type; // 奖励的类型  
    [NonSerialized]  
    public string m_duration;   //奖励的有效时间  


    private bool m_isShowTips;

	// Use this for initialization
	void Start ()
	{
        // The tooltip starts hidden so the first press can show it.
        if (this.m_labelTips != null)
        {
            this.m_labelTips.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnPress()
    {
        // Presses on cells with no tooltip label, a zero id or any other type do nothing.
        if (this.m_labelTips!=null && this.m_id!=0 && this.m_type == 7)
        {
            if (!m_isShowTips)
            {
                this.m_isShowTips = true;
                CRecordMgrSys recordMgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
                ResTable.ResEquip equip = recordMgr.GetRecord<ResTable.ResEquip>(4, this.m_id);
                // If the record is missing, the flag still becomes true and nothing is shown. The
                // next press only resets the flag.
                if (equip != null)
                {
                    this.m_labelTips.gameObject.SetActive(true);
                    this.m_labelTips.text = CUtility.TdrBytesToString(equip.szName) + "\n"
                            + "魅力值：" + equip.iCharm + "\n"
                        + "有效期：" + this.m_duration;
                } 
            }
            else
            {
                this.m_isShowTips = false; 
                this.m_labelTips.gameObject.SetActive(false);
            }
        }
    }
}
