/*
 * Drives a VIP privilege panel. Awake resets its labels and icons, and callers then clear and fill
 * up to ten gift slots from VIP present records and toggle the left/right paging arrows. A slot is
 * one index across five parallel UI arrays plus m_nEquipID, which stores the item ID shown in that
 * slot. ShowGiftNode only switches elements on, so ClearGift is what hides icons left over from an
 * earlier fill.
 */
using UnityEngine;

public class NobleCtrl : CBaseUICtrl {

	public const int m_nMaxGifyNodeCount = 10;
	/// <summary>
	/// Hides the base Awake and does not call it. Allocates m_nEquipID with one entry per slot,
	/// replacing any inspector values.
	/// </summary>
	public new void Awake()
	{
		m_Spt_Vip_Icon.gameObject.SetActive(false);
		m_Spt_Svip_Icon.gameObject.SetActive(false);
		m_Lab_Diamond_Num.text = "-";
		m_Lab_NextLevelName.text = "-";
		m_Lab_Title.text = "-";
		m_nEquipID = new int[m_nMaxGifyNodeCount];
	}

	public void ClearGift()
	{
		// Expects every UI array to hold at least m_nMaxGifyNodeCount entries and Awake to have
		// allocated m_nEquipID already.
		for (int i=0; i<m_nMaxGifyNodeCount; i++)
		{
			m_Spr_GiftNode[i].gameObject.SetActive(false);
			m_Txt_Gift[i].gameObject.SetActive(false);
			m_Spr_Gold[i].gameObject.SetActive(false);
			m_Spr_Diamond[i].gameObject.SetActive(false);
			m_Lab_GiftText[i].text = string.Empty;
			m_nEquipID[i] = 0;
		}
	}

	public bool ShowGiftNode(int nIndex, ResTable.ResVipPresentOne stPresent)
	{
		// Only indexes at or above the slot count are rejected. The node is activated before the
		// type is checked, so an unrecognised type returns false with the node already showing.
		if (nIndex >= m_nMaxGifyNodeCount)
		{
			return false;
		}

		m_Spr_GiftNode[nIndex].gameObject.SetActive(true);

		// iType is cast to the item-type enum, and each case takes its label text from different
		// iParam fields.
		switch ((ResTable.EResItemType)stPresent.iType)
		{
			case ResTable.EResItemType.RES_ITEM_TYPE_GOLD:
			{
				m_Spr_Gold[nIndex].gameObject.SetActive(true);
				m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
			}
			break;
			case ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND:
			{
				m_Spr_Diamond[nIndex].gameObject.SetActive(true);
				m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
			}
			break;
			case ResTable.EResItemType.RES_ITEM_TYPE_AVATAR:
			{
				int nEquipID = 0;
				int nTime = 0;
				// The male or female pair of equipment ID and duration is chosen by the local
				// player's sex. Any other value leaves both at 0, giving equip ID 0 and the
				// permanent label.
				if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male)
				{
					nEquipID = stPresent.iParam1;
					nTime = stPresent.iParam2;
				}
				else if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Female)
				{
					nEquipID = stPresent.iParam3;
					nTime = stPresent.iParam4;
				}

				m_nEquipID[nIndex] = nEquipID;

				// A duration of 0 shows 永久; otherwise the day count is shown, so nTime 7 gives
				// "7天".
				if (nTime == 0)
				{
					m_Lab_GiftText[nIndex].text = "永久";
				}
				else
				{
					m_Lab_GiftText[nIndex].text = nTime.ToString() + "天";
				}
			}
			break;
			case ResTable.EResItemType.RES_ITEM_TYPE_COMMON_ITEM:
			{
				m_nEquipID[nIndex] = stPresent.iParam1;
				m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam2.ToString();

			}
			break;
			case ResTable.EResItemType.RES_ITEM_TYPE_LOVE_POINT:
			{
				// Love points record a fixed item ID rather than one taken from the record.
				m_nEquipID[nIndex] = 203000001;
				m_Lab_GiftText[nIndex].text = "x" + stPresent.iParam1.ToString();
			}
			break;
			default:
				return false;
		}

		return true;
	}

	public void ShowGoLeft(bool bShow)
	{
		// Exactly one of the arrow button and its disabled sprite is shown.
		m_Btn_Left.gameObject.SetActive(bShow);
		m_Spt_NoLeft.gameObject.SetActive(!bShow);
	}

	public void ShowGoRight(bool bShow)
	{
		m_Btn_Right.gameObject.SetActive(bShow);
		m_Spt_NoRight.gameObject.SetActive(!bShow);
	}

	public UIButton m_Btn_Return;

	public UISprite m_Spt_Vip_Icon;
	public UILabel m_Lab_Vip_Level;
	public UISprite m_Spt_Svip_Icon;
	public UILabel m_Lab_Svip_Level;
	public UILabel m_Lab_Text1;
	public UILabel m_Lab_Diamond_Num;
	public UILabel m_Lab_NextLevelName;
	public UISprite m_Spt_Progress_Top;
	public UILabel m_Lab_Progress;
	public UIEventListener m_EL_Btn_Recharge;
	public Drag m_Drag;

	public UILabel m_Lab_Title;
	public UILabel m_Lab_Content;

	public UISprite[] m_Spr_GiftNode;
	public UITexture[] m_Txt_Gift;
	public UISprite[] m_Spr_Gold;
	public UISprite[] m_Spr_Diamond;
	public UILabel[] m_Lab_GiftText;
	public int[] m_nEquipID;

	public UIButton m_Btn_Left;
	public UIEventListener m_EL_Btn_Left;
	public UIButton m_Btn_Right;
	public UIEventListener m_EL_Btn_Right;
	public UISprite m_Spt_NoLeft;
	public UISprite m_Spt_NoRight;

	public UITable m_Tab_Detail;
	public UITable m_Tab_Gift;
}
