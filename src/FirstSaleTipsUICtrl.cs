/*
 * Tips panel that loads the same four reward icons by resource id and picks its button caption
 * from m_CurState.
 */
using UnityEngine;

public class FirstSaleTipsUICtrl : CBaseUICtrl
{
	public UITexture[]	m_ItemTextureList;
	public UILabel		m_BtnCaption;
	public int			m_CurState;
	public UIEventListener	m_CloseClick;
	public UIEventListener m_BtnClick;


	private int[]		 m_ItemResID = new int[4];

	void Start ()
	{
		m_ItemResID[0] = 200000000;
		m_ItemResID[1] = 203050202;
		m_ItemResID[2] = 203050112;
		m_ItemResID[3] = 103122001;
		SetBtnCaption();
		LoadIcon();
	}


	void LoadIcon()
	{
		for ( int nCount = 0; nCount < 4; ++nCount )
		{
			GetHeadIconForUICtrl(nCount);
		}
	}

	public void GetHeadIconForUICtrl(int nIdx)
	{
		int nResID = m_ItemResID[nIdx];
		string strIconPath = "item/" + nResID.ToString() + ".png";
		if (nIdx == 3)
		{
			strIconPath = "item/"+ nResID.ToString() + ".png";
		}
		CResourceSys iconLoad = CGameRoot.GetGameSystem<CResourceSys>();
		// Guarded like the other panel's loader, since the texture can arrive after the panel is
		// destroyed.
		iconLoad.LoadIcon(EIconPoolType.Mail, strIconPath, delegate (Texture2D tex)
					{
						if (!Destroyed && m_ItemTextureList[nIdx] != null && tex != null )
						{
							m_ItemTextureList[nIdx].mainTexture = tex;
						}
					}
		);
	}

	/// <summary>
	/// State 1 shows the claim-reward caption; any other value shows the recharge caption. Start
	/// calls this once, so a later change to m_CurState needs another call.
	/// </summary>
	public void SetBtnCaption()
	{
		if ( m_CurState == 1 )
			m_BtnCaption.text = "领取奖励";
		else
			m_BtnCaption.text = "前往充值";
	}
}
