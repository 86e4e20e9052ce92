/*
 * Drives one row of the mail list. Setters fill its labels and textures and store the row's mail
 * type and index, then a click listener is handed in. A click goes back to MailSys, either as a
 * mail request carrying the type and index or as a notice display carrying the index. Both paths
 * need SetMailSys to have been called first.
 */
using UnityEngine;

public class MailItemUI : MonoBehaviour
{
    public UILabel m_PlayerName;
    public UILabel m_SendTime;
    public UILabel m_DisPlayText;
    public UITexture m_PlayerIcon;
    public UITexture m_ResIcon;
    public UILabel m_Rank;
    public UISprite m_CoinSprite;


    public int m_ItemMailType;
    public int m_ItemMailIdx;


    public UIEventListener eventListener_ItemClick;

    public MailSys m_MailSys;

    //公告 资源名字
    bool m_BNotice = false;
    public string m_noticeTexName;
    public int m_resID; //活动ID 

    void OnDestroy()
    {
        m_PlayerIcon = null;
        m_ResIcon = null;
    }

    /// <summary>
    /// Shows the coin sprite in place of the resource icon; the row never shows both at once.
    /// </summary>
    public void SetCoinSprite(string name)
    {
        m_CoinSprite.active = true;
        m_CoinSprite.spriteName = name;
        m_ResIcon.active = false;
    }

    public void SetNotice(bool bNotice)
    {
        m_BNotice = bNotice;
    }

    public void SetMailSys(MailSys sys)
    {
        m_MailSys = sys;
    }

	/// <summary>
	/// 设置邮件类型:好友，系統，活動，活動隨機，比賽
	/// </summary>
	/// <param name="kType"></param>
    public void SetMailType(int kType)
    {
        m_ItemMailType = kType;
    }

    public void SetMailItemIdx(int idx)
    {
        m_ItemMailIdx = idx;
    }

    public void SetPlayerName(string kName)
    {
        m_PlayerName.text = kName;
    }

    public void SetSendTime(string kTime)
    {
        m_SendTime.text = kTime;
    }

    public void SetDisplayText(string kTime)
    {
        m_DisPlayText.text = kTime;
    }

    /// <summary>
    /// Skipped when no rank label is assigned; the number is rendered through the art-font lookup.
    /// </summary>
    public void SetRankIdx(int idx)
    {
        if (m_Rank)
        {
            m_Rank.text = ArtFontTrans.GetStringFormNum(EArtFontType.GameScore, idx);
        }
    }

    /// <summary>
    /// Assigning onClick replaces any earlier handler, so a later SetNoticeClick on the same
    /// listener switches the row to notice behaviour.
    /// </summary>
    public void SetItemClick(UIEventListener ItemClick)
    {
        eventListener_ItemClick = ItemClick;

        if (eventListener_ItemClick)
            eventListener_ItemClick.onClick = OnItemClick;
           
    }
    /// <summary>
    /// ItemClick must be non-null here, because it is used without a check.
    /// </summary>
    public void SetNoticeClick(UIEventListener ItemClick)
    {
        eventListener_ItemClick = ItemClick;
        eventListener_ItemClick.onClick = OnNoticeClick;
    }

    void OnNoticeClick(GameObject go)
    {
        Debug.Log(go.name + "id = " + m_ItemMailIdx + "type " + m_ItemMailType);
        // The click is ignored until both MailSys and a listener are set.
        if (m_MailSys && eventListener_ItemClick)
        {    
			m_MailSys.ShowNotice(go, m_ItemMailIdx);
        }
    }

    void OnItemClick(GameObject go)
    {
        if (m_MailSys && eventListener_ItemClick)
        {
            m_MailSys.RequestGetMail(m_ItemMailType, m_ItemMailIdx);
        }
    }

    void Awake()
    {
		
	}

    // Use this for initialization
    void Start ()
    {
	
	}
}
