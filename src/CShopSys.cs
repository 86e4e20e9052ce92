/*
 * Runs one screen that serves as the clothing shop, the wardrobe bag and the shopping cart.
 * SysEnter instantiates the UI prefab, and SysEnterCo fills the display lists from the mart
 * tables, keeping only items flagged for the shop that suit the current sex, then opens the page
 * stored in NextEnterPage. Trying items on or off edits m_listTempWearClothing and reloads a 3D
 * avatar. When the avatar's parts finish loading, OnPutOnResLoadFinish rebuilds that list from the
 * parts the avatar actually wears, refreshes the cart and the charm total, and starts a change
 * animation that SysUpdate later blends back to standing. Purchases, renewals and outfit saves go
 * out as network requests, and the response handlers commit m_listTempWearClothing into
 * m_listWearClothing or report the result.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using csproto;

/// <summary>
/// A game system driven by its event map and its enter, update and leave hooks. Every UI reference
/// is reached through m_MainUICtrl. Handlers therefore only work between SysEnter, which creates
/// m_MainUICtrl, and SysLeave, which destroys it and sets it to null.
/// </summary>
public class CShopSys : CGameSystem
{
	private const int nGenderCom = 3;
	//资源路径
	private const string cUIPerfabPath = "UI/UI_store/UI_store";
	private const string strBagNodePerfab = "UI/UI_store/ShopItem";
	/// <summary>
	/// Prefab that CreateShopCarItems instantiates once for each cart row, under the cart grid.
	/// </summary>
	private const string cUIPerfabShopCarPath = "UI/UI_store/ShopCarItem";
	
	/// <summary>
	/// The page now shown. UpdateCommUi turns widgets on and off from this value, and most handlers
	/// branch on it, so it must be set before UpdateCommUi is called.
	/// </summary>
	private PageType m_CurPageType;

	/// <summary>
	/// Page that SysEnterCo opens next. ShowBag and ShowShop set it before switching state, and
	/// SysLeave resets it to Shop.
	/// </summary>
	public PageType NextEnterPage
	{
		get{ return m_eNextEnterPage;}
		set{ m_eNextEnterPage = value;}
	}
	public PageType CurPage
	{
		get
		{
			return m_CurPageType;
		}
	}
	private ShopCtrl m_MainUICtrl;														//主UI脚本
	/// <summary>
	/// Preview avatar, rebuilt by CreateBagAvatar and CreateShopAvatar and destroyed in SysLeave.
	/// PutClothing, UpdateCharm, OnDragAvatar and the buy response use it without a null check.
	/// </summary>
	private CAvatar mAvatarCur = null;													//Avatar
	private PageType m_eNextEnterPage = PageType.Bag;

	/// <summary>
	/// Camera that OnCreateResLoadFinish creates for each new avatar. It renders only layer 11, the
	/// layer the avatar model is moved to, and the previous camera is destroyed before a new one is
	/// made.
	/// </summary>
	private GameObject mObjCamera;
	
	/// <summary>
	/// Set when a purchase starts from the cart. OnNetResponse_BuyClothing reads it to clear the
	/// cart id list and play the try-on sound, then resets it.
	/// </summary>
	private bool m_bBuyFromShopCar = false;
	/// <summary>
	/// One purchase line: the sale id, the item id, the rental duration and the price after
	/// discount. A list of these is passed to IsMoneyEnough and SendBuyClothingMsg.
	/// </summary>
	private struct BuyClothingInfo
	{
		public int m_nMartID;
		public int m_nResID;
		public BuyTimeLimit m_eTimeLimit;
		public int m_nPrice;
		/// <summary>
		/// Clears the ids and the price to 0 and sets the duration to Day7. BuyOneClothing calls it
		/// before SetToggleBuy writes the duration and price actually chosen.
		/// </summary>
		public void Clear()
		{
			m_nMartID = m_nResID = m_nPrice = 0;
			m_eTimeLimit = BuyTimeLimit.Day7;
		}
	}
	/// <summary>
	/// State of the single-item buy dialog. BuyOneClothing and SetToggleBuy fill it and
	/// OnBuyOneToggleChange reprices it. Because it is a struct, adding it to a list stores a copy.
	/// </summary>
	private BuyClothingInfo m_stBuyOneCache;
	/// <summary>
	/// When true, confirming the single-item dialog sends a renewal request instead of a purchase.
	/// </summary>
	private bool m_bBuyOneRecharge = false;
	/// <summary>
	/// The outfit the server has accepted. It is rebuilt on login and replaced from the working
	/// list when a wear-update response succeeds.
	/// </summary>
	public List<CSEquipBrief> m_listWearClothing = new List<CSEquipBrief>();							//当前时装
	/// <summary>
	/// Cleared on login and on nothing else shown here. OutOfTimeTips reads it to name the first
	/// known expired item.
	/// </summary>
	public List<CSEquipBrief> m_listOutOfTimeClothing = new List<CSEquipBrief>();						//过期时装
	//购买一个道具
	private BuyOneUICtrl m_oBuyOneCtrl;
	//详情
	private DetailUICtrl m_oDetailCtrl;
	/// <summary>
	/// While true, SysUpdate adds frame time to m_TimeAni and returns the avatar to its stand clip
	/// when the change clip is near its end.
	/// </summary>
	private bool m_PlayAni = false;
	private float m_TimeAni =0;
	
	//当前展示职业
	private int mCurrentSex = 2;
	/// <summary>
	/// The outfit being previewed. An entry with wIndex 0 was tried on from the shop and is not
	/// owned, and UpdateShopCart turns such entries into cart sale ids. Entries with other indices
	/// are owned bag items. OnPutOnResLoadFinish replaces the list object, and TempWearClothingList
	/// returns it.
	/// </summary>
	private List<CSEquipBrief> m_listTempWearClothing = new List<CSEquipBrief>();
	
	/// <summary>
	/// Distinct sale ids of tried-on items that are not owned. UpdateShopCart rebuilds it, and its
	/// count drives the cart badge and the warning shown on leaving.
	/// </summary>
	private List<int> mShopCarMartIDList = new List<int>();

	//过滤器，首行末尾按钮选中时的背景和没有选中时的背景
	private UISprite m_NowFiltelBtnSelBkg = null;
	/// <summary>
	/// The filter-button background pair now shown as selected. ChangeFilterBtnSeletedStatue
	/// restores it to the unselected look before it stores a new pair.
	/// </summary>
	private UISprite m_NowFiltelBtnUnselBkg = null;
	
	//当前选中项
	private List<IShopNodeUICtrl> m_ListShowNodeUICtrl = new List<IShopNodeUICtrl>();
	
	//过滤选择
	private FirstFilter m_CurShopFirstFilter = FirstFilter.All;
	/// <summary>
	/// The filters now active. ShowFilterNode compares them with a new request to skip identical
	/// rebuilds, and IsTypeMatchingInShop and both IsCharacteristicMatching overloads read them
	/// directly.
	/// </summary>
	private SecondFilter m_CurShopSecondFilter = SecondFilter.All;
	private Characteristic m_CurShopCharacteristic = Characteristic.All;
	/// <summary>
	/// Marker sprite of the selected filter button. ChangeSelectedFilterBtn hides it without a null
	/// check, so SysEnterCo sets it before any filter is changed.
	/// </summary>
	private UISprite m_CurSelectedFilterBtnSpr = null;
	
	//商城显示时装
	private List<ResTable.ResMartEquip> m_listShopClothing = new List<ResTable.ResMartEquip>();
	/// <summary>
	/// Props records flagged for the shop, in table order. Only the characteristic filter is
	/// applied to them.
	/// </summary>
	private List<ResTable.ResMartProps> m_listShopProps = new List<ResTable.ResMartProps>();
	/// <summary>
	/// Current sort mode. OnClickBtnSort_Choose moves it one step through a cycle of Defult,
	/// Price_Up and Price_Down.
	/// </summary>
	private SortType m_CurSortType = SortType.Defult;
	/// <summary>
	/// Rows of the infinite list. Index i in this list is the data index given to OnNodeShow,
	/// LoadNodeIcon and the node click handlers.
	/// </summary>
	private List<MartItem> m_listShowingItem = new List<MartItem>();
	/// <summary>
	/// Data index of the highlighted row. It starts at 0 and changes only when a clicked row is
	/// found on screen.
	/// </summary>
	private int m_nSelectedNodeIndex;
	
	/// <summary>
	/// Set after a cart purchase request is sent. The buy response then also saves the outfit with
	/// the bag indices the server assigned, and clears the flag.
	/// </summary>
	private bool saveall = false;
	
	//设定旋转开始
	private bool mRotaBegin = false;
	
	/// <summary>
	/// Only the latest icon load list built by LoadIconOne; each call replaces it.
	/// </summary>
	private CLoadReqList mLoadReqList;
	
	/// <summary>
	/// Maps each protocol response id and the logout event to the handler that processes it. Every
	/// handler listed returns false.
	/// </summary>
	public override SEventData[] GetEventMap()
	{
		return new SEventData[]
		{ 
				new SEventData(csprotoMacros.CS_RES_MART_BUY_EQUIP,              OnNetResponse_BuyClothing              ),
				new SEventData(csprotoMacros.CS_RES_MART_BUY_PROPS,   OnNetResponse_BuyProps                 ),
				new SEventData(csprotoMacros.CS_RES_MART_RECHARGE_EQUIP,					OnResponseMartRecharge_Equip),
				new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetAcount_Login),
				new SEventData(csprotoMacros.CS_RES_UPDATE_WEAR_EQUIP, OnNetResponse_WearEquip),
				new SEventData((int)ESysEvent.LoginOut, OnLogOut),
		};	
	}
	
	//系统进入
	public override bool SysEnter()
	{
		//创建主界面
		GameObject objFrame = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
		// Only instantiates the UI prefab and finds ShopCtrl among its children. All wiring waits
		// for SysEnterCo.
		GameObject objIns = (GameObject)GameObject.Instantiate(objFrame);
		m_MainUICtrl = objIns.GetComponentInChildren<ShopCtrl>();
		return true;
	}
	
	public override IEnumerator SysEnterCo()
	{
		// Because of this yield, the setup below runs one frame after SysEnter.
		yield return 0;
		//美工需求：个人资料、提示等按钮屏蔽功能
		m_MainUICtrl.m_RightBack.gameObject.SetActive(true);
		m_MainUICtrl.mShopCarSprite.gameObject.SetActive(false);
		
		//获取一次性购买控制
		m_oBuyOneCtrl = m_MainUICtrl.m_UICtrl_BuyOnePropFrame;
		// The prop buy dialog's buy button goes to OnBtnClick_BuyOneProp, which closes the dialog
		// and sends the purchase.
		m_oBuyOneCtrl.m_EL_Buy.onClick = OnBtnClick_BuyOneProp;
		//详情控制
		m_oDetailCtrl = m_MainUICtrl.m_UICtrl_Detail;
		
		// Filters start at All on every entry, and the All button is stored as the selected marker
		// so ChangeSelectedFilterBtn has a sprite to hide.
		m_CurShopFirstFilter = FirstFilter.All;
		m_CurShopSecondFilter = SecondFilter.All;
		m_CurShopCharacteristic = Characteristic.All;
		m_CurSelectedFilterBtnSpr = m_MainUICtrl.m_Spr_FilterBtn_All;
		
		m_listTempWearClothing.Clear();
		
		mShopCarMartIDList.Clear();
		
		// The catalogue is filtered by the player's sex read here. It must come before the equip
		// loop below, because CanClothingBeInShop compares against mCurrentSex.
		mCurrentSex = (int)CGameRoot.GetGameSystem<PlayerSys>().self.sex;
		
		m_listShopProps.Clear();
		// Keeps each props record that passes CanPropsBeInShop, in table order.
		RecordTable<ResTable.ResMartProps> tabResMartPropsTable = CGameSystem.RecordSys.LoadTable<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps);
		for (int i = 0; i < tabResMartPropsTable.Count; ++i)
		{
			ResTable.ResMartProps stMartProp = tabResMartPropsTable.GetRecord(i);
			if(CanPropsBeInShop(ref stMartProp))
			{
				m_listShopProps.Add(stMartProp);
			}
		}
		
		m_listShopClothing.Clear();
		// Keeps each equip sale record whose item is found in the equip table, is flagged for the
		// shop and suits mCurrentSex.
		RecordTable<ResTable.ResMartEquip> tabResMartEquipTable = CGameSystem.RecordSys.LoadTable<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip);
		for (int i = 0; i < tabResMartEquipTable.Count; ++i)
		{
			ResTable.ResMartEquip stMartEquip = tabResMartEquipTable.GetRecord(i);
			ResTable.ResEquip stEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stMartEquip.iItemID);
			if (CanClothingBeInShop(ref stMartEquip, ref stEquip))
			{
				m_listShopClothing.Add(stMartEquip);
			}
		}
		
		m_CurSortType = SortType.Defult;
		// Default order is descending sale id: ids 5, 12 and 9 become 12, 9, 5. The Defult branch
		// of OnClickBtnSort_Choose uses the same comparison.
		m_listShopClothing.Sort(
			delegate(ResTable.ResMartEquip data1, ResTable.ResMartEquip data2)
			{
				if (data1.iSaleID > data2.iSaleID)
				{
					return -1;
				}
				else if (data1.iSaleID == data2.iSaleID)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			});
			
	    // Sets the page before anything else runs, although CreateShopInfo and CreateBagInfo set
	    // it again.
	    m_CurPageType = m_eNextEnterPage ;
            
		m_PlayAni = false;
		//设置事件
		SetEvent ();
		
		//清除现有的东西
		m_ListShowNodeUICtrl.Clear();
		
		//读取灯控制
		GameObject temp = GameObject.Find ("cam_eff");
		
		// The cam_eff object may be absent. When it exists, its blackscreen component has isopenUI
		// set to true.
		if(temp)
		{
			blackscreen cam_ctrl = temp.GetComponent<blackscreen>();
			cam_ctrl.isopenUI = true;
		
		}
		
		// Only Shop and Bag build content here. Any other value leaves the page with no item list
		// and no avatar.
		if(m_eNextEnterPage == PageType.Shop)
		{
			CreateShopInfo(false);
		}
		else if(m_eNextEnterPage == PageType.Bag)
		{
			CreateBagInfo();
		}

		yield break;
	}
	
	/// <summary>
	/// Hooks up every button. The back button is added with EventDelegate.Add and removed again in
	/// SysLeave. The other listeners are plain assignments, so each entry replaces the previous
	/// handler instead of adding one.
	/// </summary>
	private void SetEvent()
	{
		EventDelegate.Add(m_MainUICtrl.button_Back.onClick, OnBtnClick_Return);
		m_MainUICtrl.eventListener_Button_Restore.onClick = Restore;
		m_MainUICtrl.eventListener_Button_Save.onClick = OnClickBtnShopCart;
		m_MainUICtrl.eventListener_Button_LeftBg.onDrag = OnDragAvatar;
		m_MainUICtrl.eventListener_Button_SumClose.onClick = ButtonSumClose;
		m_MainUICtrl.eventListener_Button_Buy.onClick = OnBtClick_BuyOneConfirm;
		
		m_MainUICtrl.eventListener_Button_Shop.onClick = OnBtnClick_Shop;
		m_MainUICtrl.eventListener_Button_Bag.onClick = OnBtnClick_Bag;
		m_MainUICtrl.eventListener_Button_SumShopCar.onClick = OnBtnClick_ShopCartBuy;
		// All three duration toggles share OnBuyOneToggleChange, which tells them apart by the idx
		// of their ShopCarTogCtrl.
		EventDelegate.Add(m_MainUICtrl.mToggleBuy1.onChange, OnBuyOneToggleChange);	
        EventDelegate.Add(m_MainUICtrl.mToggleBuy2.onChange, OnBuyOneToggleChange);	
        EventDelegate.Add(m_MainUICtrl.mToggleBuy3.onChange, OnBuyOneToggleChange);
        m_MainUICtrl.m_EL_Btn_Filter.onClick = OnClickBtnFilter_Choose;
		m_MainUICtrl.m_EL_Btn_Sort.onClick = OnClickBtnSort_Choose;
		m_MainUICtrl.m_EL_Btn_Filter_All.onClick = OnClickBtnFilter_All;
		m_MainUICtrl.m_EL_Btn_Filter_Gold.onClick = OnClickBtnFilter_Gold;
		m_MainUICtrl.m_EL_Btn_Filter_Dia.onClick = OnClickBtnFilter_Dia;
		m_MainUICtrl.m_EL_Btn_Filter_Discount.onClick = OnClickBtnFilter_Discount;
		m_MainUICtrl.m_EL_Btn_Filter_Vip.onClick = OnClickBtnFilter_Vip;
		m_MainUICtrl.m_EL_Btn_Filter_Clothes.onClick = OnClickBtnFilter_Clothes;
		m_MainUICtrl.m_EL_Btn_Filter_Hair.onClick = OnClickBtnFilter_Hair;
		m_MainUICtrl.m_EL_Btn_Filter_Facial.onClick = OnClickBtnFilter_Facial;
		m_MainUICtrl.m_EL_Btn_Filter_Tops.onClick = OnClickBtnFilter_Tops;
		m_MainUICtrl.m_EL_Btn_Filter_Bottoms.onClick = OnClickBtnFilter_Bottoms;
		m_MainUICtrl.m_EL_Btn_Filter_Shoes.onClick = OnClickBtnFilter_Shoes;
		m_MainUICtrl.m_EL_Btn_Filter_Accessories.onClick = OnClickBtnFilter_Accessories;
		m_MainUICtrl.m_EL_Btn_Filter_Mask.onClick = OnClickBtnFilter_Mask;
		m_MainUICtrl.m_EL_Btn_Filter_Wing.onClick = OnClickBtnFilter_Wing;
		m_MainUICtrl.m_EL_Btn_Filter_Handheld.onClick = OnClickBtnFilter_Handheld;
		m_MainUICtrl.m_EL_Btn_Filter_Badge.onClick = OnClickBtnFilter_Badge;
		m_MainUICtrl.m_EL_Btn_Filter_Other.onClick = OnClickBtnFilter_Other;
		m_MainUICtrl.m_EL_Btn_Filter_Item.onClick = OnClickBtnFilter_Props;
		m_MainUICtrl.m_EL_Spr_BlackMask.onClick = OnClickFilter_BlackMask;
		
		
	}
	
	public override void SysFinalize()
	{
		base.SysFinalize();
		// Drops the row controller references after the base finalize; the row objects are not
		// destroyed here.
		m_ListShowNodeUICtrl.Clear();
	}

	//判断道具是否可以出现在商城
	private bool CanPropsBeInShop(ref ResTable.ResMartProps stShopProp)
	{
		// A null record or one whose shop flag is 0 is left out of the shop; any other flag value
		// keeps it.
		if (null == stShopProp)
		{
			return false;
		}
		
		if (0 == stShopProp.iIsInShop)                 //商场标志(0:不包含,1:包含)
		{
			return false;	
		}
		
		return true;
	}
	
	//判断时装是否可以出现在商城
	private bool CanClothingBeInShop(ref ResTable.ResMartEquip stShopEquip, ref ResTable.ResEquip stEquip)
	{
		// Both the sale record and its equip record must exist. SysEnterCo passes the result of an
		// id lookup, which may be null.
		if (null == stShopEquip || null == stEquip)
		{
			return false;
		}
		
		if (0 == stShopEquip.iIsInShop)                 //商场标志(0:不包含,1:包含)
		{
			return false;	
		}
		
		// A bGender of 3 passes for either sex; any other value must equal mCurrentSex. With
		// mCurrentSex 2, gender 1 is dropped and genders 2 and 3 are kept.
		if (3 != stEquip.bGender && (int)stEquip.bGender != mCurrentSex)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Switches to the bag page. It resets the filters, destroys any cart rows, seeds the working
	/// outfit from the committed one, lets the bag system show its items, rebuilds the avatar from
	/// the committed outfit and recomputes charm.
	/// </summary>
	private void CreateBagInfo()
	{
        m_CurPageType = PageType.Bag;
		UpdateCommUi();
		//初始化过滤器
		m_CurShopFirstFilter = FirstFilter.All;
		m_CurShopSecondFilter = SecondFilter.All;
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_All);
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_All_Bkg_Sel, m_MainUICtrl.m_Spr_All_Bkg_Unsel);
		
		ClearShowNode();
		
		// The working list starts as a copy of the committed outfit, so try-ons in the bag begin
		// from what is already worn.
		m_listTempWearClothing.Clear();
		for (int i = 0; i < m_listWearClothing.Count; ++i)
		{
			m_listTempWearClothing.Add(m_listWearClothing[i]);
		}
		
		//这里也传递数据给背包显示而已
		Bag.ShowBag();
		
		CreateBagAvatar();
		
		UpdateCharm();
	}
	
	/// <summary>
	/// Switches to the shop page and builds the unfiltered item list. fromBag is true when
	/// SaveWearForBag has just sent the bag outfit; in that case the current avatar is kept and no
	/// expiry check is made.
	/// </summary>
	private void CreateShopInfo(bool fromBag = false)
	{
		m_CurPageType = PageType.Shop;
		UpdateCommUi();
		//初始化过滤器
		m_CurShopFirstFilter = FirstFilter.All;
		m_CurShopSecondFilter = SecondFilter.All;
		m_CurShopCharacteristic = Characteristic.All;
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_All);
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_All_Bkg_Sel, m_MainUICtrl.m_Spr_All_Bkg_Unsel);
		
		Bag.CloseBag();
		
		CreateShopItems(FirstFilter.All, SecondFilter.All, Characteristic.All);
		if(!fromBag)
		{
			// Worn items that the bag reports as expired are removed from the committed outfit. If
			// any were removed, the remaining outfit is sent to the server.
			bool bNeedUpdate = false;
			for (int i = 0; i < m_listWearClothing.Count; ++i)
			{
				CBagClothing itemBag = FindInBag(m_listWearClothing[i].iResID, m_listWearClothing[i].wIndex);
				if (null != itemBag)
				{
					if (itemBag.IsExpired())
					{
						bNeedUpdate = true;
						m_listWearClothing.Remove(m_listWearClothing[i]);
					}
				}
			}
			if (bNeedUpdate)
			{
				SendWearClothingRequest(m_listWearClothing);
			}
			// Built only when not arriving from the bag, so the shop avatar wears the committed
			// outfit or is bare when mCurrentSex differs from the player's sex.
			CreateShopAvatar();
		}
		UpdateCharm();
		
		// Rebuilds the cart from the working outfit and updates the badge, so items tried on
		// earlier still count.
		UpdateShopCart();
		UpdateShopCartBtnTipsCount();
	}
	
	//清除节点
	private void ClearShowNode()
	{
		// Destroys at once the GameObject of each cart row or shop node held in the list, then
		// empties it. Entries of any other type are only dropped from the list.
		for(int i = 0; i < m_ListShowNodeUICtrl.Count; i++)
		{
			if( m_ListShowNodeUICtrl[i] is ShopItemCtrl )
			{
				GameObject.DestroyImmediate( ((ShopItemCtrl)m_ListShowNodeUICtrl[i]).gameObject );
			}
			else if(m_ListShowNodeUICtrl[i] is ShopNodeUICtrl)
			{
				GameObject.DestroyImmediate( ((ShopNodeUICtrl)m_ListShowNodeUICtrl[i]).gameObject );
			}
		}
		m_ListShowNodeUICtrl.Clear();
	}
	
	/// <summary>
	/// Passes only when both records exist, the sale record's first and second shop types fit the
	/// current type filters, and the characteristic filter matches.
	/// </summary>
	private bool IsTypeMatchingInShop(ref ResTable.ResMartEquip stShopEquip, ref ResTable.ResEquip stEquip)
	{
		if (null == stShopEquip || null == stEquip)
		{
			return false;
		}
		
		if (!IsInShopCurrentType(stShopEquip.iShopFirstType, stShopEquip.iShopSecondType, m_CurShopFirstFilter, m_CurShopSecondFilter))
		{
			return false;
		}
		
		if (!IsCharacteristicMatching(stShopEquip, stEquip))
		{
			return false;
		}
		
		return true;
	}
	
	//创建物品列表
	private void CreateShopItems(FirstFilter cFirst, SecondFilter cSecond, Characteristic eChar)
	{
		// The filters are stored first because IsTypeMatchingInShop and IsCharacteristicMatching
		// read the fields, not these parameters.
		m_CurShopFirstFilter = cFirst;
		m_CurShopSecondFilter = cSecond;
		m_CurShopCharacteristic = eChar;
		
		m_listShowingItem.Clear();
		// Clothing rows come first, in the current sort order of m_listShopClothing, followed by
		// props.
		for (int i = 0; i < m_listShopClothing.Count; ++i)
		{
			ResTable.ResMartEquip stShopEquip = m_listShopClothing[i];
			ResTable.ResEquip stEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stShopEquip.iItemID);
			if (!IsTypeMatchingInShop(ref stShopEquip, ref stEquip))
			{
				continue;
			}
			
				MartItem m = new MartItem();
				m.m_eType = ItemType.Clothing;
				m.m_srMartClothing = m_listShopClothing[i];
				m_listShowingItem.Add(m);
		}
		
		// Props are added only when the first filter is All or Props, and only the characteristic
		// filter is applied to them.
		if ((FirstFilter.All == m_CurShopFirstFilter) || (FirstFilter.Props == m_CurShopFirstFilter))
		{
			for (int i = 0; i < m_listShopProps.Count; ++i)
			{
				if (!IsCharacteristicMatching(m_listShopProps[i]))
				{
					continue;
				}
				MartItem m = new MartItem();
				m.m_eType = ItemType.Props;
				m.m_stMartProp = m_listShopProps[i];
				m_listShowingItem.Add(m);
			}
		}
		
		// Only the row count is bound. OnNodeShow fills rows on demand, so m_listShowingItem must
		// not change without binding again.
		m_MainUICtrl.m_InfinitList.m_bFirstItemBottom = true;
		m_MainUICtrl.m_InfinitList.BindDataSource(m_listShowingItem.Count, OnNodeShow);

	}
	
	/// <summary>
	/// Fills a recycled row transform for data index nDataIndex. It looks the sale record up again
	/// by sale id, fetches the equip or prop record, shows both, passing the player's VIP for
	/// clothing, and then requests the icon. Rows of any other type stay as they are.
	/// </summary>
	private void OnNodeShow(Transform t, int nDataIndex)
	{
		ShopNodeUICtrl uiCtrl = t.GetComponent<ShopNodeUICtrl>();
		if (m_listShowingItem[nDataIndex].m_eType == ItemType.Clothing)
		{
			ResTable.ResMartEquip martITem = CGameSystem.RecordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, m_listShowingItem[nDataIndex].m_srMartClothing.iSaleID);
			ResTable.ResEquip equipInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, martITem.iItemID);
			uiCtrl.Show(ref martITem, ref equipInfo, CGameRoot.GetGameSystem<PlayerSys>().self.VIP);
		}
		else if (m_listShowingItem[nDataIndex].m_eType == ItemType.Props)
		{
			ResTable.ResMartProps martItem = CGameSystem.RecordSys.GetRecord<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps, m_listShowingItem[nDataIndex].m_stMartProp.iSaleID);
			ResTable.ResProp propInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(CRecordMgrSys.cIdxProp, martItem.iItemID);
			uiCtrl.Show(ref martItem, ref propInfo);
		}
		else
		{
			return;
		}
		LoadNodeIcon(uiCtrl.ResID, nDataIndex);
	}
	
	/// <summary>
	/// Loads the icon from item/&lt;resID&gt;.png. The list reuses row transforms, so the callback
	/// finds the row for nDataIndex again and applies the texture only if that row still shows
	/// nResID. An icon for item 1001 that arrives after the row has been reused for 1002 is
	/// dropped.
	/// </summary>
	private void LoadNodeIcon(int nResID, int nDataIndex)
	{
		string strPath = "item/" + nResID.ToString() + ".png";
        CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Shop, strPath,
			new DIconDoneCallBack(
			delegate(Texture2D text)
			{
				if (null == text)
				{
					return;
				}
				Transform t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nDataIndex);
				if (null == t)
				{
					return;
				}
				ShopNodeUICtrl uiCtrl = t.GetComponent<ShopNodeUICtrl>();
				if (null == uiCtrl)
				{
					return;
				}
				if (nResID != uiCtrl.ResID)
				{
					return;
				}
				uiCtrl.m_Txt_Icon.mainTexture = text;
				uiCtrl.m_Txt_Icon.SetDirty();
				}));
	}

	/// <summary>
	/// Toggles an owned bag item on the preview. If the avatar wears nResID it is taken off;
	/// otherwise it is put on with bag index nIndex. Each branch reaches OnPutOnResLoadFinish,
	/// directly or as a load callback, or hides the waiting mask. Ids of 0 or below are ignored.
	/// </summary>
	public void PutClothing(int nResID, ushort nIndex)
	{
		if (0 >= nResID)
		{
			return;
		}
		
		if (m_MainUICtrl.m_Sou_TryClothing)
		{
			m_MainUICtrl.m_Sou_TryClothing.PlayAudio();
		}
		
	// Taking off removes the first working entry with this id, then decides what fills the slot.
	if (mAvatarCur.HasInBody(nResID))//脱掉
	{
			for (int i = 0; i < m_listTempWearClothing.Count; ++i)
			{
				if (nResID == m_listTempWearClothing[i].iResID)
				{
					m_listTempWearClothing.Remove(m_listTempWearClothing[i]);
					break;
				}
			}
			
			int baseid = CGameRoot.GetGameSystem<PlayerSys>().self.GetInitEquipIdById(nResID);
			// A non-zero id from GetInitEquipIdById is put back in place of the removed item.
			if(baseid  != 0)
			{
						// If that id is a default part, the part's resources are deleted and the
						// finish handler runs at once with a null list. Otherwise every bag copy
						// with that id is added to the working list with its bag index and loaded
						// onto the avatar.
						if(mAvatarCur.IsDefaultPart(baseid))
						{
								 mAvatarCur.GetNeedPartInfo(baseid);
								mAvatarCur.DeletePartResourece();
								OnPutOnResLoadFinish(null);
						}
						else
						{
							
									List<CSEquipItem> listClothing = new List<CSEquipItem>();
									Bag.GetNormalClothing(ref listClothing);
									for (int j = 0; j < listClothing.Count; ++j)
									{
										if (baseid == listClothing[j].iResID)
										{
											CSEquipBrief cs = new CSEquipBrief();
											cs.iResID = baseid;
											cs.wIndex = listClothing[j].wIndex;
											m_listTempWearClothing.Add(cs);
										}
									}
									mAvatarCur.GetNeedPartInfo(baseid);
									mAvatarCur.LoadAvatar(OnPutOnResLoadFinish);
						}
			}
			else if (!CAvatar.IsPart(nResID))//已经在格子里面碰撞了一下
			{
				mAvatarCur.GetNeedPartInfo(nResID);
				mAvatarCur.DeletePartResourece();
				OnPutOnResLoadFinish(null);
			}
				
			else
			{
				CGameSystem.HideWaitingMask();
			}
        }
	else //穿上
	{
			// The entry keeps the item's bag index. UpdateShopCart only takes entries with wIndex
			// 0, so owned items put on here stay out of the cart.
			CSEquipBrief cs = new CSEquipBrief();
			cs.iResID = nResID;
			cs.wIndex = (ushort)nIndex;
	    	
			m_listTempWearClothing.Add(cs);
			mAvatarCur.GetNeedPartInfo(nResID);
	     	mAvatarCur.LoadAvatar(OnPutOnResLoadFinish);
			
	    }
	
		//触发提示
		GuiderSys objGuider = CGameRoot.GetGameSystem<GuiderSys>();
		if(objGuider !=null&&objGuider.m_bIsShowing[(int)EGuiderType.ECharmGuider])
		{
			if(objGuider.m_curGuiderUI != null)
			{
				Charm_GuiderUICtrl uictrl = objGuider.m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
				if(uictrl != null)
				{
					uictrl.NextStep();
				}
			}
		}
	}
	
	/// <summary>
	/// Same take-off branch as PutClothing, but with no sound, no put-on case and no guider step.
	/// If the avatar does not wear nResID, nothing happens.
	/// </summary>
	public void PutOffClothing(int nResID, ushort nIndex)
	{
		if (0 >= nResID)
		{
			return;
		}
		if (mAvatarCur.HasInBody(nResID))//脱掉
		{
			for (int i = 0; i < m_listTempWearClothing.Count; ++i)
			{
				if (nResID == m_listTempWearClothing[i].iResID)
				{
					m_listTempWearClothing.Remove(m_listTempWearClothing[i]);
					break;
				}
			}

			int baseid = CGameRoot.GetGameSystem<PlayerSys>().self.GetInitEquipIdById(nResID);
			if(baseid  != 0)
			{
				if(mAvatarCur.IsDefaultPart(baseid))
				{
					
						mAvatarCur.GetNeedPartInfo(baseid);
						mAvatarCur.DeletePartResourece();
						OnPutOnResLoadFinish(null);
					
				}
				else
				{
					
					List<CSEquipItem> listClothing = new List<CSEquipItem>();
					Bag.GetNormalClothing(ref listClothing);
					for (int j = 0; j < listClothing.Count; ++j)
					{
						if (baseid == listClothing[j].iResID)
						{
							CSEquipBrief cs = new CSEquipBrief();
							cs.iResID = baseid;
							cs.wIndex = listClothing[j].wIndex;
							m_listTempWearClothing.Add(cs);
						}
					}
					mAvatarCur.GetNeedPartInfo(baseid);
					mAvatarCur.LoadAvatar(OnPutOnResLoadFinish);
				}
			}
			else if (!CAvatar.IsPart(nResID))//已经在格子里面碰撞了一下
			{
				mAvatarCur.GetNeedPartInfo(nResID);
				mAvatarCur.DeletePartResourece();
				OnPutOnResLoadFinish(null);
			}
				
			else
			{
				CGameSystem.HideWaitingMask();
			}
			
		}
	}
	
	/// <summary>
	/// Moves the highlight: clears the previously selected row if it is still on screen, then
	/// highlights the clicked row and remembers its index. If the clicked row is not found, the old
	/// index is kept.
	/// </summary>
	public void OnShopPropNodeClick(int nIndex)
	{
		Transform t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(m_nSelectedNodeIndex);
		if (null != t)
		{
			ShopNodeUICtrl ctrlSelected = t.GetComponent<ShopNodeUICtrl>();
			ctrlSelected.SetSelected(false);
		}
		
		t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nIndex);
		
		if (null == t)
		{
			return;
		}
		else
		{
			ShopNodeUICtrl ctrlSelected = t.GetComponent<ShopNodeUICtrl>();
			ctrlSelected.SetSelected(true);
			m_nSelectedNodeIndex = nIndex;
		}
	}
	
	/// <summary>
	/// Moves the highlight like OnShopPropNodeClick, then tries the clothing at nIndex on or off.
	/// The waiting mask shown here is hidden by OnPutOnResLoadFinish or by PutOff's fallback
	/// branch.
	/// </summary>
	public void OnShopClothingNodeClick(int nIndex)
	{
		Transform t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(m_nSelectedNodeIndex);
		if (null != t)
		{
			ShopNodeUICtrl ctrlSelected = t.GetComponent<ShopNodeUICtrl>();
			ctrlSelected.SetSelected(false);
		}
		
		t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nIndex);
		if (null == t)
		{
			return;
		}
		else
		{
			ShopNodeUICtrl ctrlSelected = t.GetComponent<ShopNodeUICtrl>();
			ctrlSelected.SetSelected(true);
			m_nSelectedNodeIndex = nIndex;
		}
		
		// Read again by sale id from the displayed row, so nIndex must refer to a clothing row in
		// m_listShowingItem.
		ResTable.ResMartEquip stMartEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, m_listShowingItem[nIndex].m_srMartClothing.iSaleID);
		if (m_MainUICtrl.m_Sou_TryClothing)
		{
			m_MainUICtrl.m_Sou_TryClothing.PlayAudio();
		}
		CGameSystem.ShowWaitingMask();
		if (null != stMartEquip)
		{
			if (mAvatarCur.HasInBody(stMartEquip.iItemID))
			{
				PutOff(stMartEquip.iItemID);
			}
			else
			{
				// wIndex 0 marks a shop try-on, which UpdateShopCart later turns into a cart
				// entry.
				CSEquipBrief cs = new CSEquipBrief();
				cs.iResID = stMartEquip.iItemID;
				cs.wIndex = 0;
				m_listTempWearClothing.Add(cs);
				mAvatarCur.GetNeedPartInfo(stMartEquip.iItemID);
				mAvatarCur.LoadAvatar(OnPutOnResLoadFinish);
			}
		}
	}
	
	/// <summary>
	/// Removes the working entries for itemid and restores the slot the same way PutClothing does:
	/// the item from GetInitEquipIdById if that id is non-zero, otherwise deletion of the part or
	/// only hiding the mask.
	/// </summary>
	private void PutOff(int itemid)
	{
		int defaultid = CGameRoot.GetGameSystem<PlayerSys>().self.GetInitEquipIdById(itemid);
		
		for (int i = 0; i < m_listTempWearClothing.Count; ++i)
		{
			if (m_listTempWearClothing[i].iResID == itemid)
			{
				m_listTempWearClothing.Remove(m_listTempWearClothing[i]);
			}
		}
		
		
		if(defaultid != 0)
		{
			if(mAvatarCur.IsDefaultPart(defaultid))
			{
					 mAvatarCur.GetNeedPartInfo(defaultid);
					mAvatarCur.DeletePartResourece();
					OnPutOnResLoadFinish(null);
			}
			else
			{
						List<CSEquipItem> listClothing = new List<CSEquipItem>();
						Bag.GetNormalClothing(ref listClothing);
						for (int j = 0; j < listClothing.Count; ++j)
						{
							if (defaultid == listClothing[j].iResID)
							{
								CSEquipBrief cs = new CSEquipBrief();
								cs.iResID = defaultid;
								cs.wIndex = listClothing[j].wIndex;
								m_listTempWearClothing.Add(cs);
							}
						}
						mAvatarCur.GetNeedPartInfo(defaultid);
						mAvatarCur.LoadAvatar(OnPutOnResLoadFinish);
			}
		}
		else if(!CAvatar.IsPart(itemid))
		{
			mAvatarCur.GetNeedPartInfo(itemid);
			mAvatarCur.DeletePartResourece();
			OnPutOnResLoadFinish(null);
		}
							
		else
		{
			CGameSystem.HideWaitingMask();
		}										
			
	}
	
	/// <summary>
	/// Opens the prop buy dialog with the prop's name, the row's icon texture and the sale record.
	/// The purchase itself goes out from OnBtnClick_BuyOneProp.
	/// </summary>
	public void OnShopPropsNodeBuyBtnClick(ShopNodeUICtrl ctrl)
	{
		if (null == m_oBuyOneCtrl)
		{
			return;
		}
		
		ResTable.ResMartProps martInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps, ctrl.MartID);
		ResTable.ResProp propInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(CRecordMgrSys.cIdxProp, ctrl.ResID);
		m_oBuyOneCtrl.Show(propInfo.szName.TdrBytesToString(), ctrl.m_Txt_Icon.mainTexture, martInfo);
	}
	
	/// <summary>
	/// Passes the row's sale id, item id and icon to BuyOneClothing as a normal purchase, not a
	/// renewal.
	/// </summary>
	public void OnShopClothingNodeBuyBtnClick(ShopNodeUICtrl ctrl)
	{
		if(null == ctrl)
		{
			return;
		}

		BuyOneClothing(ctrl.MartID, ctrl.ResID, ctrl.m_Txt_Icon.mainTexture);
	}
	
	/// <summary>
	/// Prepares the single-item dialog. The item must be in the filtered shop list. A sale id of 0
	/// is replaced by the record's own sale id. The ids and the renewal flag are cached, the dialog
	/// is shown, and SetToggleBuy picks the first duration on offer and its price.
	/// </summary>
	public void BuyOneClothing(int nMartID, int nResID, UnityEngine.Texture icon, bool bRecharge = false)
	{
		ResTable.ResMartEquip stSaleEquip = GetShopEquip(nResID);
		if (null == stSaleEquip)
		{
			CGameSystem.msgBox.ShowOK("提示", "无法购买该商品", null);
			return;	
		}
		ResTable.ResEquip stEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, nResID);
		if (null == stEquip)
		{
			return;
		}
		
		if (0 == nMartID)
		{
			nMartID = stSaleEquip.iSaleID;
		}
		m_stBuyOneCache.Clear();
		m_stBuyOneCache.m_nResID = nResID;
		m_stBuyOneCache.m_nMartID = nMartID;
		m_bBuyOneRecharge = bRecharge;
		
		NGUITools.SetActive(m_MainUICtrl.m_Spt_BuyOneFrame.gameObject, true);
		// Money type 3 shows the diamond sprite and type 1 shows m_SpriteMoney; any other value
		// shows neither.
		m_MainUICtrl.m_SpriteDia.gameObject.SetActive(3 == stEquip.iMoneyType);
		m_MainUICtrl.m_SpriteMoney.gameObject.SetActive(1 == stEquip.iMoneyType);
		m_MainUICtrl.m_SpriteCloseName.text = stEquip.szName.TdrBytesToString();
		m_MainUICtrl.m_UITextureClose.mainTexture = icon;
		SetToggleBuy(stSaleEquip, stEquip);
	}
	
	//设置购买单个购买时的时长和显示
	private void SetToggleBuy(ResTable.ResMartEquip desceqip,ResTable.ResEquip reseqip)
	{
		//点击到了购买，装备的折扣设置
		float scale = DiscountScale(desceqip);
		
		//先关闭选项点击
		m_MainUICtrl.mToggleBuy1.collider.enabled = false;
		// All three toggles are locked and cleared first. Only durations the sale record offers
		// are unlocked again below, so an unsold option cannot be picked.
		m_MainUICtrl.mToggleBuy2.collider.enabled = false;
		m_MainUICtrl.mToggleBuy3.collider.enabled = false;
		
		//toggl没有被点击
		m_MainUICtrl.mToggleBuy1.value = false;
		m_MainUICtrl.mToggleBuy2.value = false;
		m_MainUICtrl.mToggleBuy3.value = false;
		
		
		// Durations are checked in the order 7 days, 30 days, forever. The first one offered is
		// selected and priced, and later ones are only unlocked. With iIsSeven 0, iIsSixty 1, a
		// 30-day price of 200 and iDiscount 80, Day30 is chosen at (int)(200*0.8)=160.
		bool flag = false;
		
		//七天购买方式判断
		if(1 == desceqip.iIsSeven)
		{
			m_MainUICtrl.m_SevenText.color = Color.white;
			m_MainUICtrl.mToggleBuy1.collider.enabled = true;
			flag = true;
			
			m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Day7;
			// The cast truncates, so a price of 99 at scale 0.85 gives 84.15, which becomes 84.
			m_stBuyOneCache.m_nPrice = (int)(reseqip.iSevenDayPrice * scale);
			m_MainUICtrl.m_MoneyLabel.text = ((int)(reseqip.iSevenDayPrice * scale)).ToString();
			
			m_MainUICtrl.mToggleBuy1.value = true;
		}
		else
		{
			 m_MainUICtrl.m_SevenText.color = Color.gray;
		}
		
		//三十天方式判断
		if(1 == desceqip.iIsSixty)
		{
			m_MainUICtrl.m_ThrityText.color = Color.white;
			
			// iIsSixty controls the Day30 option, priced from iThirtyDayPrice.
			if(!flag)
			{
				flag = true;
				m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Day30;
				m_stBuyOneCache.m_nPrice = (int)(reseqip.iThirtyDayPrice * scale);
				m_MainUICtrl.m_MoneyLabel.text = ((int)(reseqip.iThirtyDayPrice * scale)).ToString();
				m_MainUICtrl.mToggleBuy2.value = true;
			}
			m_MainUICtrl.mToggleBuy2.collider.enabled = true;
			
		}
		else
		{
			 m_MainUICtrl.m_ThrityText.color = Color.gray;
		}
		
		//永久方式判断
		if(1 == desceqip.iIsForEver)
		{
			m_MainUICtrl.m_ForeverText.color = Color.white;
			if(!flag)
			{
				flag = true;
				m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Forever;
				m_stBuyOneCache.m_nPrice = (int)(reseqip.iAllDayPrice * scale);
				m_MainUICtrl.m_MoneyLabel.text = ((int)(reseqip.iAllDayPrice * scale)).ToString();
				m_MainUICtrl.mToggleBuy3.value = true;
			}
			m_MainUICtrl.mToggleBuy3.collider.enabled = true;
			
		}
		else
		{
			 m_MainUICtrl.m_ForeverText.color = Color.gray;
		}
	}
	
	private void OnBtnClick_ShopCartItemDel(GameObject click)
	{
		// The close button is a child of the row, so the ShopItemCtrl is read from its parent.
		// Rows whose sale id is no longer in the cart list are ignored.
		ShopItemCtrl scrpit = click.transform.parent.GetComponent<ShopItemCtrl>();
		if (null != scrpit && mShopCarMartIDList.Contains(scrpit.mShopID))
		{
			mShopCarMartIDList.Remove(scrpit.mShopID);
			
			//删除时自动回到购买之前的状态			
			
			//删除，相当于点击不购买
			
			//脱下衣服
			PutOff(scrpit.mBagID);
			
			//移除这一项
			m_ListShowNodeUICtrl.Remove( scrpit );
			
			GameObject.DestroyImmediate(scrpit.gameObject);
			scrpit = null;
			
			UIGrid objBagGird = m_MainUICtrl.mShopCarUIGird.GetComponent<UIGrid>();
			// After the row is destroyed, the grid is laid out again and the totals are recomputed
			// from the remaining rows.
			objBagGird.Reposition();
			
			UpdateShopCarMoney();
		}
	}
	
	private void ButtonSumClose(GameObject click)
	{
		// Hides the single-item dialog; the cached choice stays until the next BuyOneClothing.
		m_MainUICtrl.m_Spt_BuyOneFrame.gameObject.SetActive(false);
	}
	
	private void OnBtClick_BuyOneConfirm(GameObject click)
	{
		List<BuyClothingInfo> list = new List<BuyClothingInfo>();
		// A one-line list holding a copy of the cached dialog choice, so the cart path and this
		// path share IsMoneyEnough and SendBuyClothingMsg.
		list.Add(m_stBuyOneCache);
		
		// If the money check fails, the dialog stays open. CanBuyClothing runs only after the
		// dialog is closed, so its message boxes are not covered by it.
		if(!IsMoneyEnough(list))
		{
			return;
		}
		
		m_MainUICtrl.m_Spt_BuyOneFrame.gameObject.SetActive(false);
		
		if (!CanBuyClothing(m_stBuyOneCache.m_nResID, m_stBuyOneCache.m_eTimeLimit))
		{
			return;	
		}

		if (m_bBuyOneRecharge)
		{
			SendClothingRechargeMsg(m_stBuyOneCache.m_nMartID, m_stBuyOneCache.m_nResID, m_stBuyOneCache.m_eTimeLimit, m_stBuyOneCache.m_nPrice);
		}
		else
		{
			SendBuyClothingMsg(list);
		}
	}

	//是否可以购买当前的时装
	private bool CanBuyClothing(int nResID, BuyTimeLimit eTimeLimit)
	{
		// Checks the VIP level first. It then checks bag space when the item is not already owned
		// in the matching form, permanent for Forever and timed otherwise. For an owned timed item
		// it checks the longest allowed duration.
		if (!IsVipEnough(nResID))
		{
			CGameSystem.msgBox.ShowOK("提示", "对不起，您的贵族等级不足，无法购买该商品", null);
			return false;
		}
		
		if (BuyTimeLimit.Forever == eTimeLimit)
		{
			CSPerEquipData stClothing = Bag.GetPerClothing(nResID);
			if(null == stClothing)
			{
				List<CSEquipItem> listClothing = Bag.GetAllClothing();
				if (listClothing.Count >= CBagSys.ClothingBagMaxSize)
				{
					CGameSystem.msgBox.ShowOK("提示", "对不起，您的背包空位不足，无法购买该商品", null);
					return false;
				}
			}
		}
		else
		{
			CSDurEquipData stClothing = Bag.GetDurClothing(nResID);
			if (null == stClothing)
			{
				List<CSEquipItem> listClothing = Bag.GetAllClothing();
				if (listClothing.Count >= CBagSys.ClothingBagMaxSize)
				{
					CGameSystem.msgBox.ShowOK("提示", "对不起，您的背包空位不足，无法购买该商品", null);
					return false;
				}
			}
			else
			{
				// Expiry is converted from server time to local time before it is compared with
				// GameTime.Now. An item that has already expired can be renewed without the
				// duration check.
				DateTime dateTime = CUtility.ServerTimeToLocalTime(stClothing.dwExpTime);
				
				if (dateTime <= GameTime.Now)
				{
					return true;
				}
				
				TimeSpan ts = dateTime - GameTime.Now;
				if (BuyTimeLimit.Day7 == eTimeLimit)
				{
					// Remaining time plus the new duration: 25 days left plus a 7-day purchase
					// gives 32 days.
					ts += new TimeSpan(7, 0, 0, 0);
				}
				else if (BuyTimeLimit.Day30 == eTimeLimit)
				{
					ts += new TimeSpan(30, 0, 0, 0);
				}
				
				ResTable.ResEquip stResClothing = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, nResID);
				if (null == stResClothing)
				{
					// If the equip record is missing, an error is logged and the purchase is
					// allowed.
					CGameSystem.Log(ELogLevel.Error, ELogTag.ShopSys, "CanBuyClothing stClothing == null");
					return true;
				}
				
				int nMaxDurDay = stResClothing.iMaxDurDay;
				// An iMaxDurDay of 0 is treated as 999 days.
				if (nMaxDurDay == 0)
				{
					nMaxDurDay = 999;
				}
				
				// The total is compared in seconds. 32 days is 2,764,800 seconds, which is more
				// than 30 days (2,592,000), so with iMaxDurDay 30 the purchase is refused.
				if (ts.TotalSeconds > nMaxDurDay * 24 * 60 * 60)
				{
					string strNoticeInfo = "购买的[" + stResClothing.szName.TdrBytesToString() + "]（"
					+ ((BuyTimeLimit.Day7 == eTimeLimit)?"7":"30")
					+ "天）将会超过该时装的最大时间上限，无法继续购买";
					CGameSystem.msgBox.ShowOK("提示", strNoticeInfo, null);
					return false;
				}
			}
		}
		
		return true;
	}
	
	private void CloseShopCartAndReturnToShop()
	{
		// Does nothing outside the cart page. Otherwise it destroys the cart rows and rebuilds the
		// shop list with the filters that were active before.
		if (PageType.ShopCart != m_CurPageType)
		{
			return;
		}
		m_CurPageType = PageType.Shop;
		UpdateCommUi();
		ClearShowNode();
		
		CreateShopItems(m_CurShopFirstFilter, m_CurShopSecondFilter, m_CurShopCharacteristic);
		
		UpdateShopCartBtnTipsCount();
	}

	private void OnBtnClick_Shop(GameObject click)
	{
		m_PlayAni = false;
		//进入Shop时是否需要保存，如果点击前在背包界面，点击后Shop界面
		//那么需要保存，否则不需要
		bool bShowBagAndDoSave = SaveWearForBag();
		// When no save was sent, CreateShopInfo prunes expired items and rebuilds the shop avatar;
		// after a save it keeps the bag avatar.
		CreateShopInfo(bShowBagAndDoSave);
	}
	
	private void OnBtnClick_Bag(GameObject click)
	{
		//触发提示
		GuiderSys objGuider = CGameRoot.GetGameSystem<GuiderSys>();
		// While the charm guider is showing, opening the bag asks it to show its next step after a
		// delay.
		if(objGuider != null)
		{
			if(objGuider.m_bIsShowing[(int)EGuiderType.ECharmGuider])
			{
				if(objGuider.m_curGuiderUI != null)
				{
					Charm_GuiderUICtrl uictrl = objGuider.m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
					if(uictrl != null)
					{
						uictrl.OnDelayShowNext();
					}
				}
			}
		}
		
		m_PlayAni = false;
		// Switching to the bag discards any unsaved shop try-ons, because CreateBagInfo reseeds
		// the working list from the committed outfit.
		CreateBagInfo();
	}
	
	//判断购物列表的钱是否够
	private bool IsMoneyEnough(List<BuyClothingInfo> buyList)
	{
		// Sums each line's price by the equip's money type: type 1 goes to the gold total, type 3
		// to the diamond total, and other types are not counted. Lines of 120 (type 1) and 30
		// (type 3) ask BuyTokenSys for 30 diamonds and 120 gold.
		int priceMoney = 0;
		int priceDia = 0;
		for (ushort i = 0; i < buyList.Count; ++i)
		{
			ResTable.ResEquip stResMartEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, buyList[i].m_nResID);
			if (1 == stResMartEquip.iMoneyType)
			{
				priceMoney += buyList[i].m_nPrice;
			}
			else if (3 == stResMartEquip.iMoneyType)
			{
				priceDia += buyList[i].m_nPrice;
			}
		}
		
		return BuyTokenSys.CheckEnoughDiamondGold(priceDia, priceMoney);
	}
	
	//点击购买购物车中的时装
	private void OnBtnClick_ShopCartBuy(GameObject click)
	{
		// Builds one purchase line for each cart sale id that has a cart row, taking the duration
		// and price from that row. The first CanBuyClothing failure cancels the whole purchase.
		// Sale ids without a row, such as items hidden by gender, are skipped.
		m_bBuyFromShopCar = true;
		List<BuyClothingInfo> buyList = new List<BuyClothingInfo>();
		for (int i = 0; i < mShopCarMartIDList.Count; i++)
		{
			ResTable.ResMartEquip stSaleEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, mShopCarMartIDList[i]);
			
			for (int k = 0; k < m_ListShowNodeUICtrl.Count; k++)
			{
				// Every entry is cast to ShopItemCtrl, so this only works while the list holds
				// cart rows.
				if (((ShopItemCtrl)m_ListShowNodeUICtrl[k]).mShopID == mShopCarMartIDList[i])
				{
					if (!CanBuyClothing(stSaleEquip.iItemID, ((ShopItemCtrl)m_ListShowNodeUICtrl[k]).m_eTimeLimit))
					{
						return;
					}
					BuyClothingInfo b = new BuyClothingInfo();
					b.m_nMartID = mShopCarMartIDList[i];
					b.m_nResID = stSaleEquip.iItemID;
					b.m_eTimeLimit = ((ShopItemCtrl)m_ListShowNodeUICtrl[k]).m_eTimeLimit;
					b.m_nPrice = ((ShopItemCtrl)m_ListShowNodeUICtrl[k]).m_nPrice;
					buyList.Add(b);
					break;
				}
			}
		}
		
        if (!IsMoneyEnough(buyList))
		{
			return;
		}
        
		SendBuyClothingMsg(buyList);
		
		// Set after the request is sent, so the buy response saves the outfit with the new bag
		// indices.
		saveall = true;
	}

	private void OnClickBtnFilter_Choose(GameObject click)
	{
		// Opens the filter popup. It closes again when a filter is chosen or the black mask is
		// clicked.
		m_MainUICtrl.m_ChooseFilterFrame.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Cycles the sort mode from Defult to Price_Up to Price_Down and back, re-sorts the clothing
	/// list and shows the matching label. Price sorts group by money type and then by seven-day
	/// price, with sale id breaking ties.
	/// </summary>
	private void OnClickBtnSort_Choose(GameObject click)
	{
		if (SortType.Defult == m_CurSortType)
		{
			m_CurSortType = SortType.Price_Up;
			m_listShopClothing.Sort(
			delegate(ResTable.ResMartEquip data1, ResTable.ResMartEquip data2)
			{
				// Equal sale ids return 0 before any other test, so an item compared with itself
				// counts as equal, as List.Sort requires.
				if (data1.iSaleID == data2.iSaleID)
				{
					return 0;
				}
				ResTable.ResEquip equip1 = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, data1.iItemID);
				ResTable.ResEquip equip2 = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, data2.iItemID);
				// Ascending: lower money types come first, then lower seven-day prices. Among
				// type-1 items, a price of 50 comes before 80.
				if (equip1.iMoneyType == equip2.iMoneyType)
				{
					if (equip1.iSevenDayPrice == equip2.iSevenDayPrice)
					{
						return (data1.iSaleID > data2.iSaleID)?1:-1;
					}
					else
					{
						return (equip1.iSevenDayPrice > equip2.iSevenDayPrice)?1:-1;
					}
				}
				else
				{
					return (equip1.iMoneyType > equip2.iMoneyType)?1:-1;
				}
			});
			m_MainUICtrl.m_Btn_Sort_Text_Defult.gameObject.SetActive(false);
			m_MainUICtrl.m_Btn_Sort_Text_PriceUp.gameObject.SetActive(true);
			m_MainUICtrl.m_Btn_Sort_Text_PriceDown.gameObject.SetActive(false);
		}
		else if (SortType.Price_Up == m_CurSortType)
		{
			m_CurSortType = SortType.Price_Down;
			m_listShopClothing.Sort(
			delegate(ResTable.ResMartEquip data1, ResTable.ResMartEquip data2)
			{
				if (data1.iSaleID == data2.iSaleID)
				{
					return 0;
				}
				ResTable.ResEquip equip1 = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, data1.iItemID);
				ResTable.ResEquip equip2 = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, data2.iItemID);
				// Descending is the exact mirror: higher money type, then higher seven-day price,
				// then higher sale id first.
				if (equip1.iMoneyType == equip2.iMoneyType)
				{
					if (equip1.iSevenDayPrice == equip2.iSevenDayPrice)
					{
						return (data1.iSaleID < data2.iSaleID)?1:-1;
					}
					else
					{
						return (equip1.iSevenDayPrice < equip2.iSevenDayPrice)?1:-1;
					}
				}
				else
				{
					return (equip1.iMoneyType < equip2.iMoneyType)?1:-1;
				}
			});
			
			m_MainUICtrl.m_Btn_Sort_Text_Defult.gameObject.SetActive(false);
			m_MainUICtrl.m_Btn_Sort_Text_PriceUp.gameObject.SetActive(false);
			m_MainUICtrl.m_Btn_Sort_Text_PriceDown.gameObject.SetActive(true);
		}
		else if (SortType.Price_Down == m_CurSortType)
		{
			m_CurSortType = SortType.Defult;
			m_listShopClothing.Sort(
			delegate(ResTable.ResMartEquip data1, ResTable.ResMartEquip data2)
			{
				if (data1.iSaleID > data2.iSaleID)
				{
					return -1;
				}
				else if (data1.iSaleID == data2.iSaleID)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			});
			
			m_MainUICtrl.m_Btn_Sort_Text_Defult.gameObject.SetActive(true);
			m_MainUICtrl.m_Btn_Sort_Text_PriceUp.gameObject.SetActive(false);
			m_MainUICtrl.m_Btn_Sort_Text_PriceDown.gameObject.SetActive(false);
		}
		
		// Rows are rebuilt only on the shop page. On other pages the new order appears the next
		// time CreateShopItems runs.
		if (m_CurPageType == PageType.Shop)
		{
			ClearShowNode();
	    	CreateShopItems(m_CurShopFirstFilter, m_CurShopSecondFilter,m_CurShopCharacteristic);
		}
	}
	
	private void ShowFilterNode(FirstFilter cFirst, SecondFilter cSecond, Characteristic cPayType = Characteristic.All)
	{
		// Closes the popup. If the filters have not changed, it returns before the list is
		// touched. cPayType is passed on as the Characteristic filter.
		m_MainUICtrl.m_ChooseFilterFrame.gameObject.SetActive(false);
		if (m_CurShopFirstFilter == cFirst
			&& m_CurShopSecondFilter == cSecond
			&& m_CurShopCharacteristic == cPayType)
		{
			return;
		}
		
		//过滤，清除现有节点，创建新的节点
		UpdateCommUi();
		//清除现有节点
		ClearShowNode();
		// Off the shop page the nodes are still cleared, but nothing is created and the stored
		// filters do not change.
		if (m_CurPageType == PageType.Shop)
		{
			//创建节点
			CreateShopItems(cFirst, cSecond, cPayType);
		}
	}
	
	private void ChangeSelectedFilterBtn(UISprite selectedSpr)
	{
		// Hides the old marker and shows the new one; the field must already hold a sprite.
		m_CurSelectedFilterBtnSpr.gameObject.SetActive(false);
		m_CurSelectedFilterBtnSpr = selectedSpr;
		m_CurSelectedFilterBtnSpr.gameObject.SetActive(true);
	}

	private void ChangeFilterBtnSeletedStatue(UISprite newSelBkg, UISprite newUnselBkg)
	{
		// Null arguments leave everything as it is. Otherwise the previous pair, if any, is set
		// back to its unselected look, and then the new pair shows its selected sprite and hides
		// its unselected one.
		if (null == newSelBkg || null == newUnselBkg)
		{
			return ;
		}
	
		if (null != m_NowFiltelBtnSelBkg)
		{
			m_NowFiltelBtnSelBkg.gameObject.SetActive(false);
		}
	
		if (null != m_NowFiltelBtnUnselBkg)
		{
			m_NowFiltelBtnUnselBkg.gameObject.SetActive(true);
		}
	
		m_NowFiltelBtnSelBkg = newSelBkg;
		m_NowFiltelBtnUnselBkg = newUnselBkg;
	
		m_NowFiltelBtnSelBkg.gameObject.SetActive(true);
		m_NowFiltelBtnUnselBkg.gameObject.SetActive(false);
	
		return ;
	}
	
	private void OnClickBtnFilter_All(GameObject click)
	{
		// Each filter handler updates both button visuals and then asks ShowFilterNode for its own
		// triple. The characteristic handlers keep both type filters at All, and the type handlers
		// reset the characteristic to All.
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_All_Bkg_Sel, m_MainUICtrl.m_Spr_All_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_All);
		ShowFilterNode(FirstFilter.All, SecondFilter.All, Characteristic.All);
	}

	private void OnClickBtnFilter_Gold(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Gold_Bkg_Sel, m_MainUICtrl.m_Spr_Gold_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Gold);
		ShowFilterNode(FirstFilter.All, SecondFilter.All, Characteristic.Gold);
	}
	
	private void OnClickBtnFilter_Dia(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Dia_Bkg_Sel, m_MainUICtrl.m_Spr_Dia_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Dia);
		ShowFilterNode(FirstFilter.All, SecondFilter.All, Characteristic.Diamond);
	}

	private void OnClickBtnFilter_Discount(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Discount_Bkg_Sel, m_MainUICtrl.m_Spr_Discount_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Discount);
		ShowFilterNode(FirstFilter.All, SecondFilter.All, Characteristic.Discount);
	}
	
	private void OnClickBtnFilter_Vip(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Vip_Bkg_Sel, m_MainUICtrl.m_Spr_Vip_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Vip);
		ShowFilterNode(FirstFilter.All, SecondFilter.All, Characteristic.Vip);
	}

	private void OnClickBtnFilter_Clothes(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Clothes_Bkg_Sel, m_MainUICtrl.m_Spr_Clothes_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Clothes);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.All);
	}

	private void OnClickBtnFilter_Hair(GameObject click)
	{
        ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Hair_Bkg_Sel, m_MainUICtrl.m_Spr_Hair_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Hair);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.Hair);
	}

	private void OnClickBtnFilter_Facial(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Facial_Bkg_Sel, m_MainUICtrl.m_Spr_Facial_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Facial);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.Facial);
	}

	private void OnClickBtnFilter_Tops(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Tops_Bkg_Sel, m_MainUICtrl.m_Spr_Tops_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Tops);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.Tops);
	}

	private void OnClickBtnFilter_Bottoms(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Bottoms_Bkg_Sel, m_MainUICtrl.m_Spr_Bottoms_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Bottoms);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.Bottoms);
	}

	private void OnClickBtnFilter_Shoes(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Shoes_Bkg_Sel, m_MainUICtrl.m_Spr_Shoes_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Shoes);
		ShowFilterNode(FirstFilter.Clothes, SecondFilter.Shoes);
	}

	private void OnClickBtnFilter_Accessories(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Accessories_Bkg_Sel, m_MainUICtrl.m_Spr_Accessories_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Accessories);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.All);
	}

	private void OnClickBtnFilter_Mask(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Mask_Bkg_Sel, m_MainUICtrl.m_Spr_Mask_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Mask);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.Mask);
	}
		
	private void OnClickBtnFilter_Wing(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Wing_Bkg_Sel, m_MainUICtrl.m_Spr_Wing_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Wing);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.Wing);
	}
		
	private void OnClickBtnFilter_Handheld(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Handheld_Bkg_Sel, m_MainUICtrl.m_Spr_Handheld_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Handheld);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.Handheld);
	}
		
	private void OnClickBtnFilter_Badge(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Badge_Bkg_Sel, m_MainUICtrl.m_Spr_Badge_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Badge);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.Badge);
	}
	
	private void OnClickBtnFilter_Other(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Other_Bkg_Sel, m_MainUICtrl.m_Spr_Other_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Other);
		ShowFilterNode(FirstFilter.Accessories, SecondFilter.Other);
	}
	
	private void OnClickBtnFilter_Props(GameObject click)
	{
		ChangeFilterBtnSeletedStatue(m_MainUICtrl.m_Spr_Item_Bkg_Sel, m_MainUICtrl.m_Spr_Item_Bkg_Unsel);
		ChangeSelectedFilterBtn(m_MainUICtrl.m_Spr_FilterBtn_Item);
		ShowFilterNode(FirstFilter.Props, SecondFilter.All);
	}

	private CBagSys Bag
	{
		// Looked up from the game root on each access rather than cached.
		get { return CGameRoot.GetGameSystem<CBagSys>(); }
	}

	private void CreateBagAvatar()
	{
		// Destroys any previous avatar, then builds one for the player's sex wearing the committed
		// outfit. OnCreateResLoadFinish completes the setup once the resources load.
		if (null != mAvatarCur)
		{
			mAvatarCur.DestoryAvatar();
			mAvatarCur = null;
		}
		
		List<int> clothinglist = new List<int>();
		for (int i = 0; i < m_listWearClothing.Count; ++i)
		{
			clothinglist.Add(m_listWearClothing[i].iResID);
		}
		
		mAvatarCur = new CAvatar((int)CGameRoot.GetGameSystem<PlayerSys>().self.sex, clothinglist);
		mAvatarCur.LoadAvatar(OnCreateResLoadFinish);
	}
	
	private void CreateShopAvatar()
	{
		if (null != mAvatarCur)
		{
			mAvatarCur.DestoryAvatar();
			mAvatarCur = null;
		}
		
		// When mCurrentSex equals the player's sex, the avatar wears the committed outfit;
		// otherwise a bare avatar of mCurrentSex is built.
		if ((int)CGameRoot.GetGameSystem<PlayerSys>().self.sex == mCurrentSex)
		{
			List<int> clothinglist = new List<int>();
			for (int i = 0; i < m_listWearClothing.Count; ++i)
			{
				clothinglist.Add(m_listWearClothing[i].iResID);
			}
			mAvatarCur = new CAvatar((int)CGameRoot.GetGameSystem<PlayerSys>().self.sex, clothinglist);
			mAvatarCur.LoadAvatar(OnCreateResLoadFinish);
		}
		else
		{
			mAvatarCur = new CAvatar(mCurrentSex);
			mAvatarCur.LoadAvatar(OnCreateResLoadFinish);
		}
	}
	
	private bool IsWearEquip(int nResID, int nIndex)
	{
		// True only when both the item id and the bag index match a committed entry.
		for (int i = 0; i < m_listWearClothing.Count; ++i)
		{
			if (m_listWearClothing[i].iResID == nResID && m_listWearClothing[i].wIndex == nIndex)
			{
				return true;
			}
		}	
		return false;
	}

	private bool OnNetResponse_WearEquip(IEvent evt)
	{
		// If the update failed, the working outfit is discarded. If it succeeded, the working list
		// becomes the committed outfit, the main character and the player's equipment are rebuilt
		// from it, and the working list is emptied.
		CNetSysEvent NetEvent = evt as CNetSysEvent;
		var stMsg = NetEvent.mMsg.stBody.stUpdateWear;
		if (CGameSystem.RemindNetResult(stMsg.iResult))
		{
			m_listTempWearClothing.Clear();
			return false;	
		}
		
		List<int> clothinglist = new List<int>();
		m_listWearClothing.Clear();
		for (int i = 0; i < m_listTempWearClothing.Count; ++i)
		{
			m_listWearClothing.Add(m_listTempWearClothing[i]);
			clothinglist.Add(m_listTempWearClothing[i].iResID);
		}
		
		m_listTempWearClothing.Clear();
		MainCharacter.Instance.CreateAvatar(clothinglist);
		CGameRoot.GetGameSystem<PlayerSys>().self.SetEquip( clothinglist);
		return false;
	}

	private bool OnNetAcount_Login(IEvent evt)
	{
		CNetSysEvent NetEvent = evt as CNetSysEvent;
		var stMsg = NetEvent.mMsg.stBody.stAccLogin;

		// Reconnects and resumes from pause keep the current outfit of an existing main character;
		// otherwise (a fresh login, or a character registered after a reconnect) it is built.
		if ((CGameRoot.GetGameSystem<CLoginSys>().CurLoginMsgType == ELoginMsgType.Reconnet ||
			CGameRoot.GetGameSystem<CLoginSys>().CurLoginMsgType == ELoginMsgType.AwakeFromPause) &&
			MainCharacter.Instance.GetMaincharacter() != null)
		{
			return false;
		}

		if (stMsg.dwResult != 0)
		{
			return false;
		}
		
		// Rebuilds the committed outfit from the login wear list. Empty slots (iResID 0) are
		// skipped, and so are repeats with the same id and bag index. Nothing past bCount is read.
		List<int> clothinglist = new List<int>();
		m_listWearClothing.Clear();
		m_listOutOfTimeClothing.Clear();
        for (int i = 0; i < stMsg.stDetail.stAccInfo.stWearList.bCount; ++i)
		{
			if (0 == stMsg.stDetail.stAccInfo.stWearList.astEquip[i].iResID)
			{
				continue;
			}
			if (IsInWearClothingList(stMsg.stDetail.stAccInfo.stWearList.astEquip[i].iResID, stMsg.stDetail.stAccInfo.stWearList.astEquip[i].wIndex))
			{
				continue;
			}
			
			m_listWearClothing.Add(stMsg.stDetail.stAccInfo.stWearList.astEquip[i]);
			clothinglist.Add(stMsg.stDetail.stAccInfo.stWearList.astEquip[i].iResID);
		}
		// The initial avatar id from the login message is stored on the player. PutClothing and
		// PutOff look up replacements through GetInitEquipIdById.
		CGameRoot.GetGameSystem<PlayerSys>().self.SetInitEquipList(stMsg.stDetail.stAccInfo.stWearList.iInitAvatarID);
		MainCharacter.Instance.CreateAvatar(clothinglist);
		return false;
	}
	
	private bool IsInWearClothingList(int nResID, ushort uIndex)
	{
		// Duplicate check for login: an entry counts only when both the id and the bag index
		// match.
		for (int i = 0; i < m_listWearClothing.Count; ++i)
		{
			if (m_listWearClothing[i].iResID == nResID && m_listWearClothing[i].wIndex == uIndex)
			{
				return true;
			}
		}
		
		return false;
	}

	private void SendWearClothingRequest(List<CSEquipBrief> listClothing)
	{
		// Each entry is copied into a new CSEquipBrief, so later changes to the list do not alter
		// a message already built. bCount is a byte field.
		CSMsgReqBody MarReqMsg = new CSMsgReqBody();
		MarReqMsg.construct(csprotoMacros.CS_REQ_UPDATE_WEAR_EQUIP);
		MarReqMsg.stUpdateWear.bCount = (byte)listClothing.Count;
		MarReqMsg.stUpdateWear.astEquip = new CSEquipBrief[MarReqMsg.stUpdateWear.bCount];
		for (int i = 0; i < listClothing.Count; ++i)
		{
			MarReqMsg.stUpdateWear.astEquip[i] = new CSEquipBrief();
			MarReqMsg.stUpdateWear.astEquip[i].iResID = listClothing[i].iResID;
			MarReqMsg.stUpdateWear.astEquip[i].wIndex = listClothing[i].wIndex;
		}
		CGameSystem.NetSys.SendMsg(MarReqMsg, csprotoMacros.CS_REQ_UPDATE_WEAR_EQUIP);
	}
	
	private void SendBuyClothingMsg(List<BuyClothingInfo> listBuyClothingInfo)
	{
		// Lists longer than the message's fixed sale array are refused with a message box. Each
		// slot gets the sale id, the duration as its price type, the price and the money type.
		CSMsgReqBody MarReqMsg = new CSMsgReqBody();
		MarReqMsg.construct(csprotoMacros.CS_REQ_MART_BUY_EQUIP);
		if (listBuyClothingInfo.Count > MarReqMsg.stMartBuyEquip.astSaleEquip.Length)
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "商品选择过多，购买失败", null);
			return;
		}
		MarReqMsg.stMartBuyEquip.wSaleCount = (ushort)listBuyClothingInfo.Count;
		for (ushort i = 0; i < MarReqMsg.stMartBuyEquip.wSaleCount; ++i)
		{
			MarReqMsg.stMartBuyEquip.astSaleEquip[i].iSaleID = listBuyClothingInfo[i].m_nMartID;
			ResTable.ResEquip stResMartEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, listBuyClothingInfo[i].m_nResID);
			
			MarReqMsg.stMartBuyEquip.astSaleEquip[i].bPriceType = (byte)listBuyClothingInfo[i].m_eTimeLimit;
			// A duration whose byte value is 0 logs an error and returns before anything is sent.
			if (0 == MarReqMsg.stMartBuyEquip.astSaleEquip[i].bPriceType)
			{
				CGameSystem.Log(ELogLevel.Error, ELogTag.ShopSys, "SendBuyItemMsg PriceType=0");
				return;	
			}
			
			MarReqMsg.stMartBuyEquip.astSaleEquip[i].iMoneyCount = listBuyClothingInfo[i].m_nPrice;
			MarReqMsg.stMartBuyEquip.astSaleEquip[i].bMoneyType = (byte)stResMartEquip.iMoneyType;
		}
		// An empty list sends nothing. After a send from the cart page, the shop list is rebuilt
		// in place of the cart.
		if (listBuyClothingInfo.Count > 0)
		{
			CGameSystem.NetSys.SendMsg(MarReqMsg, csprotoMacros.CS_REQ_MART_BUY_EQUIP);
			if (PageType.ShopCart == m_CurPageType)
			{
				CloseShopCartAndReturnToShop();
			}
		}
	}
	
	private void SendClothingRechargeMsg(int nMartID, int nResID, BuyTimeLimit eTimeLimit, int nPrice)
	{
		// The money type sent in the renewal comes from the equip record, and the price is the one
		// cached in the dialog.
		ResTable.ResEquip stEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, nResID);
		
		CSMsgReqBody reqMsg = new CSMsgReqBody();
		reqMsg.construct(csprotoMacros.CS_REQ_MART_RECHARGE_EQUIP);
		reqMsg.stRechargeEquip.iEquipID = nResID;
		reqMsg.stRechargeEquip.stSaleEquip.iSaleID = nMartID;
		reqMsg.stRechargeEquip.stSaleEquip.bPriceType = (byte)eTimeLimit;
		reqMsg.stRechargeEquip.stSaleEquip.bMoneyType = (byte)stEquip.iMoneyType;
		reqMsg.stRechargeEquip.stSaleEquip.iMoneyCount = nPrice;
		CGameSystem.NetSys.SendMsg(reqMsg, csprotoMacros.CS_REQ_MART_RECHARGE_EQUIP);
	}
	
	//开始旋转
	private void OnDragAvatar(GameObject obj, Vector2 delta)
	{
		// Drags with a horizontal delta larger than 10 rotate the avatar about Y by minus that
		// delta: a delta of 15 turns it by -15 degrees.
		Vector3 v3Rota = new Vector3(0, -delta.x , 0);

		if (Mathf.Abs(delta.x) > 10)
		{
			mAvatarCur.mAvatarModel.transform.eulerAngles += v3Rota;
		}
	}

	//重置官能
	private void Restore(GameObject click)
	{
		// Discards every try-on. With the working list empty, UpdateShopCart empties the cart, and
		// the shop avatar is rebuilt from the committed outfit.
		m_PlayAni = false;
		m_TimeAni = 0;
		m_listTempWearClothing.Clear();
		UpdateShopCart();
		UpdateShopCartBtnTipsCount();
		CreateShopAvatar();
	}

	//返回
	private void OnBtnClick_Return()
	{
		// Bag: saves the outfit and leaves. Shop: leaves, asking first if the cart holds items.
		// ShopCart: goes back to the shop list.
		if (PageType.Bag == m_CurPageType)
		{
			SaveWearForBag();
			//触发提示
			GuiderSys objGuider = CGameRoot.GetGameSystem<GuiderSys>();
			if(objGuider != null)
			{
				if(objGuider.m_bIsShowing[(int)EGuiderType.ECharmGuider])
				{
					if(objGuider.m_curGuiderUI != null)
					{
						Charm_GuiderUICtrl uictrl = objGuider.m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
						if(uictrl != null)
						{
							uictrl.OnDelayShowNext();
						}
					}
				}
			}
			CGameRoot.SwitchToState(EStateType.MainPage); 
		}
		if (PageType.Shop == m_CurPageType)
		{
			// With items still in the cart, the player must confirm leaving. The guider step runs
			// only when the shop is left without that question.
			if (mShopCarMartIDList.Count > 0)
			{
				CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "仍有商品未购买，确定离开商城？", "确定", "返回",
				delegate(EMsgBoxBtnType btnType, bool hideByCode)
				{
					// Yes is the confirm button; the other button keeps the player in the shop.
					if (EMsgBoxBtnType.Yes == btnType)
					{
                        CGameRoot.SwitchToState(EStateType.MainPage); 
					}
				});
			}
			else
			{
                CGameRoot.SwitchToState(EStateType.MainPage); 
				//触发提示
				GuiderSys objGuider = CGameRoot.GetGameSystem<GuiderSys>();
				if(objGuider != null)
				{
					if(objGuider.m_bIsShowing[(int)EGuiderType.ECharmGuider])
					{
						if(objGuider.m_curGuiderUI != null)
						{
							Charm_GuiderUICtrl uictrl = objGuider.m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
							if(uictrl != null)
							{
								uictrl.OnDelayShowNext();
							}
						}
					}
				}
			}
		}
		else if (PageType.ShopCart == m_CurPageType)
		{
			CloseShopCartAndReturnToShop();
		}
	}
	
	//点击购买车按钮
	private void OnClickBtnShopCart(GameObject click)
	{
		// Works only on the shop page. It rebuilds the cart from the working outfit and opens the
		// cart page when there is at least one entry.
		if (PageType.Shop != m_CurPageType)
		{
			return;
		}
		mShopCarMartIDList.Clear();
		UpdateShopCart();
		
		if (mShopCarMartIDList.Count > 0)
		{
			CreateShopCarInfo();
		}
	}
	
	private void CreateShopCarInfo()
	{
		m_CurPageType = PageType.ShopCart;
		// Updating the UI after the page change shows only the cart panel.
		UpdateCommUi();
		
		CreateShopCarItems();
	}
	
	private void CreateShopCarItems()
	{
		// Destroys the existing cart rows. Then, for each cart sale id whose item suits
		// mCurrentSex, it creates a row, loads its icon, preselects a duration, shows the name and
		// charm, and adds the price to the gold or diamond total.
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		UIGrid uiGrdCtrl = m_MainUICtrl.mShopCarUIGird.GetComponent<UIGrid>();
		
		int count = m_ListShowNodeUICtrl.Count;
		for(int i = 0; i < count; i++)
		{
			if( m_ListShowNodeUICtrl[i] is ShopItemCtrl )
			{
				GameObject.DestroyImmediate( ((ShopItemCtrl)m_ListShowNodeUICtrl[i]).gameObject );
			}
		}
		m_ListShowNodeUICtrl.Clear();
		int priceMoney = 0;
		int priceDia = 0;
		for (int i = 0; i < mShopCarMartIDList.Count; ++i)
		{
			ResTable.ResMartEquip stResMartEquip = recordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, mShopCarMartIDList[i]);
			ResTable.ResEquip stResMartExtEquip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stResMartEquip.iItemID);
			
			//屏蔽异性都装
			if(stResMartExtEquip.bGender != 3 && (int)stResMartExtEquip.bGender != mCurrentSex)
			{
				continue;
			}
			
			GameObject objFrame = Resources.Load(cUIPerfabShopCarPath, typeof(GameObject)) as GameObject;
			GameObject objIns = (GameObject)GameObject.Instantiate(objFrame);
			objIns.transform.parent = uiGrdCtrl.transform;
			objIns.transform.localScale = new Vector3(1, 1, 1);
			ShopItemCtrl itemCtrl = objIns.GetComponent<ShopItemCtrl>();
			
			itemCtrl.mShopID = stResMartEquip.iSaleID;
			itemCtrl.mBagID = stResMartEquip.iItemID;
			LoadIconOne(OnIconResLoadFinishShopCart, itemCtrl.mBagID);

			float stScale = DiscountScale(stResMartEquip);
			
			//七天，三十天，永久购买方式选择
			itemCtrl.mSpriteSeven.active = false;
			itemCtrl.mSpriteThirty.active = false;
			itemCtrl.mSpriteEver.active = false;
			
			bool flag = false;
			
			// Uses the same first-offered selection as SetToggleBuy. Durations that are not
			// offered have their button collider turned off so they cannot be clicked.
			if (1 == stResMartEquip.iIsSeven)
			{
				if (!flag)
				{
					flag = true;
					itemCtrl.m_eTimeLimit = BuyTimeLimit.Day7;
					itemCtrl.m_nPrice = (int)(stResMartExtEquip.iSevenDayPrice * stScale);
					if (null != itemCtrl.m_LabelMoney)
					{
						itemCtrl.m_LabelMoney.text = itemCtrl.m_nPrice.ToString();
					}
					itemCtrl.mSpriteSeven.active = true;
				}
			}
			else
			{
				itemCtrl.mButtonSeven.collider.enabled = false;
			}
			
			if (1 == stResMartEquip.iIsSixty)
			{
				if (!flag)
				{
					flag = true;
					itemCtrl.m_eTimeLimit = BuyTimeLimit.Day30;
					itemCtrl.m_nPrice = (int)(stResMartExtEquip.iThirtyDayPrice * stScale);
					if (null != itemCtrl.m_LabelMoney)
					{
						itemCtrl.m_LabelMoney.text = itemCtrl.m_nPrice.ToString();	
					}
					
					itemCtrl.mSpriteThirty.active = true;
				}
			}
			else
			{
				itemCtrl.mButtonThirty.collider.enabled = false;
			}
			
			if (1 == stResMartEquip.iIsForEver)
			{
				if (!flag)
				{
					flag = true;
					itemCtrl.m_eTimeLimit = BuyTimeLimit.Forever;
					itemCtrl.m_nPrice = (int)(stResMartExtEquip.iAllDayPrice * stScale);
					if (null != itemCtrl.m_LabelMoney)
					{
						itemCtrl.m_LabelMoney.text = itemCtrl.m_nPrice.ToString();
					}
					itemCtrl.mSpriteEver.active = true;
				}
			}
			else
			{
				itemCtrl.mButtonEver.collider.enabled = false;
			}
			itemCtrl.eventListener_Sprite_7.onClick = Controller_OnChange;
			itemCtrl.eventListener_Sprite_30.onClick = Controller_OnChange;
			itemCtrl.eventListener_Sprite_ever.onClick = Controller_OnChange;
			
			if (null != stResMartExtEquip)
			{
				if (null != itemCtrl.m_LabelName)
				{
					itemCtrl.m_LabelName.text = stResMartExtEquip.szName.TdrBytesToString();
				}
				if (null != itemCtrl.mLabelCharm)
				{
					itemCtrl.mLabelCharm.text = stResMartExtEquip.iCharm.ToString();
				}
			}
			itemCtrl.mIconID = 11010001;
			//先隐藏，再显示
			itemCtrl.mSpriteMoney.active = false;
			itemCtrl.mSpriteDia.active = false;
			if (1 == stResMartExtEquip.iMoneyType)
			{
				itemCtrl.mSpriteMoney.active = true;
				// The totals are read back from the row label, so the label must hold the integer
				// price set above.
				priceMoney += Convert.ToInt32(itemCtrl.m_LabelMoney.text);
			}
			else if (3 == stResMartExtEquip.iMoneyType)
			{
				itemCtrl.mSpriteDia.active = true;	
				priceDia += Convert.ToInt32(itemCtrl.m_LabelMoney.text);
			}
			
			itemCtrl.eventListener_Button_ShopCarClose.onClick = OnBtnClick_ShopCartItemDel;
			// CreateShopCarInfo sets the page to ShopCart before calling this, so false is passed
			// here.
			itemCtrl.SetBagFlag(m_CurPageType == PageType.Bag);
			itemCtrl.SetInit();
			m_ListShowNodeUICtrl.Add( itemCtrl );
		}
		uiGrdCtrl.Reposition();
		m_MainUICtrl.mShopCarMoney.text = priceMoney.ToString();
		m_MainUICtrl.mShopCarDia.text = priceDia.ToString();
		// Scrolls the grid to its top and resets the scroll view, so a rebuilt cart starts at its
		// first row.
		StartCoroutine(UIListAssist.ScrollTop(uiGrdCtrl, 0));
		uiGrdCtrl.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	//进入Shop是否需要保存，如果进入前在背包界面，进入后Shop界面
	//那么需要保存，否则不需要，if true shop from bag
	//whether need save clothing before to shop or return.
	private bool SaveWearForBag()
	{
		// Runs only on the bag page with a non-empty working outfit. It drops entries the bag
		// reports as expired, sends the rest and returns true; in every other case it sends
		// nothing and returns false.
		if (PageType.Bag == m_CurPageType && m_listTempWearClothing.Count > 0)
		{
			for (int i = 0; i < m_listTempWearClothing.Count; ++i)
			{
				CBagClothing itemBag = FindInBag( m_listTempWearClothing[i].iResID, m_listTempWearClothing[i].wIndex );
				if (null != itemBag)
				{
					if (itemBag.IsExpired())
					{
						m_listTempWearClothing.Remove(m_listTempWearClothing[i]);
					}
				}
			}
			SendWearClothingRequest(m_listTempWearClothing);
			return true;
		}
		return false;
	}

	public override void SysLeave()
	{
		// Teardown order: back-button delegate, avatar, toggle delegates, row components, the UI
		// root through ClearAll, the shop animations and icon pool, then unused assets. Finally
		// the next entry defaults to the shop page.
		CGameSystem.Log(ELogLevel.Verbose, ELogTag.ShopSys, "leave");
        EventDelegate.Remove(m_MainUICtrl.button_Back.onClick, OnBtnClick_Return);
		
		if (null != mAvatarCur)
		{
			mAvatarCur.DestoryAvatar();
			mAvatarCur = null;
		}
		
		EventDelegate.Remove(m_MainUICtrl.mToggleBuy1.onChange, OnBuyOneToggleChange);
        EventDelegate.Remove(m_MainUICtrl.mToggleBuy1.onChange, OnBuyOneToggleChange);	
        EventDelegate.Remove(m_MainUICtrl.mToggleBuy1.onChange, OnBuyOneToggleChange);	
		
		// 回收
		{
			for (int i = 0; i < m_ListShowNodeUICtrl.Count; i++)
			{
				if (m_ListShowNodeUICtrl[i] is ShopNodeUICtrl)
				{
					GameObject.Destroy(((ShopNodeUICtrl)m_ListShowNodeUICtrl[i]));
				}
				else if (m_ListShowNodeUICtrl[i] is ShopItemCtrl)
				{
					GameObject.Destroy(((ShopItemCtrl)m_ListShowNodeUICtrl[i]));
				}
			}
			m_ListShowNodeUICtrl.Clear();
		}
		ClearAll();
		
		CAnimLoadSys AnimSys = CGameRoot.GetGameSystem<CAnimLoadSys> ();
		AnimSys.UnLoadAnim ("animation/interactive/f_stand");
		AnimSys.UnLoadAnim ("animation/interactive/f_change");
		AnimSys.UnLoadAnim ("animation/interactive/m_stand");
		AnimSys.UnLoadAnim ("animation/interactive/m_change");


		CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Shop);
		Resources.UnloadUnusedAssets();
		m_eNextEnterPage = PageType.Shop;
	}
	
	private void ClearAll()
	{
		// Releases the UI's textures before the root object is destroyed, and sets the reference
		// to null.
		if (null != m_MainUICtrl)
		{
			m_MainUICtrl.ReleaseTexture();
			
			GameObject.Destroy(m_MainUICtrl.gameObject);
			m_MainUICtrl = null;
		}
	}
	
	public override void SysUpdate()
	{
		// A touch that begins off the UI arms rotation. Mostly horizontal moves then rotate the
		// avatar until the touch ends.
		if( TouchSimulator.TouchesLen >= 1 )
		{
			STouch touch = TouchSimulator.Touches[0];
			if( touch.phase == TouchPhase.Began )
			{
				// A touch that begins on a UI element does not arm rotation, so dragging a list
				// does not spin the avatar.
				if(UICamera.IsClickUI())
				{
					return;
				}
				
				mRotaBegin = true;
			}
			
			if( mRotaBegin )
			{
				if( touch.phase == TouchPhase.Moved )
				{
					Vector2 v = touch.deltaPosition;
					// Only moves over 2 pixels that are more horizontal than vertical rotate the
					// avatar, once its model is loaded.
					if( Mathf.Abs(v.x) > 2 && Mathf.Abs(v.y) < Mathf.Abs(v.x) && mAvatarCur != null && mAvatarCur.mAvatarModel != null )
					{
						#region 人物实时旋转的代码
						// The rotation is applied in local space; a move with v.x = 5 turns the
						// avatar -5 degrees about Y.
						mAvatarCur.mAvatarModel.transform.localRotation = Quaternion.Euler(0, -1 * v.x, 0 ) * mAvatarCur.mAvatarModel.transform.localRotation;
						#endregion
					}
				}
				
				if( touch.phase == TouchPhase.Ended )
				{
					mRotaBegin = false;
				}
			}
			
		}
		if (m_PlayAni && null != mAvatarCur.mAvatarModel)
		{
			m_TimeAni+= RealTime.deltaTime;
			
			// mCurrentSex 2 uses the f_ clips and any other value uses the m_ clips, the same
			// choice OnCreateResLoadFinish and OnPutOnResLoadFinish make when they add clips.
			if (2 == mCurrentSex)
			{
				if (null == mAvatarCur.mAvatarModel.animation.GetClip("f_change"))
				{ 
					return;
				}
				// The change clip gives way one second before its end, with a one-second
				// crossfade. A 3.5 s f_change clip switches when m_TimeAni reaches 2.5 s, and the
				// fashion effects are stopped.
				if ( m_TimeAni >= mAvatarCur.mAvatarModel.animation["f_change"].length-1)
				{
					mAvatarCur.mAvatarModel.animation.CrossFade("f_stand", 1f);
					m_PlayAni = false;
					m_TimeAni = 0;
					mAvatarCur.PlayEffect("eff_fashion_01",false);
					mAvatarCur.PlayEffect("eff_fashion_02",false);
				}
			}
			else
			{
				if (null == mAvatarCur.mAvatarModel.animation.GetClip("m_change"))
				{ 
					return;
				}
				if ( m_TimeAni >= mAvatarCur.mAvatarModel.animation["m_change"].length-1 )
				{
					mAvatarCur.mAvatarModel.animation.CrossFade("m_stand", 1f);
					m_PlayAni = false;
					m_TimeAni = 0;
					mAvatarCur.PlayEffect("eff_fashion_01",false);
					mAvatarCur.PlayEffect("eff_fashion_02",false);
				}
			}
		}
	}

	private bool OnNetResponse_BuyClothing(IEvent evt)
	{
		CNetSysEvent NetEvent = evt as CNetSysEvent;
		var stMsg = NetEvent.mMsg.stBody.stMartBuyEquip;
		
		// On failure it only logs; the cart and outfit are left as they were.
		if (CGameSystem.RemindNetResult(stMsg.iResult))
		{
			CGameSystem.Log(ELogLevel.Error, ELogTag.ShopSys, "OnNetResponse_MartBuy buy faile");	
			return false;
		}
		
		CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "购买成功", null);

		// After a cart purchase, the bag index returned for each bought item is copied onto
		// working entries with the same item id, and the outfit is saved. Those entries no longer
		// have wIndex 0, so the next UpdateShopCart leaves them out of the cart.
		if (saveall && m_listTempWearClothing.Count > 0)
		{
			for (int i = 0; i < stMsg.wCount; ++i)
			{
				for (int k = 0; k < m_listTempWearClothing.Count; ++k)
				{
					if (stMsg.astEquip[i].iResID == m_listTempWearClothing[k].iResID)
					{
						// The list indexer's result is assigned to here, so CSEquipBrief is a
						// class and the entry inside the list is the one updated.
						m_listTempWearClothing[k].wIndex = stMsg.astEquip[i].wIndex;
					}
				}
			}
			SendWearClothingRequest(m_listTempWearClothing);			
		}
		saveall = false;
		
		if (m_bBuyFromShopCar)
		{
			m_MainUICtrl.m_Sou_TryClothing.PlayAudio();
			mShopCarMartIDList.Clear();
			m_bBuyFromShopCar = false;
		}
		mAvatarCur.PlayEffect("eff_fashion_02",true);
		mAvatarCur.PlayEffect("eff_fashion_01",false);
		
		// Restarts the timer that SysUpdate uses to return the avatar to its stand clip.
		m_PlayAni = true;
		m_TimeAni = 0;

		UpdateShopCart();
		UpdateShopCartBtnTipsCount();
		return false;
	}

	private bool OnNetResponse_BuyProps(IEvent evt)
	{
		CNetSysEvent NetEvent = evt as CNetSysEvent;
		var stMsg = NetEvent.mMsg.stBody.stMartBuyProps;
		
		// ShopBuyPropResult is sent to other systems first, whatever the result. Message boxes
		// appear only while the shop state is current.
		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.ShopBuyPropResult, stMsg));
		
		if (CGameRoot.CurState != EStateType.Shop)
		{
			return false;
		}
		
		if (CGameSystem.RemindNetResult(stMsg.iResult))
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "购买失败", null);
			return false;
		}
		CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "购买成功", null);
		return false;
	}
	
	private bool OnResponseMartRecharge_Equip(IEvent evt)
	{
		CNetSysEvent NetEvent = evt as CNetSysEvent;
		var stMsg = NetEvent.mMsg.stBody.stRechargeEquip;
		// A failed renewal returns without a message from this handler; a successful one shows a
		// confirmation box.
		if (CGameSystem.RemindNetResult(stMsg.iResult))
		{
			return false;
		}
		CGameSystem.msgBox.ShowOK("提示", "续期成功", null);
		
		
		return false;
	}

	private void OnCreateResLoadFinish(CLoadReqList loadReqList)
	{
		CGameSystem.Log(ELogLevel.Verbose, ELogTag.ShopSys, "OnCreateResLoadFinish");
		
		// Builds the newly constructed avatar. Every child moves to layer 11, matching the new
		// camera's culling mask 1 << 11, so that camera draws only the avatar.
		if (null ==mAvatarCur || null == mAvatarCur.mAvatarModel)
		{
			return;
		}
		
		mAvatarCur.CreateAvatar();
		//设置动作
		
		Transform[] tm = mAvatarCur.mAvatarModel.GetComponentsInChildren<Transform>();
		for (int i=0;i<tm.Length;++i)
		{  
			tm[i].gameObject.layer = 11; 
		}
		
		
		if (null != mObjCamera)
		{
			GameObject.DestroyImmediate(mObjCamera);			
		}
		mObjCamera = null;
		
		mObjCamera = new GameObject();
		Camera cam = mObjCamera.AddComponent<Camera>();
		// The camera clears nothing, so it draws the avatar over the existing frame.
		cam.clearFlags = CameraClearFlags.Nothing;
		cam.cullingMask = (1 << 11);
		cam.transform.position = Vector3.zero;
		cam.fieldOfView = 30f;
		cam.name = "shopavatar";
		mAvatarCur.mAvatarModel.transform.parent = cam.transform;
		mAvatarCur.mAvatarModel.transform.localScale = new Vector3(1, 1, 1);
		// The model is parented under the new camera at a fixed scale, rotation and local
		// position.
		mAvatarCur.mAvatarModel.transform.eulerAngles = new Vector3(0,174,0);
		mAvatarCur.mAvatarModel.transform.localPosition = new Vector3(-0.919844f,-0.9661914f,4.16362f);
		CAnimLoadSys AnimSys = CGameRoot.GetGameSystem<CAnimLoadSys> ();
		if (2 == mCurrentSex)
		{
			
			AnimationClip mAnimClip = AnimSys.LoadAnim ("animation/interactive/f_stand");
		
			Animation aAvatarAnimation = mAvatarCur.mAvatarModel.GetComponent<Animation>();
        	mAvatarCur.mAvatarModel.animation.AddClip(mAnimClip, mAnimClip.name);

        	mAvatarCur.mAvatarModel.animation.Play("f_stand");
		}
		else
		{
			AnimationClip mAnimClip = AnimSys.LoadAnim ( "animation/interactive/m_stand");
		
			Animation aAvatarAnimation = mAvatarCur.mAvatarModel.GetComponent<Animation>();
        	mAvatarCur.mAvatarModel.animation.AddClip(mAnimClip, mAnimClip.name);

        	mAvatarCur.mAvatarModel.animation.Play("m_stand");
			
		}
		
		// Charm is recomputed from the avatar's part dictionaries now that the model exists.
		UpdateCharm();
		
		//播放新获得效果的特效首次进入所有效果
		SkeletonCtrl skeleton = mAvatarCur.mAvatarModel.GetComponentInChildren<SkeletonCtrl>();
		// The fashion effects are attached only when the model has a SkeletonCtrl; PlayEffect
		// later uses them by name.
		if(skeleton != null)
		{
			
			mAvatarCur.AddEffect("eff_fashion_01", skeleton.transform);
			mAvatarCur.AddEffect("eff_fashion_02", skeleton.transform);
		}
	}

	private void UpdateShopCartBtnTipsCount()
	{
		// Shows the count and plays the button's animations and particles while the cart has
		// entries; otherwise it hides the count and stops them.
		if (mShopCarMartIDList.Count > 0)
		{
			m_MainUICtrl.m_Lab_ShopCartCount_Text.text = mShopCarMartIDList.Count.ToString();
			m_MainUICtrl.m_Lab_ShopCartCount_Text.gameObject.SetActive(true);

			Animation[] tmAnimation;
			tmAnimation = m_MainUICtrl.m_Eff_Btn_ShopCart.GetComponentsInChildren<Animation>();
			for(int i = 0; i < tmAnimation.Length; ++i)
			{
				tmAnimation[i].Play();
			}
			ParticleSystem[] tmParticle;
			tmParticle = m_MainUICtrl.m_Eff_Btn_ShopCart.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < tmParticle.Length; ++i)
			{
				tmParticle[i].Play();
			}
		}
		else
		{
			m_MainUICtrl.m_Lab_ShopCartCount_Text.gameObject.SetActive(false);
			
			Animation[] tmAnimation;
			tmAnimation = m_MainUICtrl.m_Eff_Btn_ShopCart.GetComponentsInChildren<Animation>();
			for(int i = 0; i < tmAnimation.Length; ++i)
			{
				tmAnimation[i].Stop();
			}
			ParticleSystem[] tmParticle;
			tmParticle = m_MainUICtrl.m_Eff_Btn_ShopCart.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < tmParticle.Length; ++i)
			{
				tmParticle[i].Stop();
			}
		}
	}
	
	private void OnPutOnResLoadFinish(CLoadReqList loadReqList)
	{
		Debug.Log("onfinish begin   ");
		CGameSystem.Log(ELogLevel.Verbose, ELogTag.ShopSys, "OnPutOnResLoadFinish");
		// A failed load only hides the waiting mask. A null list, passed by the take-off paths, is
		// handled as success.
		if (null != loadReqList && loadReqList.mHaveError)
		{
			CGameSystem.HideWaitingMask();
			return;	
		}
		if (null ==mAvatarCur)
		{
			return;
		}
		// Applies the loaded parts, then moves the model's children to layer 11 again so the
		// avatar camera still sees the new parts.
		mAvatarCur.PutOn();
		
		Transform[] tm = mAvatarCur.mAvatarModel.GetComponentsInChildren<Transform>();
		for (int i=0;i<tm.Length;++i)
		{  
			tm[i].gameObject.layer = 11; 
		}
		
		//资源加载完成这里才去替换m_listTempWearClothing
		List<CSEquipBrief> actual = new List<CSEquipBrief>();
		//获取当前身上的装备
		foreach (var part in mAvatarCur.mPartDic)
		{
			if (!mAvatarCur.IsDefaultPart(part.Value) && part.Value != 0 )
			{
				bool bFind = false;
				for (int i = 0; i < m_listTempWearClothing.Count; ++i)
				{
					if (part.Value == m_listTempWearClothing[i].iResID)
					{
						actual.Add(m_listTempWearClothing[i]);
						bFind = true;
						break;

					}
				}
				if (!bFind)
				{
					for (int i = 0; i < m_listWearClothing.Count; ++i)
					{
						if (part.Value == m_listWearClothing[i].iResID)
						{
							actual.Add(m_listWearClothing[i]);
						}
					}
				}
			}
		}
		
		foreach (var pair in mAvatarCur.mLinkPartDic)
		{
			if (pair.Value != 0)
			{
				bool bFind = false;
				for (int i = 0; i < m_listTempWearClothing.Count; ++i)
				{
					if (pair.Value == m_listTempWearClothing[i].iResID)
					{
						actual.Add(m_listTempWearClothing[i]);
						bFind = true;
						break;

					}
				}
				if (!bFind)
				{
					for (int i = 0; i < m_listWearClothing.Count; ++i)
					{
						if (pair.Value == m_listWearClothing[i].iResID)
						{
							actual.Add(m_listWearClothing[i]);
						}
					}
				}
			}
		}
		
		// The list object is replaced, so a reference taken earlier from TempWearClothingList no
		// longer sees later changes.
		m_listTempWearClothing = actual;
		
		// The shop page refreshes the cart from the new list; the bag page tells the bag system to
		// update its worn markers.
		if (PageType.Shop == m_CurPageType)
		{
			UpdateShopCart();
			UpdateShopCartBtnTipsCount();
		}
		else if (PageType.Bag == m_CurPageType)
		{
			Bag.WearingClothingUpdate();
		}

		UpdateCharm();
		
		CAnimLoadSys AnimSys = CGameRoot.GetGameSystem<CAnimLoadSys> ();
		if (2 == mCurrentSex)
		{
			AnimationClip mAnimClip = AnimSys.LoadAnim ("animation/interactive/f_change");
		
			Animation aAvatarAnimation = mAvatarCur.mAvatarModel.GetComponent<Animation>();
        	mAvatarCur.mAvatarModel.animation.AddClip(mAnimClip, mAnimClip.name);

        	mAvatarCur.mAvatarModel.animation.Play("f_change");
		}
		else
		{
			AnimationClip mAnimClip = AnimSys.LoadAnim ("animation/interactive/m_change");
		
			Animation aAvatarAnimation = mAvatarCur.mAvatarModel.GetComponent<Animation>();
        	mAvatarCur.mAvatarModel.animation.AddClip(mAnimClip, mAnimClip.name);

        	mAvatarCur.mAvatarModel.animation.Play("m_change");
		}
			
		mAvatarCur.PlayEffect("eff_fashion_01",true);

		// Starts the timer that SysUpdate uses to return from the change clip to the stand clip.
		m_PlayAni = true;
		m_TimeAni = 0;
		CGameSystem.HideWaitingMask();
	}

	private void UpdateShopCart()
	{
		// Collects the distinct sale ids of working entries with wIndex 0 that are in the filtered
		// shop list. Working A(0), B(0) and C(4), with only A and B sold, give [saleA, saleB].
		mShopCarMartIDList.Clear();
		for (int i = 0; i < m_listTempWearClothing.Count; ++i)
		{
			if (0 != m_listTempWearClothing[i].wIndex)
			{
				continue;
			}
			ResTable.ResMartEquip resMartEquip = GetShopEquip(m_listTempWearClothing[i].iResID);
			if (null == resMartEquip)
			{
				continue;
			}
			if (!mShopCarMartIDList.Contains(resMartEquip.iSaleID))
			{
				mShopCarMartIDList.Add(resMartEquip.iSaleID);
			}
		}
	}
	
	//在此单独加载icon缓存到类变量中,确保只有最新更改的icon会被缓存
	public void LoadIconOne(DLoadRequListDoneWithObjCallBack callBack, int id)
	{
		// id is copied into a local that the lambda captures. The lambda passes it to the callback
		// and then releases the list, so a callback given here receives a list that is released
		// after it returns.
		CResourceSys resMgr = CGameRoot.GetGameSystem<CResourceSys>();
		int tempid = id;
		mLoadReqList = new CLoadReqList("CShopIcon", (CLoadReqList list) =>
			{
				callBack(list, tempid);
				list.Release();
			} );

		string strIconFilePath = "item/" + id.ToString() + ".png";
		CLoadReq req = CLoadReq.ForInternal(ELoadType.Icon, strIconFilePath);
		req.mPriority = ELoadPriority.Low;
		mLoadReqList.AddLoadRequest(req);
		resMgr.AddLoadRequestList(mLoadReqList);
	}

	private void OnIconResLoadFinishBag(CLoadReqList loadReqList, object obj)
	{
		// Only the first request of the list is read. The icon goes to the first row whose bag
		// item id matches.
		Texture icon = (Texture)loadReqList.mList[0].mObject;
		if (null != icon)
		{
			int bagid = (int)obj;
			
			for (int i = 0; i < m_ListShowNodeUICtrl.Count; i++)
			{
				if (((ShopItemCtrl)m_ListShowNodeUICtrl[i]).mBagID == bagid )
				{
					((ShopItemCtrl)m_ListShowNodeUICtrl[i]).mTextureIcon.mainTexture = icon;
					break;
				}
			}
		}

		loadReqList.Release();
	}
	
	private void OnIconResLoadFinishShopCart(CLoadReqList loadReqList, object obj)
	{
		// Searches the live cart grid, so a row destroyed in the meantime is not found. The
		// m_MainUICtrl check covers icons that arrive after SysLeave.
		Texture icon = (Texture)loadReqList.mList[0].mObject;
		if (null != icon && null != m_MainUICtrl)
		{
			foreach (var itemCtrl in m_MainUICtrl.mShopCarUIGird.GetComponentsInChildren<ShopItemCtrl>())
			{
				if ((int)obj == itemCtrl.mBagID)
				{
					itemCtrl.mTextureIcon.mainTexture = icon;
					break;
				}
			}
		}
		loadReqList.Release();
	}

	//查询背包中是否已有该服装，返回该服装当前的信息
	private CBagClothing FindInBag(int nResID, int nIndex)
	{
		// Returns a new CBagClothing for the first bag copy of nResID whose index matches; an
		// nIndex of -1 matches any copy. Returns null when none is found.
		List<CSEquipItem> listClothing = Bag.GetAllClothing();
		for (int i = 0; i < listClothing.Count; ++i)
		{
			if (listClothing[i].iResID == nResID)
			{
				if(listClothing[i].wIndex == nIndex || nIndex == -1)//通过战力添加装备的时候,index==-1 表示已拥有装备
				{
				    
				return new CBagClothing(listClothing[i]);
				}
			}
		}
		return null;
	}
	
	private ResTable.ResMartEquip GetShopEquip(int nResID)
	{
		
		// Searches only the filtered, sorted shop list, so items hidden by gender or by the shop
		// flag return null. The first match wins.
		for (int i = 0; i < m_listShopClothing.Count; ++i)
		{
			ResTable.ResMartEquip equip = m_listShopClothing[i];
			if (equip.iItemID == nResID)
			{
				return equip;
			}
		}
		return null;
	}

	private void UpdateCommUi()
	{
		// Bag shows the bag title and the shop button. Shop shows the shop title, the bag button,
		// the cart, restore, the item list and the filters. ShopCart hides both of those and shows
		// only the cart panel. The back area and charm label show on Bag and Shop.
		m_MainUICtrl.m_RightBack.gameObject.SetActive(PageType.Bag == m_CurPageType
		                                              || PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Spt_BagTitleText.gameObject.SetActive(PageType.Bag == m_CurPageType);
		m_MainUICtrl.m_Btn_Shop.gameObject.SetActive(PageType.Bag == m_CurPageType);
		m_MainUICtrl.m_Spt_ShopTitleText.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Btn_Bag.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Wgt_ShopCart.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Btn_Restore.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Pnl_ScrollView.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Lab_Charm.gameObject.SetActive(PageType.Bag == m_CurPageType
		                                              || PageType.Shop == m_CurPageType);
		m_MainUICtrl.m_Pnl_Filter.gameObject.SetActive(PageType.Shop == m_CurPageType);
		m_MainUICtrl.mShopCarSprite.gameObject.SetActive(PageType.ShopCart == m_CurPageType);
	}
	
	private bool IsInBagCurrentType(int currenttype, int cursecondtype, CShopSys.FirstFilter cInFirst, CShopSys.SecondFilter cInSecond)
	{
		// Bag-side mapping from filters to the bag's second-type codes, which differ from the shop
		// codes: Bottoms matches 6 or 7 here but 4 in IsInShopCurrentType.
		if (CShopSys.FirstFilter.All == cInFirst)
		{
			return true;
		}
		else
		{
			if (CShopSys.SecondFilter.All == cInSecond)
			{
				return currenttype == (int)cInFirst;
			}
		}
		switch (cInSecond)
		{
			case CShopSys.SecondFilter.Hair:
				return cursecondtype == 2;
			case CShopSys.SecondFilter.Facial:
				return cursecondtype == 3;
			case CShopSys.SecondFilter.Bottoms:
				return cursecondtype == 6 || cursecondtype == 7;
			case CShopSys.SecondFilter.Tops:
				return cursecondtype == 4;
			case CShopSys.SecondFilter.Shoes:
				return cursecondtype == 8;
			case CShopSys.SecondFilter.Mask:
				return cursecondtype == 12;
			case CShopSys.SecondFilter.Wing:
				return cursecondtype == 13;
			case CShopSys.SecondFilter.Handheld:
				return cursecondtype == 11;
			case CShopSys.SecondFilter.Badge:
				return cursecondtype == 10 || cursecondtype == 14;
			case CShopSys.SecondFilter.Other:
				return cursecondtype == 9 || cursecondtype == 5;
			default:
				return false;
		}
	}
	
	private bool IsInShopCurrentType(int currenttype, int cursecondtype, CShopSys.FirstFilter cInFirst, CShopSys.SecondFilter cInSecond)
	{
		// A first filter of All accepts everything. With a first filter and a second filter of
		// All, the shop first type must equal the FirstFilter value. Otherwise only the second
		// type is compared with the SecondFilter value; Shoes needs cursecondtype 5.
		if (CShopSys.FirstFilter.All == cInFirst)
		{
			return true;
		}
		else
		{
			if (CShopSys.SecondFilter.All == cInSecond)
			{
				return currenttype == (int)cInFirst;
			}
		}
		switch (cInSecond)
		{
			case CShopSys.SecondFilter.Hair:
				return cursecondtype == 1;
			case CShopSys.SecondFilter.Facial:
				return cursecondtype == 2;
			case CShopSys.SecondFilter.Tops:
				return cursecondtype == 3;
			case CShopSys.SecondFilter.Bottoms:
				return cursecondtype == 4;
			case CShopSys.SecondFilter.Shoes:
				return cursecondtype == 5;
			case CShopSys.SecondFilter.Mask:
				return cursecondtype == 6;
			case CShopSys.SecondFilter.Wing:
				return cursecondtype == 7;
			case CShopSys.SecondFilter.Handheld:
				return cursecondtype == 8;
			case CShopSys.SecondFilter.Badge:
				return cursecondtype == 9;
			case CShopSys.SecondFilter.Other:
				return cursecondtype == 10;
			default:
				return false;
		}
	}

	private ShopItemCtrl FindShopItem(int shopid)
	{
		// Every entry is cast to ShopItemCtrl, so this works only while the list holds cart rows.
		// Returns the first row with the sale id, or null.
		for (int i = 0; i < m_ListShowNodeUICtrl.Count; i++)
		{
			if (((ShopItemCtrl)m_ListShowNodeUICtrl[i]).mShopID == shopid)
			{
				return (ShopItemCtrl)m_ListShowNodeUICtrl[i];
			}
		}
		return null;
	}

	private void UpdateCharm()
	{
		// Adds up iCharm over the avatar's part ids and linked-part ids that exist in the equip
		// table. Parts with charm 20 and 35 plus an unknown id give 55.
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		int charm = 0;
		foreach (var part in mAvatarCur.mPartDic)
		{
			ResTable.ResEquip equip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, part.Value);
			if (null == equip)
			{
				continue;
			}
			charm += equip.iCharm;
		}

		foreach (var pair in mAvatarCur.mLinkPartDic)
		{
			ResTable.ResEquip equip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, pair.Value);
			if (null == equip)
			{
				continue;
			}
			charm += equip.iCharm;
		}
		m_MainUICtrl.m_Lab_Charm.text = charm.ToString();
	}
	
	/** 服装第几个时间段 **/
	private void Controller_OnChange(GameObject click)
	{
		// The clicked duration sprite carries a ShopCarTogCtrl whose obj is its row. An idx of 1,
		// 2 or 3 selects 7 days, 30 days or forever; the row's duration, price and label are
		// updated and the totals are recomputed.
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ShopCarTogCtrl m = click.GetComponent<ShopCarTogCtrl>() as ShopCarTogCtrl;
		
		if(null == m)
		{
			return;
		}
		
		ShopItemCtrl n = m.obj.GetComponent<ShopItemCtrl>() as ShopItemCtrl; 
		
		if(null == n)
		{
			return;
		}
		
		ResTable.ResMartEquip stResMartEquip = recordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, n.mShopID);
		ResTable.ResEquip stResMartExtEquip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, n.mBagID);
		
		if (null == stResMartExtEquip)
		{
			return;
		}
		
		n.mSpriteSeven.gameObject.SetActive(false);
		n.mSpriteThirty.gameObject.SetActive(false);
		n.mSpriteEver.gameObject.SetActive(false);
		
		// Uses the same discount as the initial price, so switching duration and back gives the
		// same number.
		float stScale = DiscountScale(stResMartEquip);
		if (1 == m.idx)
		{
			n.m_eTimeLimit = BuyTimeLimit.Day7;
			n.m_nPrice = (int)(stResMartExtEquip.iSevenDayPrice * stScale);
			n.mSpriteSeven.gameObject.SetActive(true);
		}
		else if (2 == m.idx) 
		{
			n.m_eTimeLimit = BuyTimeLimit.Day30;
			n.m_nPrice = (int)(stResMartExtEquip.iThirtyDayPrice * stScale);
			n.mSpriteThirty.gameObject.SetActive(true);
		}
		else if(3 == m.idx)
		{
			n.m_eTimeLimit = BuyTimeLimit.Forever;
			n.m_nPrice = (int)(stResMartExtEquip.iAllDayPrice * stScale);
			n.mSpriteEver.gameObject.SetActive(true);
		}
		n.m_LabelMoney.text = n.m_nPrice.ToString();
		UpdateShopCarMoney();
	}
	
	//购物车，改变时间，或者删除物品，更新总的金钱数
	private void UpdateShopCarMoney()
	{
		// Totals are recomputed from each row's label text: money type 1 goes to gold, type 3 to
		// diamonds, and other types are not counted.
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		int priceMoney = 0;
		int priceDia = 0;
		for (int k = 0; k < m_ListShowNodeUICtrl.Count; ++k)
		{
			ResTable.ResMartEquip stResMartEquip = recordSys.GetRecord<ResTable.ResMartEquip>(CRecordMgrSys.cIdxMartEquip, ((ShopItemCtrl)m_ListShowNodeUICtrl[k]).mShopID);
			
			ResTable.ResEquip stResMartExtEquip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stResMartEquip.iItemID);
			
			int value = Convert.ToInt32(((ShopItemCtrl)m_ListShowNodeUICtrl[k]).m_LabelMoney.text);
			if (1 == stResMartExtEquip.iMoneyType)
			{
				priceMoney += value;
			}
			else if (3 == stResMartExtEquip.iMoneyType)
			{
				priceDia += value;
			}
		}
		m_MainUICtrl.mShopCarMoney.text = priceMoney.ToString();
		m_MainUICtrl.mShopCarDia.text = priceDia.ToString();
	}
	
	//购买一个时长点击
	private void OnBuyOneToggleChange()
	{
		// Only the toggle whose value became true reprices the dialog.
		if (!UIToggle.current.value)
		{ 
			return;
		}
		
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		
		ShopCarTogCtrl m = UIToggle.current.GetComponent<ShopCarTogCtrl>() as ShopCarTogCtrl;
		
		if(null == m)
		{
			return;
		}
		
		ResTable.ResMartEquip stResMartEquip = GetShopEquip(m_stBuyOneCache.m_nResID);
		ResTable.ResEquip stResMartExtEquip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, m_stBuyOneCache.m_nResID);
		
		if (null == stResMartExtEquip || null == stResMartEquip)
		{
			return;
		}
		
		// The discount is worked out inline the same way as DiscountScale: iDiscount 75 gives
		// 0.75, and 0 means full price.
		float stScale = 1f;
		if(stResMartEquip.iDiscount != 0)
		{
			stScale = stResMartEquip.iDiscount/100.0f;
		}
		
		if (1 == m.idx)
		{
			m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Day7;
			m_stBuyOneCache.m_nPrice = (int)(stResMartExtEquip.iSevenDayPrice * stScale);
			m_MainUICtrl.m_MoneyLabel.text = ((int)(stResMartExtEquip.iSevenDayPrice * stScale)).ToString();
		}
		else if (2 == m.idx) 
		{
			m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Day30;
			m_stBuyOneCache.m_nPrice = (int)(stResMartExtEquip.iThirtyDayPrice * stScale);
			m_MainUICtrl.m_MoneyLabel.text = ((int)(stResMartExtEquip.iThirtyDayPrice * stScale)).ToString();
		}
		else if(3 == m.idx)
		{
			m_stBuyOneCache.m_eTimeLimit = BuyTimeLimit.Forever;
			m_stBuyOneCache.m_nPrice = (int)(stResMartExtEquip.iAllDayPrice * stScale);
			m_MainUICtrl.m_MoneyLabel.text = ((int)(stResMartExtEquip.iAllDayPrice * stScale)).ToString();
		}
	}
	
	private bool OnLogOut(IEvent evt)
	{
		// Clears the committed outfit and the cart so the next account starts empty.
		m_listWearClothing.Clear();
		mShopCarMartIDList.Clear();
		return false;
	}
	
	#region TI系统专用
	
	public CBagClothing GetBagItem(int nResID)
	{
		// Unlike FindInBag, this ignores the bag index and returns the first copy of the item, or
		// null.
		List<CSEquipItem> listClothing = Bag.GetAllClothing();
		for (int i = 0; i < listClothing.Count; ++i)
		{
			if (listClothing[i].iResID == nResID)
			{
				return new CBagClothing(listClothing[i]);
			}
		}
		return null;
	}
	
	public string OutOfTimeTips()
	{
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		// Returns the name of the first expired item found in the equip table, or an empty string
		// when there is none.
		for (int i = 0; i < m_listOutOfTimeClothing.Count; ++i)
		{
			ResTable.ResEquip stResEquip = recordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, m_listOutOfTimeClothing[i].iResID);
			if (null != stResEquip)
			{
				return stResEquip.szName.TdrBytesToString();
			}
		}
		
		return string.Empty;
	}
	#endregion
	
	//设置特殊过滤器是否成立
	private bool IsCharacteristicMatching(ResTable.ResMartEquip mart, ResTable.ResEquip equip)
	{
		// All accepts everything. Gold needs money type 1, Diamond type 3, Discount a non-zero
		// iDiscount, and Vip a non-zero iVipLevel.
		if (Characteristic.All == m_CurShopCharacteristic)
		{
			return true;
		}
		
		if (Characteristic.Gold == m_CurShopCharacteristic && 1 == equip.iMoneyType)
		{
			return true;
		}
		
		if (Characteristic.Diamond == m_CurShopCharacteristic && 3 == equip.iMoneyType)
		{
			return true;
		}
		
		//打折
		if (Characteristic.Discount == m_CurShopCharacteristic && mart!=null && mart.iDiscount!=0)
		{
			return true;
		}
		
		//vip
		if (Characteristic.Vip == m_CurShopCharacteristic && equip!=null && equip.iVipLevel != 0)
		{
			return true;
		}
		return false;
	}
	//设置道具特殊过滤器是否成立
	private bool IsCharacteristicMatching(ResTable.ResMartProps stMartProp)
	{
		// Props have no Vip case, so the Vip filter hides every prop.
		if (Characteristic.All == m_CurShopCharacteristic)
		{
			return true;
		}
		
		if (Characteristic.Gold == m_CurShopCharacteristic && 1 == stMartProp.iMoneyType)
		{
			return true;
		}
		
		if (Characteristic.Diamond == m_CurShopCharacteristic && 3 == stMartProp.iMoneyType)
		{
			return true;
		}
		
		//打折
		if (Characteristic.Discount == m_CurShopCharacteristic && stMartProp!=null && stMartProp.iDiscount!=0)
		{
			return true;
		}

		return false;
	}

	//过滤蒙版点击
	private void OnClickFilter_BlackMask(GameObject click)
	{
		// Clicking the dark mask closes the filter popup and leaves the current filter unchanged.
		m_MainUICtrl.m_ChooseFilterFrame.gameObject.SetActive(false);
	}
	

	public Vector3 GetFirstItemPosition()
	{
		// Logs and returns the world position of the main grid.
		Debug.LogError("ShopGuider"+m_MainUICtrl.m_Grd_MainGrid.transform.position.x+","+m_MainUICtrl.m_Grd_MainGrid.transform.position.y);
		return m_MainUICtrl.m_Grd_MainGrid.transform.position;
	}
	
	//判断是否vip够
	private bool IsVipEnough(int nEquitID)
	{
		// Compares the player's VIP with the item's iVipLevel: VIP 2 may buy items of level 0 to
		// 2.
		ResTable.ResEquip equit = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip,nEquitID);
		if((long)CGameRoot.GetGameSystem<PlayerSys>().self.VIP >= equit.iVipLevel)
			return true;
		return false;
	}
	
	private float DiscountScale(ResTable.ResMartEquip martEquip)
	{
		// iDiscount is a percentage: 80 gives 0.8. A null record or a discount of 0 gives 1,
		// meaning full price.
		if (null == martEquip)
		{
			return 1;
		}
		if (martEquip.iDiscount != 0)
		{
			return (martEquip.iDiscount) / 100.0f;
		}
		return 1;
	}
	
	/// <summary>
	/// Only the record that matches m_eType is set; the other stays at its default.
	/// </summary>
	private struct MartItem
	{
		public ItemType m_eType;
		public ResTable.ResMartProps m_stMartProp;
		public ResTable.ResMartEquip m_srMartClothing;
	}

	private enum Characteristic
	{
		All = 0,
		Gold = 1,
		Diamond = 2,
		Discount = 3,
		Vip = 4,
	}

	/// <summary>
	/// Values are compared directly with iShopFirstType in IsInShopCurrentType.
	/// </summary>
	private enum FirstFilter
	{
		All = 0,
		Clothes = 1,
		Accessories = 2,
		Props = 3,
	}

	/// <summary>
	/// Values equal the shop second-type codes that IsInShopCurrentType checks.
	/// </summary>
	private enum SecondFilter
	{
		All = 0,
		Hair = 1,
		Facial = 2,
		Tops = 3,
		Bottoms = 4,
		Shoes = 5,
		Mask = 6,
		Wing = 7,
		Handheld = 8,
		Badge = 9,
		Other = 10,
	}

	private enum SortType
	{
		Defult = 0,
		Price_Up = 1,
		Price_Down = 2,
	}

	#region DetailUICtrl and BuyOneUICtrl

	//购买道具
	private void OnBtnClick_BuyOneProp(GameObject click)
	{
		// Closes the dialog before sending, so a failure message from BuyProp is not covered by
		// it.
		if (null == m_oBuyOneCtrl)
		{
			return;
		}
		//关闭界面
		m_oBuyOneCtrl.Close();
		//购买道具
		BuyProp(m_oBuyOneCtrl.ResID, m_oBuyOneCtrl.Count, m_oBuyOneCtrl.MartID);
	}

	//购买物品
	public bool BuyProp(int nResID, uint uCount, int nMartID = 0)
	{
		// A count of 0 is refused, and so is a new prop when the prop bag is full. Returns true
		// only when the request is sent.
		if (0 == uCount)
		{
			return false;
		}
		//判断背包是否足够
		if (0 == Bag.PropCount(nResID) && Bag.GetProps().Count >= CBagSys.PropBagMaxSize)
		{
			CGameSystem.msgBox.ShowOK("提示", "对不起，您的背包空位不足，无法购买该商品", null);

			return false;
		}

		//构建购买道具的协议
		CSMsgReqBody stMsgReqBody = new CSMsgReqBody();
		stMsgReqBody.construct(csprotoMacros.CS_REQ_MART_BUY_PROPS);
		stMsgReqBody.stMartBuyProps.iPropsCount = (int)uCount;

		//查找商城出售id
		if (0 >= nMartID)
		{
			stMsgReqBody.stMartBuyProps.iMartSaleID = GetPropMartID(nResID);
		}
		else
		{
			stMsgReqBody.stMartBuyProps.iMartSaleID = nMartID;
		}

		if (0 < stMsgReqBody.stMartBuyProps.iMartSaleID)
		{
			CGameSystem.NetSys.SendMsg(stMsgReqBody, csprotoMacros.CS_REQ_MART_BUY_PROPS);
			return true;
		}
		return false;
	}

	//查找道具的商城出售id
	public int GetPropMartID(int nResID)
	{
		// Scans the whole props table, not the filtered list, so props not flagged for the shop
		// still resolve. Returns -1 when the item is not found.
		RecordTable<ResTable.ResMartProps> tabMartProps = CGameSystem.RecordSys.LoadTable<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps);
		for (int i = 0; i < tabMartProps.Count; ++i)
		{
			ResTable.ResMartProps stMartProp = tabMartProps.GetRecord(i);
			if (stMartProp.iItemID == nResID)
			{
				return stMartProp.iSaleID;
			}
		}
		return -1;
	}

	//显示详情界面
	public void ShowDetailFrame(string strName, ResTable.EResEquipLevel eLevel, string strDescription, Texture icon)
	{
		// Passes straight through to the detail dialog found in SysEnterCo.
		m_oDetailCtrl.Show(strName, eLevel, strDescription, icon);
	}

	#endregion

	#region 外部接口
	//从商城到背包
	public void ShowBag()
	{
		// Sets the page SysEnterCo will open, then switches to the Shop state.
		m_eNextEnterPage = PageType.Bag;
		CGameRoot.SwitchToState(EStateType.Shop);
	}

	//从背包到商城 
	public void ShowShop()
	{
		// Same as ShowBag but opens the shop page.
		m_eNextEnterPage = PageType.Shop;
		CGameRoot.SwitchToState(EStateType.Shop);
	}

	//获取临时装备表
	public List<CSEquipBrief> TempWearClothingList
	{
		// Returns the live working list. OnPutOnResLoadFinish replaces it, so callers should read
		// it again rather than keep it.
		get
		{
			return m_listTempWearClothing;
		}
	}

	//获取iGrid组件
	public UIGrid GetGird()
	{
		// Returns null after SysLeave has cleared the UI.
		if(m_MainUICtrl != null)
		{
			return m_MainUICtrl.m_Grd_MainGrid;
		}
		return null;
	}
	#endregion
}
