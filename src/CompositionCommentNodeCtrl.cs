/*
 * Displays one comment row in either an owner layout or a visitor layout, each a separate group of
 * widgets. SetType chooses the active group, and every setter writes only into that group, so
 * SetType must be called first. While the type is None, the setters and ShowDelBtn change nothing.
 * Either delete button reports the row's data index to CompositionInfoSys.
 */
using UnityEngine;
using System;

public class CompositionCommentNodeCtrl : CBaseUICtrl
{
	public enum CommentNodeType
	{
		None,
		Owner,
		Visitor,
	}

    public UIWidget m_Wgt_Owner;
    public UIWidget m_Wgt_Visitor;

    public UITexture m_Txt_Owner_HeadIcon;
    public UITexture m_Txt_Visitor_HeadIcon;

    public UILabel m_Lab_Owner_Name;
    public UILabel m_Lab_Visitor_Name;
    public UILabel m_Lab_Owner_Floor;
    public UILabel m_Lab_Visitor_Floor;
    public UILabel m_Lab_Owner_Time;
    public UILabel m_Lab_Visitor_Time;
    public UILabel m_Lab_Owner_Words;
    public UILabel m_Lab_Visitor_Words;

    public UIButton m_Btn_Owner_Del;
    public UIButton m_Btn_Visitor_Del;
    public UIEventListener m_EL_Owner_Del;
    public UIEventListener m_EL_Visitor_Del;

    CommentNodeType m_eNodeType;

	/// <summary>
	/// Both layouts start hidden until SetType picks one. The two delete listeners share a single
	/// handler because the row's type already determines which button is visible.
	/// </summary>
	void Awake()
	{
		m_eNodeType = CommentNodeType.None;

		m_Wgt_Owner.gameObject.SetActive(false);
		m_Wgt_Visitor.gameObject.SetActive(false);

        m_EL_Owner_Del.onClick = OnBtnClick_Del;
        m_EL_Visitor_Del.onClick = OnBtnClick_Del;
	}

    void OnBtnClick_Del(GameObject click)
	{
		// The index comes from the InfiniteItemBehavior on this row, not from the comment data, so
		// it identifies the row's current position in the list data.
		int nIndex = gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        CGameRoot.GetGameSystem<CompositionInfoSys>().OnClick_DelComment(nIndex, gameObject.GetComponent<InfiniteItemBehavior>());
	}
        

    public void SetType(CommentNodeType eType)
	{
		m_eNodeType = eType;

		// Passing None stores the type but leaves both groups' active state as it was.
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Wgt_Owner.gameObject.SetActive(true);
			m_Wgt_Visitor.gameObject.SetActive(false);
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Wgt_Owner.gameObject.SetActive(false);
			m_Wgt_Visitor.gameObject.SetActive(true);
		}
	}
    public void SetHeadIcon(Texture2D texture)
	{
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Txt_Owner_HeadIcon.mainTexture = texture;
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Txt_Visitor_HeadIcon.mainTexture = texture;
		}
	}

	public void SetName(string strName)
	{
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Lab_Owner_Name.text = strName;
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Lab_Visitor_Name.text = strName;
		}
	}

    public void SetFloor(ulong nFloor)
    {
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Lab_Owner_Floor.text = nFloor.ToString() + "楼";
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Lab_Visitor_Floor.text = nFloor.ToString() + "楼";
		}
    }

    public void SetTime(ulong dwTime)
    {
        // The server timestamp is cast to uint, so any bits above 32 are dropped before
        // conversion.
        DateTime temTime = CUtility.ServerTimeToLocalTime((uint)dwTime);
        // Only the minute is zero-padded. Month, day and hour are not, so 9 hours and 5 minutes
        // shows as "9:05" and month 3 shows as "3".
        string str = temTime.Year.ToString() + "-" + temTime.Month.ToString() + "-" + temTime.Day.ToString() + " " + temTime.Hour.ToString() + ":" + temTime.Minute.ToString("D2");
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Lab_Owner_Time.text = str;
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Lab_Visitor_Time.text = str;
		}
    }

    public void SetWords(string strWords)
    {
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Lab_Owner_Words.text = strWords;
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Lab_Visitor_Words.text = strWords;
		}
    }

    /// <summary>
    /// This toggles only the current layout's delete button. The other layout's button keeps its
    /// state.
    /// </summary>
    public void ShowDelBtn(bool bShow)
    {
		if(m_eNodeType == CommentNodeType.Owner)
		{
			m_Btn_Owner_Del.gameObject.SetActive(bShow);
		}
		else if(m_eNodeType == CommentNodeType.Visitor)
		{
			m_Btn_Visitor_Del.gameObject.SetActive(bShow);
		}
    }
}
