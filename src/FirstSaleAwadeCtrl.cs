/*
 * Shows a first-purchase reward panel with four fixed rewards. Start fills each reward's name,
 * count and resource id, writes them to the label pairs and loads each icon asynchronously; a
 * click on m_ScreenClick closes the panel.
 */
using UnityEngine;

public class FirstSaleAwadeCtrl : CBaseUICtrl
{

	[System.Serializable]
	public class ItemInfo
	{
		public UITexture tex;
		public UILabel num;
		public UILabel name;
	}

	[System.Serializable]
	public class ItemResInfo
	{
		public int resID;
		public int num;
		public string name;
	}

	public UIEventListener	m_ScreenClick;
	public ItemInfo[] m_ItemInfo;
	public ItemResInfo[] m_ItemResInfo = new ItemResInfo[4];



	/// <summary>
	/// Writes into the four existing entries of m_ItemResInfo; LoadIcon then needs at least four
	/// entries in m_ItemInfo as well.
	/// </summary>
	void Start ()
	{
		m_ItemResInfo[0].name = "钻石";
		m_ItemResInfo[0].num = 120;
		m_ItemResInfo[0].resID = 200000000;

		m_ItemResInfo[1].name = "点赞鲜花";
		m_ItemResInfo[1].num = 10;
		m_ItemResInfo[1].resID = 203050202;

		m_ItemResInfo[2].name = "为你倾心礼物";
		m_ItemResInfo[2].num = 5;
		m_ItemResInfo[2].resID = 203050112;

		m_ItemResInfo[3].name = "粉红诱惑";
		m_ItemResInfo[3].num = 1;
		m_ItemResInfo[3].resID = 103122001;

		LoadIcon();
		m_ScreenClick.onClick = CloseUI;
	}

	/// <summary>
	/// Releases the loaded textures before destroying the panel object.
	/// </summary>
	void CloseUI(GameObject go)
	{
		ReleaseTexture();
		Destroy(gameObject);
	}

	void LoadIcon()
	{
		for ( int nCount = 0; nCount < 4; ++nCount )
		{
			m_ItemInfo[nCount].name.text = m_ItemResInfo[nCount].name;
			m_ItemInfo[nCount].num.text = m_ItemResInfo[nCount].num.ToString();
			GetHeadIconForUICtrl(nCount);
		}
	}

	public void GetHeadIconForUICtrl(int nIdx)
	{
		int nResID = m_ItemResInfo[nIdx].resID;
		string strIconPath = "item/" + nResID.ToString() + ".png";
		if (nIdx == 3)
		{
			strIconPath = "item/"+ nResID.ToString() + ".png";
		}
		CResourceSys iconLoad = CGameRoot.GetGameSystem<CResourceSys>();
		// The icon arrives later, so the callback checks Destroyed and the null references before
		// assigning, in case the panel was closed meanwhile.
		iconLoad.LoadIcon(EIconPoolType.Mail, strIconPath, delegate (Texture2D tex)
					{
						if (!Destroyed && tex != null && m_ItemInfo[nIdx].tex != null)
						{
							m_ItemInfo[nIdx].tex.mainTexture = tex;
						}
					}
		);
	}
}
