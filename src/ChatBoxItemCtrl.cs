/*
 * Fills one chat list entry with name, words, time, either a head icon or a notice sprite, a VIP
 * level through HeadCtrl, and an unread-count badge. Each setter does nothing when its widget is
 * not assigned.
 */
using UnityEngine;


public class ChatBoxItemCtrl : MonoBehaviour
{
    //Label
    public UILabel m_PlayerName;
    public UILabel m_Words;
    public UILabel m_SendTime; 
    //Texture
    public UITexture m_HeadIcon;
    //sprite
    public UILabel m_ReadPointBoxLbl;
    public UISprite m_NoticeSprite;
    //other
    public HeadCtrl m_HeadCtrl;

    /// <summary>
    /// A notice entry resets the VIP level to 0 and replaces the head icon with the named sprite.
    /// </summary>
    public void SetNoticeSprite(string name)
    {
        if (m_NoticeSprite)
        {
            SetViplevel(0);
            m_NoticeSprite.gameObject.SetActive(true);
            m_HeadIcon.gameObject.SetActive(false);
            m_NoticeSprite.spriteName = name;
        }
    }

    public void SetWords(string words)
    {
        if (m_Words)
        {
            m_Words.text = words;
        }
    }

    public void SetTime(string words)
    {
        if (m_SendTime)
        {
            m_SendTime.text = words;
        }
    }

    public void SetName(string words)
    {
        if (m_PlayerName)
        {
            m_PlayerName.text = words;
        }
    }

    public void SetViplevel(int nLevel)
    {
        if (m_HeadCtrl)
        {
            m_HeadCtrl.SetVipLevel(nLevel);
        }
 
    }

    /// <summary>
    /// A null texture leaves the current icon or notice unchanged. A real texture shows the head
    /// icon and hides the notice sprite.
    /// </summary>
    public void SetHeadIcon(Texture2D texture)
    {
        if (texture != null && m_HeadIcon)
        {
            m_HeadIcon.gameObject.SetActive(true);
            m_NoticeSprite.gameObject.SetActive(false);
            m_HeadIcon.mainTexture = texture;
        }
 
    }


    /// <summary>
    /// The badge is the label's parent object, so setting a count also makes it visible.
    /// </summary>
    public void SetRedPoint(int nPoint)
    {
        if (m_ReadPointBoxLbl)
        {
            m_ReadPointBoxLbl.gameObject.transform.parent.gameObject.SetActive(true);
            m_ReadPointBoxLbl.text = nPoint.ToString();
        }
    }
    /// <summary>
    /// Hiding the badge leaves the last count in the label.
    /// </summary>
    public void SetShowRedPoint(bool bshow)
    {
        if (m_ReadPointBoxLbl)
        {
            m_ReadPointBoxLbl.gameObject.transform.parent.gameObject.SetActive(bshow);
        }
    }
}
