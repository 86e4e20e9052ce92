/*
 * Fills one chat bubble with message text, name and time, and passes the head icon and VIP level
 * on to HeadCtrl when it is assigned.
 */
using UnityEngine;
public class ChatSubItem : MonoBehaviour
{
    //Label
    public UILabel m_MsgWords;
    //other
    public HeadCtrl m_HeadCtrl;
    //Label
    public UILabel m_PlayerName;

    public UILabel m_SendTime;

    //sprite
    public UISprite m_BackSprite;

    /// <summary>
    /// The label setters expect their labels to be assigned, and only the HeadCtrl calls are
    /// guarded.
    /// </summary>
    public void SetMsgWords(string words)
    {
        m_MsgWords.text = words;
    }
    public void SetHeadIcon(Texture2D texture)
    {
        // A null texture is ignored, so the previous icon stays.
        if (texture != null && m_HeadCtrl)
        {
            m_HeadCtrl.SetHeadIcon(texture);
        }

    }
    public void SetViplevel(int nLevel)
    {
        if (m_HeadCtrl)
        {
            m_HeadCtrl.SetVipLevel(nLevel);
        }

    }
    public void SetName(string strName)
    {
        m_PlayerName.text = strName;
    }
    public void SetTime(string strTime)
    {
        m_SendTime.text = strTime;
    }

    #region Unity lifecycle

    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion

}
