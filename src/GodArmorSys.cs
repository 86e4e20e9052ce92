/*
 * Runs a Unity screen for levelling up and advancing equipment. On SysEnter it instantiates a main
 * prefab and a selection prefab, starts loading the upgrade table, builds a 3D avatar of the
 * player and reads bag equipment into indexed containers. showPage switches which of the two
 * instances is active, and onMaterialGridOnClick opens the selection page with a per-grid limit
 * that onItemClick enforces through the static counter s_selectItemCount. Choices reach
 * m_selectItemMap or the static s_upgradeEquipInfo/s_advanceEquipInfo through
 * updateSlelectItemMap; the send methods turn them into server requests, and successful responses
 * re-read the bag and refresh the UI. Static fields outlive the instance, so SysEnter and SysLeave
 * reset several of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GodArmorSys : CGameSystem, IFootprintSys
{
 
	/// <summary>
	/// Loaded for the upgrade and advance pages; the dictionary at m_pagePrefabDict maps both of
	/// those pages to this path.
	/// </summary>
	private const string m_godArmorPerfabPath = "UI/GodArmor/GodArmorMainUIPrefab";
	/// <summary>
	/// Loaded for both selection pages, whether they list equipment to work on or materials.
	/// </summary>
	private const string m_godArmorSelectItemPerfabPath = "UI/GodArmor/SelectItemUIPrefab";
	private GameObject m_mainPerfabInstance = null;
	private GameObject m_selectPerfabInstance = null;
	private GodAromorCtrl m_godArmorCtrl = null;
	/// <summary>
	/// Set to GES_NORMAL on entry and to a succeed state by the upgrade and advance responses.
	/// </summary>
	private GOD_EQUIP_STATE  m_godEquipState;
	

	public enum GOD_ARMOR_PAGE
	{
		GAP_UP_LEVEL = 0,
		GAP_ADVANCE = 1,
		GAP_SELECT_GOD_EQUIP = 2,
		GAP_SELECT_ALL_EQUIP = 3,
	};
	

	public enum GOD_EQUIP_STATE
	{
		GES_NORMAL = 0,
		GES_UPGRADE_SUCCEED = 1,
		GES_ADVANCE_SUCCEED = 2,
	};


	/// <summary>
	/// A value type, so an entry read from a dictionary is a copy; changing a stored entry means
	/// writing it back, as updateSlelectItemMap does by removing and re-adding.
	/// </summary>
	public struct SelectIemState
	{
		public int itemID;
		public byte type;
		public int m_selectCount; 
		public UITexture icon;
		public int equipID;
		public int bagIndex;
		public int nextStepEquipID;
		public GameObject selectGO;
	};
	/// <summary>
	/// An itemID of -1 means no equipment is chosen; SysEnter and updateSlelectItemMap set it that
	/// way.
	/// </summary>
	public static SelectIemState s_upgradeEquipInfo = new SelectIemState();
	public static SelectIemState s_advanceEquipInfo = new SelectIemState();
	/// <summary>
	/// Keyed by iStepEquipID, so it maps the equipment an upgrade record advances into back to that
	/// record; when several records share a step ID, the first one in the table wins.
	/// </summary>
	public static Dictionary<int, ResTable.ResEquipUpgrade> s_inverEquipUpgradeMap = new Dictionary<int, ResTable.ResEquipUpgrade>();

	
	/// <summary>
	/// The snapshot that the footprint system stores through GetBaseData and restores through
	/// SetBaseData, so returning to this system reopens the same page.
	/// </summary>
	public class switchState : ISysBaseData
	{
		public GOD_ARMOR_PAGE page;
		public switchState()
		{
			page = GOD_ARMOR_PAGE.GAP_UP_LEVEL;
		}
	};

	
	/// <summary>
	/// index is the container's position in m_allItemList and also its key in m_itemMap.
	/// </summary>
	public class ItemContainer
	{
		public int index;
		public csproto.CSEquipItem clientEquip;
		public ResTable.ResEquip resEquip;
		public ItemContainer()
		{
			index = 0;
			clientEquip = null;
			resEquip = null;
		}
	}

	
	public List<csproto.CSEquipItem> m_godEquipList = new List<csproto.CSEquipItem>();
	public List<csproto.CSEquipItem> m_normalEquipList = new List<csproto.CSEquipItem>();
	public List<ItemContainer> m_allItemList = new List<ItemContainer>();
	private Dictionary<int, ItemContainer> m_itemMap = new Dictionary<int, ItemContainer>();
	private Dictionary<int, ResTable.ResEquipUpgrade> m_equipUpgradeMap = new Dictionary<int, ResTable.ResEquipUpgrade>();
	private Dictionary<int, List<int>> m_equipUpgradeStepMap = new Dictionary<int, List<int>>();
	/// <summary>
	/// Keyed by container index and holds the chosen count per material; an empty map makes
	/// sendEquipUpgradeRequest pay with money instead of materials.
	/// </summary>
	public Dictionary<int, SelectIemState> m_selectItemMap = new Dictionary<int, SelectIemState>();

	static private readonly Dictionary<GOD_ARMOR_PAGE, string> m_pagePrefabDict = new Dictionary<GOD_ARMOR_PAGE, string>()
	{
		{GOD_ARMOR_PAGE.GAP_UP_LEVEL, m_godArmorPerfabPath},
		{GOD_ARMOR_PAGE.GAP_ADVANCE, m_godArmorPerfabPath},
		{GOD_ARMOR_PAGE.GAP_SELECT_GOD_EQUIP, m_godArmorSelectItemPerfabPath},
		{GOD_ARMOR_PAGE.GAP_SELECT_ALL_EQUIP, m_godArmorSelectItemPerfabPath},
	};
	public GOD_ARMOR_PAGE m_currentPage;
	public string m_matierlSelectUIPageTitle = string.Empty;
	private CAvatar m_CurAvatar = null;
	private UnityEngine.GameObject m_AvatarCameraObj = null;
	private Self m_self;


	public enum SORT_TYPE
	{
		ST_DES_SORT = 0,
		ST_ASC_SORT = 1,
	}
	public static SORT_TYPE s_upgradePageSortType = SORT_TYPE.ST_DES_SORT;
	public static SORT_TYPE s_advancePageSortType = SORT_TYPE.ST_DES_SORT;
	/// <summary>
	/// The material page sorts ascending while the two equipment pages sort descending; SysEnter
	/// restores these defaults.
	/// </summary>
	public static SORT_TYPE s_materialPageSortType = SORT_TYPE.ST_ASC_SORT;
	/// <summary>
	/// Upper bound for s_selectItemCount, set per grid by onMaterialGridOnClick and reset to 1 by
	/// SysLeave.
	/// </summary>
	public static int s_maxMaterialSelectCount = 1;
	public static ItemGridProperty.GRID_TYPE s_gridType = ItemGridProperty.GRID_TYPE.GT_NONE;
	public static bool s_selectItemUINeedUpdate = false;
	public static bool s_bagIsUpdate = false;
	public static int s_selectItemCount = 0;
	/// <summary>
	/// These two flags let the message-box callback hand the player's answer to the waiting
	/// sendEquipUpgradeRequest coroutine.
	/// </summary>
	private bool m_affirmUpgradeEquip = false;
	private bool m_affirmUpgradeEquipMessageBoxClose = false;
	/// <summary>
	/// Bag indexes of worn clothing, rebuilt on each container refresh so worn items never show up
	/// as candidates.
	/// </summary>
	private HashSet<int> m_wearEquipSet = new HashSet<int>();
	csproto.CS_EQUIP_LEVEL_UP_MODE m_equipUpgradeMode;
	string m_tokenUpgradeTips = string.Empty;


	public ISysBaseData GetBaseData()
	{
		switchState data = new switchState();
		data.page = m_currentPage;
		return data;
	}
	 
	/// <summary>
	/// Expects a switchState such as GetBaseData returns; any other type makes the as-cast yield
	/// null.
	/// </summary>
	public void SetBaseData(ISysBaseData stData)
	{
		switchState data = stData as switchState;
		m_currentPage = data.page;
	}

	/// <summary>
	/// Bag clothing changes only raise s_bagIsUpdate, while the server's single-equipment
	/// notification updates the advance selection's bag index.
	/// </summary>
	public override SEventData[] GetEventMap()
	{
		return new SEventData[]
		{
			new SEventData((int)ESysEvent.BagClothingChange, OnBagEquipChange),
			new SEventData(csproto.csprotoMacros.CS_NOTIFY_BAG_EQUIP_UPDATE, OnNetRequest_UpdateOneEquip),
		};
	}

	/// <summary>
	/// Loads and instantiates both prefabs, then fetches the controller, hides the selection page
	/// and binds the player. The upgrade table loads in a coroutine, so it may still be empty when
	/// updateEquipFromBag runs at the end.
	/// </summary>
	public override bool SysEnter()
	{
		s_upgradePageSortType = SORT_TYPE.ST_DES_SORT;
		s_advancePageSortType = SORT_TYPE.ST_DES_SORT;
		s_materialPageSortType = SORT_TYPE.ST_ASC_SORT;

		m_godEquipState = GOD_EQUIP_STATE.GES_NORMAL;
		m_currentPage = GOD_ARMOR_PAGE.GAP_UP_LEVEL;

		GameObject mainResPointer = Resources.Load (m_godArmorPerfabPath) as GameObject;
		m_mainPerfabInstance = Instantiate (mainResPointer) as GameObject;

		GameObject selectResPointer = Resources.Load (m_godArmorSelectItemPerfabPath) as GameObject;
		m_selectPerfabInstance = Instantiate (selectResPointer) as GameObject;

		// Runs before the null check, so the selections are cleared even when a prefab fails to
		// load.
		s_upgradeEquipInfo.itemID = -1;
		s_advanceEquipInfo.itemID = -1;

		if (m_mainPerfabInstance == null || m_selectPerfabInstance == null) {
			return false;
		}

		m_godArmorCtrl = m_mainPerfabInstance.GetComponent<GodAromorCtrl> ();
		m_selectPerfabInstance.active = false;
		m_self = CGameRoot.GetGameSystem<PlayerSys> ().self;
		StartCoroutine (loadEquipUpgradeTable ());
		createPlayer (m_self);
		updateEquipFromBag ();
		return false;
	}

	/// <summary>
	/// Builds the static inverse upgrade map that getGodEquipCharm reads.
	/// </summary>
	void Start()
	{
		StartCoroutine (buildInverEquipUpgradeMap ());
	}

	IEnumerator buildInverEquipUpgradeMap()
	{
		s_inverEquipUpgradeMap.Clear ();
		RecordTable<ResTable.ResEquipUpgrade> table = CGameSystem.RecordSys.LoadTable<ResTable.ResEquipUpgrade> (CRecordMgrSys.cIdxEquipUpgrade);
		// The record table may not be ready yet; the loop waits one frame per attempt until it
		// loads.
		while (table == null) {
			yield return null;
			table = CGameSystem.RecordSys.LoadTable<ResTable.ResEquipUpgrade> (CRecordMgrSys.cIdxEquipUpgrade);
		}
		for (int i = 0; i < table.Count; ++i) {
			ResTable.ResEquipUpgrade equip = table.GetRecord (i);
			if (s_inverEquipUpgradeMap.ContainsKey (equip.iStepEquipID)) {
				continue;
			}
			s_inverEquipUpgradeMap.Add (equip.iStepEquipID, equip);
		}
	}

	/// <summary>
	/// Resets the static selection state so the next entry starts with no grid type, a limit of 1
	/// and no picks, then destroys both instances and the avatar.
	/// </summary>
	public override void SysLeave()
	{
		s_gridType = ItemGridProperty.GRID_TYPE.GT_NONE;
		s_maxMaterialSelectCount = 1;
		s_selectItemCount = 0;
		s_selectItemUINeedUpdate = false;
		if (m_mainPerfabInstance != null) {
			DestroyObject (m_mainPerfabInstance);
		}
		if (m_selectPerfabInstance != null) {
			DestroyObject (m_selectPerfabInstance);
		}
		destoryAvatar ();
		m_selectItemMap.Clear ();
	}


	/// <summary>
	/// Both lists are cleared first, but containers are only rebuilt when the bag system exists;
	/// without it, m_allItemList keeps its previous contents.
	/// </summary>
	private void updateEquipFromBag()
	{
		m_godEquipList.Clear ();
		m_normalEquipList.Clear ();
		CBagSys bagSys = CGameRoot.GetGameSystem<CBagSys> ();
		if (bagSys) {
			bagSys.GetGodClothing (ref m_godEquipList);
			bagSys.GetNormalClothing (ref m_normalEquipList);
			generatorItemContainerList ();
		}
	}

	/// <summary>
	/// Pages missing from m_pagePrefabDict are ignored. With cacheState the snapshot is taken
	/// before m_currentPage changes, so returning restores the page that was showing before.
	/// </summary>
	public void showPage(GOD_ARMOR_PAGE page, bool cacheState = false)
	{
		if(!m_pagePrefabDict.ContainsKey(page))
		{
			return;
		}
		if (cacheState) {
			CGameSystem.Footprint.CacheSysData (this);
		}
		m_currentPage = page;
		if ((GOD_ARMOR_PAGE.GAP_UP_LEVEL == page || GOD_ARMOR_PAGE.GAP_ADVANCE == page)) {
			m_mainPerfabInstance.active = true;
			m_selectPerfabInstance.active = false;
		}
		else {
			m_selectPerfabInstance.active = true;
			m_mainPerfabInstance.active = false;
		}
	}

	/// <summary>
	/// The selection UI needs a rebuild only when the grid type changes; clicking the material grid
	/// twice gives true and then false. The limits are 1 for the upgrade target, 6 for materials
	/// and 1 for the advance target. Any other grid type updates only the flag and the type, and no
	/// page opens.
	/// </summary>
	public void onMaterialGridOnClick(ItemGridProperty.GRID_TYPE gridType)
	{
		s_selectItemUINeedUpdate = !(s_gridType == gridType);
		s_gridType = gridType;
		if (ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID == gridType) {
			m_matierlSelectUIPageTitle = "选择升级对象";
			s_maxMaterialSelectCount = 1;
			showPage (GOD_ARMOR_PAGE.GAP_SELECT_GOD_EQUIP, true);
		} else if (ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID == gridType) {
			m_matierlSelectUIPageTitle = "选择升级材料";
			s_maxMaterialSelectCount = 6;
			showPage (GOD_ARMOR_PAGE.GAP_SELECT_ALL_EQUIP, true);
		} else if (ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID == gridType) {
			m_matierlSelectUIPageTitle = "选择进阶对象";
			s_maxMaterialSelectCount = 1;
			showPage (GOD_ARMOR_PAGE.GAP_SELECT_GOD_EQUIP, true);
		}
	}

	
	/// <summary>
	/// A true argument means the item is already selected, so the click deselects it and the result
	/// is always false. Otherwise the click succeeds only below the limit: with a limit of 6 and 6
	/// picks, it returns false and the count stays the same.
	/// </summary>
	public bool onItemClick(bool itemIsSelected)
	{
		if (itemIsSelected) {
			if (s_selectItemCount <= 0) {
				Debug.Log ("[onItemClick] s_selectItemCount <= 0");
				return false;
			}
			--s_selectItemCount;
			return false;
		} else {
			bool ret = s_selectItemCount < s_maxMaterialSelectCount;
			if (ret) {
				++s_selectItemCount;
			}
			return ret;
		}
	}


	public GodArmorSelectItemUICtrl getSelectItemUICtrl()
	{
		GodArmorSelectItemUICtrl ctrl = null;
		if (m_selectPerfabInstance == null) {
			return ctrl;
		}
		ctrl = m_selectPerfabInstance.GetComponent<GodArmorSelectItemUICtrl>();
		return ctrl;
	}


	/// <summary>
	/// Pops the footprint. If the returned state is still this system, the page is shown again
	/// without caching a new snapshot; any other state triggers a switch to that state.
	/// </summary>
	public void returnCacheState()
	{
		CFootprint fprintSys = CGameRoot.GetGameSystem<CFootprint> ();
		if (fprintSys) {
			EStateType state = fprintSys.Return ();
			if (state == EStateType.GodArmor) {
				showPage (m_currentPage);
			}
			else {
				CGameRoot.SwitchToState (state);
			}
		}
	}

	
	/// <summary>
	/// Loading finishes through CPlayerInfoAvatar's callback, which calls LoadAvatar. If starting
	/// the load throws, any partly created model is destroyed and the avatar is dropped, so
	/// LoadAvatar then returns early.
	/// </summary>
	private void createPlayer(Player player)
	{
		m_CurAvatar = new CAvatar((int)player.sex, player.mEquipList);
		try {
			CPlayerInfoAvatar playerInfoCallBack = new CPlayerInfoAvatar (this, player.id);
			m_CurAvatar.LoadAvatar(new DLoadReqListDoneCallBack(playerInfoCallBack.DLoadAvatarCallBack)); 
		} catch(System.Exception ex) {
			if (m_CurAvatar.mAvatarModel != null) { 
				GameObject.Destroy(m_CurAvatar.mAvatarModel);
			}
			m_CurAvatar = null;
			Debug.LogError(ex.ToString());
		}
	}

	public void destoryAvatar()
	{
		if (m_CurAvatar != null && m_CurAvatar.mAvatarModel != null) {
			GameObject.Destroy (m_CurAvatar.mAvatarModel);
		}
		m_CurAvatar = null;
		
		if (m_AvatarCameraObj != null) {
			GameObject.Destroy (m_AvatarCameraObj);
			m_AvatarCameraObj = null;
		}
	}
	

	/// <summary>
	/// Holds the owning system so the load-done delegate can reach its private LoadAvatar.
	/// </summary>
	private class CPlayerInfoAvatar {
		public ulong PlayerId;
		private GodArmorSys mSys;
		public CPlayerInfoAvatar(GodArmorSys sys, ulong playerID) {
			PlayerId = playerID;
			mSys = sys;
		}

		public void DLoadAvatarCallBack(CLoadReqList loadReqList) {
			mSys.LoadAvatar();
		}
	};


	/// <summary>
	/// Rebuilds the model on layer 11 and views it with a private camera created on first use and
	/// reused afterwards. The camera only culls layer 11 and clears nothing, so it draws the model
	/// over what other cameras have already rendered.
	/// </summary>
	private void LoadAvatar()
	{
		if (m_CurAvatar == null) {
			return ;
		}
		m_CurAvatar.DestoryAvatar();
		m_CurAvatar.CreateAvatar();
		m_CurAvatar.SetLayout(11);

		if(m_AvatarCameraObj == null)
		{
			m_AvatarCameraObj = new UnityEngine.GameObject();
			m_AvatarCameraObj.name = "PlayerInfo Avatar Camera";

			Camera retCamera = m_AvatarCameraObj.AddComponent<Camera>();
			m_AvatarCameraObj.transform.position = Vector3.zero;		
			retCamera.clearFlags = CameraClearFlags.Nothing;
			
			// 1 << 11 is 2048, the bit for layer 11 that SetLayout assigned above.
			retCamera.cullingMask = 1 << 11;	
			retCamera.transform.position = Vector3.zero;
			retCamera.transform.localEulerAngles = new Vector3(8.816843f, 0, 0);
			retCamera.fieldOfView = 30;
			retCamera.depth = 0;
		}

		// Parenting to the camera makes the local position place the model in front of it,
		// whatever the camera's world position.
		m_CurAvatar.mAvatarModel.transform.parent = m_AvatarCameraObj.transform;
		m_CurAvatar.mAvatarModel.transform.localPosition = new Vector3(-1f, -0.99f, 4.17f);
		m_CurAvatar.mAvatarModel.transform.localEulerAngles = new Vector3(3.067729f, 155.3f, -0.9899902f);
		m_CurAvatar.mAvatarModel.AddComponent<ActorRorate>();

		// Picks the idle clip from m_self's sex rather than from the player passed to
		// createPlayer; the clip is added under its own name and played under the matching name.
		if (m_self.sex == CommonEnum.Sex.Female) {
			CAnimLoadSys animLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
			AnimationClip standClip = animLoadSys.LoadAnim("animation/interactive/f_stand");
			m_CurAvatar.mAvatarModel.animation.AddClip(standClip, standClip.name);
			m_CurAvatar.mAvatarModel.animation.Play("f_stand");
		}
		else {
			CAnimLoadSys animLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
			AnimationClip standClip = animLoadSys.LoadAnim("animation/interactive/m_stand");
			m_CurAvatar.mAvatarModel.animation.AddClip(standClip, standClip.name);
			m_CurAvatar.mAvatarModel.animation.Play("m_stand");
		}
		m_CurAvatar.SetAvatarVisible (true);
		
	}


	/// <summary>
	/// The icon path is built from the ID, so ID 1001 gives "item/1001.png". The callback checks
	/// the texture, its object and the result before assigning.
	/// </summary>
	public static void loadItemIcon(UITexture texture, int id)
	{
		string strIconPath = "item/" + id.ToString() + ".png";
		CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Bag, strIconPath, delegate(Texture2D tex) {
			if (texture != null && texture.gameObject != null && tex != null) {
				texture.mainTexture = tex;	
				texture.SetDirty ();
			}
		});
	}


	/// <summary>
	/// Polls each frame until the table loads, then indexes records by iEquipID. Each iEquipID must
	/// be unique, because Dictionary.Add throws on a repeated key.
	/// </summary>
	IEnumerator loadEquipUpgradeTable()
	{
		CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys> ();
		if (recordMgrSys == null) {
			yield break;
		}
		RecordTable<ResTable.ResEquipUpgrade> table = null;
		while (table == null) {
			table = recordMgrSys.LoadTable<ResTable.ResEquipUpgrade> (CRecordMgrSys.cIdxEquipUpgrade);
			if (table == null) {
				yield return null;
			}
		}
		m_equipUpgradeMap.Clear ();
		for (int i = 0; i < table.Count; ++i) {
			ResTable.ResEquipUpgrade info = table.GetRecord (i);
			m_equipUpgradeMap.Add(info.iEquipID, info);
		}
		foreach (KeyValuePair<int, ResTable.ResEquipUpgrade> equip in m_equipUpgradeMap) {
			List<int> nexStepList = new List<int>();
			findNextStep(equip.Value, nexStepList);
		}
	}
	
	/// <summary>
	/// Appends the current ID and then follows iStepEquipID while that ID is itself a key. A chain
	/// A→B→C yields [A, B, C], and the walk stops at the first step with no record.
	/// </summary>
	void findNextStep(ResTable.ResEquipUpgrade currentStep, List<int> nextStepList)
	{
		nextStepList.Add (currentStep.iEquipID);
		if (m_equipUpgradeMap.ContainsKey (currentStep.iStepEquipID)) {
			findNextStep(m_equipUpgradeMap[currentStep.iStepEquipID],
			             nextStepList);
		}
	}

	public void updateSelectItemPageOKButtonText()
	{
		if (m_selectPerfabInstance == null) {
			return;
		}
		GodArmorSelectItemUICtrl ctrl = m_selectPerfabInstance.GetComponent<GodArmorSelectItemUICtrl>();
		if (ctrl) {
			ctrl.updateOKButton();
		}
	}

	/// <summary>
	/// For materials, counts from updateMap are merged into m_selectItemMap: a count of 0 removes
	/// the entry, and new entries are kept only with a positive count. For the two equipment grids,
	/// the stored info is first reset to -1 and then replaced by the last entry with a positive
	/// count, so a map with only zero counts leaves nothing chosen.
	/// </summary>
	public void updateSlelectItemMap(Dictionary<int, SelectIemState> updateMap)
	{
		if (ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID == s_gridType) {
			foreach (KeyValuePair<int, SelectIemState> item in updateMap) {
				if (m_selectItemMap.ContainsKey(item.Key)) {
					SelectIemState state = m_selectItemMap[item.Key];
					// Copies of the struct are changed and then re-added, because changing
					// item.Value or state alone would not touch the stored entry.
					state.m_selectCount = item.Value.m_selectCount;
					int id = item.Key;
					m_selectItemMap.Remove(item.Key);
					if (item.Value.m_selectCount > 0) {
						m_selectItemMap.Add(id, state);
					}	
				}
				else {
					if ( item.Value.m_selectCount > 0) {
						SelectIemState state = new SelectIemState();
						state.itemID = item.Key;
						state.m_selectCount = item.Value.m_selectCount;
						state.icon = item.Value.icon;
						m_selectItemMap.Add(item.Key, state);
					}
				}
			}
		}
		else if (ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID == s_gridType) {
			// An empty map means the player cleared the choice.
			if (updateMap.Count == 0) {
				s_upgradeEquipInfo.itemID = -1;
			}
			else {
				s_upgradeEquipInfo.itemID = -1;
				foreach (KeyValuePair<int, SelectIemState> item in updateMap)
				{
					if (item.Value.m_selectCount > 0) {
						s_upgradeEquipInfo = item.Value;
					}
				}
			}
		}
		else if (ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID == s_gridType) {
			if (updateMap.Count == 0) {
				s_advanceEquipInfo.itemID = -1;
			}
			else {
				s_advanceEquipInfo.itemID = -1;
				foreach (KeyValuePair<int, SelectIemState> item in updateMap)
				{
					if (item.Value.m_selectCount > 0) {
						s_advanceEquipInfo = item.Value;
					}
				}
			}
		}
	}



	/// <summary>
	/// Forwards to the selection page's controller, and does nothing when the instance or the
	/// controller is missing.
	/// </summary>
	public void itemIsSelected(int id, int bagIndex, int count, UITexture icon, byte equipType, GameObject go)
	{
		if (m_selectPerfabInstance == null) {
			return;
		}
		GodArmorSelectItemUICtrl ctrl = m_selectPerfabInstance.GetComponent<GodArmorSelectItemUICtrl>();
		if (ctrl) {
			ctrl.itemIsSelected(id, bagIndex, count, icon, equipType, go);
		}
	}

	public void itemIsDelete(int id, int count, UITexture icon, GameObject go)
	{
		if (m_selectPerfabInstance == null) {
			return;
		}
		GodArmorSelectItemUICtrl ctrl = m_selectPerfabInstance.GetComponent<GodArmorSelectItemUICtrl>();
		if (ctrl) {
			ctrl.itemIsDelete(id, count, icon, go);
		}
	}

	/// <summary>
	/// Refreshes the material slots on the main page after the selection changes.
	/// </summary>
	public void updateSelecItemUI()
	{
		if(m_mainPerfabInstance == null)
		{
			return;
		}
		GodAromorCtrl ctrl = m_mainPerfabInstance.GetComponent<GodAromorCtrl>();
		if (ctrl) {
			ctrl.updateSelectMaterialItemUI();
		}
	}


	/// <summary>
	/// Only durative equipment can expire; it counts as expired when its server expiry, converted
	/// to local time, is at or before now.
	/// </summary>
	bool isTimeOut(csproto.CSEquipItem equip)
	{
		if (equip.bType == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_DURATIVE) {
			System.DateTime timeOut = CUtility.ServerTimeToLocalTime(equip.stData.stDurEquip.dwExpTime);
			return timeOut <= GameTime.Now;
		}
		return false;
	}


	/// <summary>
	/// Skips expired, worn and default clothing and any equipment with no ResEquip record. Each new
	/// container takes the list's current count as its index, so two calls give consecutive
	/// indexes: with three kept god items, normal items start at 3.
	/// </summary>
	private void addToItemContainerList(List<csproto.CSEquipItem> equipList, 
		List<ItemContainer> containerList)
	{
		CBagSys bagSys = CGameRoot.GetGameSystem<CBagSys> ();
		if (bagSys == null) {
			return;
		}
		if (equipList != null && containerList != null) {
			for(int i = 0; i < equipList.Count; ++i) {
				csproto.CSEquipItem equip = equipList[i];
				if (isTimeOut(equip)) {
					continue;
				}
				if (m_wearEquipSet.Contains (equip.wIndex)) {
					continue;
				}
				if (bagSys.IsDefultClothing (equip.iResID)) {
					continue;
				}
				ResTable.ResEquip resEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip,
				                                                                      equip.iResID);
				if (resEquip == null) {
					continue;
				}
				ItemContainer container = new ItemContainer();
				container.index = containerList.Count;
				container.clientEquip = equip;
				container.resEquip = resEquip;
				containerList.Add(container);
			}
		}
	}

	/// <summary>
	/// Linear search on bag index that returns the first match, or null when nothing matches.
	/// </summary>
	public ItemContainer getItemContainerByBagIndex(SelectIemState itemState)
	{
		foreach (ItemContainer item in m_allItemList) {
			if (item.clientEquip.wIndex == itemState.bagIndex) {
				return item;
			}
		}
		return null;
	}


	/// <summary>
	/// The worn set must be filled before addToItemContainerList runs, since that method reads it
	/// to skip worn items.
	/// </summary>
	private void generatorItemContainerList()
	{
		List<ItemContainer> missionList = new List<ItemContainer>();
		List<ItemContainer> duraList = new List<ItemContainer>();
		m_allItemList.Clear ();
		m_itemMap.Clear ();
		m_wearEquipSet.Clear ();
		CShopSys shopSys = CGameRoot.GetGameSystem<CShopSys> ();
		if (shopSys) {
			foreach (csproto.CSEquipBrief brief in shopSys.m_listWearClothing)
			{
				if (!m_wearEquipSet.Contains(brief.wIndex))  {
					m_wearEquipSet.Add(brief.wIndex);
				}
			}
		}

		addToItemContainerList(m_godEquipList, m_allItemList);
		addToItemContainerList (m_normalEquipList, m_allItemList);
		// Indexes are consecutive positions, so each key is unique and every container lands in
		// the map.
		foreach (ItemContainer item in m_allItemList) {
			if (!m_itemMap.ContainsKey(item.index)) {
				m_itemMap.Add(item.index, item);
			}
		}
		
	}

	public ItemContainer getItemContainer(int index)
	{
		if (m_itemMap.ContainsKey(index)) {
			return m_itemMap[index];
		}
		return null;
	}



	/// <summary>
	/// Computes the exp still missing at the current level and prices it. For example, 100 needed
	/// minus 40 held is 60, and at 5 each that costs 300. Money types 1 and 3 are checked against
	/// the player's funds, with an OK box shown on a shortfall; any other type passes unchecked and
	/// keeps the default label. The tip text is stored for showTokenUpgradeTipsBox.
	/// </summary>
	bool checkUpgradeMoney(csproto.CSGodEquipData godEquip)
	{
		if (godEquip == null) {
			return false;
		}
		ResTable.ResEquipUpgradeConsume consume = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgradeConsume>(CRecordMgrSys.cIdxEquipUpgradeConsume,
		                                                             godEquip.wLevel);
		if (consume == null) {
			return false;
		}
		// A negative value means the stored exp already exceeds the level's need, and the check
		// fails.
		int needExp = consume.iNeedExp - (int)godEquip.dwExp;
		if (needExp < 0) {
			Debug.Log ("[checkUpgradeMoney]needExp < 0");
			return false;
		}
		int needToken = needExp * consume.iExpPrice;
		string buyType = "未知";
		if (1 == consume.iBuyExpMoneyType ) {
			buyType = "金币";
			if (!BuyTokenSys.CheckEnoughGold(needToken)) {
				CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK ("提示", "还需要" + needToken.ToString() + "个金币才能升级", null);
				return false;
			}
		} else if (3 == consume.iBuyExpMoneyType) {
			buyType = "钻石";
			if (!BuyTokenSys.CheckEnoughDiamond(needToken)) {
				CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK ("提示", "还需要" + needToken.ToString() + "个钻石才能升级", null);
				return false;
			}
		}
		m_tokenUpgradeTips = "当前升级需要" + buyType.ToString() + "x" + needToken.ToString();
		return true;
	}

	/// <summary>
	/// Marks the box closed first, so the waiting coroutine resumes and reads the answer; only Yes
	/// confirms.
	/// </summary>
	void equipUpgradeMessageResp(EMsgBoxBtnType btnType, bool hideByCode) {
		m_affirmUpgradeEquipMessageBoxClose = true;
		if (btnType == EMsgBoxBtnType.Yes) {
			m_affirmUpgradeEquip = true;
		}
		else {
			m_affirmUpgradeEquip = false;
		}
	}

	/// <summary>
	/// Both flags are reset before showing, so a previous answer cannot satisfy the coroutine's
	/// wait.
	/// </summary>
	void showTokenUpgradeTipsBox(csproto.CSGodEquipData godEquip) {
		m_affirmUpgradeEquip = false;
		m_affirmUpgradeEquipMessageBoxClose = false;
		CGameRoot.GetGameSystem<MessageBoxSys>().Show( "提示", 
		                                              m_tokenUpgradeTips,
		                                              equipUpgradeMessageResp);
	}

	/// <summary>
	/// Must run as a coroutine, because money mode waits each frame for the confirmation box. The
	/// target is found by bag index. Selected materials make it an avatar-mode request, while an
	/// empty map switches to money mode after the price check and confirmation. At most 6 materials
	/// are written, each looked up by its container index.
	/// </summary>
	public IEnumerator sendEquipUpgradeRequest()
	{
		ItemContainer itemContainer = getItemContainerByBagIndex(s_upgradeEquipInfo);
		if (itemContainer == null) {
			yield break;
		}
		csproto.CSMsgReqBody msgBody = new csproto.CSMsgReqBody();
		msgBody.construct(csproto.csprotoMacros.CS_REQ_EQUIP_LEVEL_UP);
		
		m_equipUpgradeMode = csproto.CS_EQUIP_LEVEL_UP_MODE.CS_EQUIP_LEVEL_UP_BY_AVATAR;
		if (m_selectItemMap.Count == 0) {
			m_equipUpgradeMode = csproto.CS_EQUIP_LEVEL_UP_MODE.CS_EQUIP_LEVEL_UP_BY_MONEY;
			if (!checkUpgradeMoney(itemContainer.clientEquip.stData.stGodEquip)) {
				yield break;
			}
			showTokenUpgradeTipsBox(itemContainer.clientEquip.stData.stGodEquip);
			while (!m_affirmUpgradeEquipMessageBoxClose)
			{
				yield return null;
			}
			if (!m_affirmUpgradeEquip) {
				yield break;
			}
		}
		
		// Kept in the static info so the UI can refer to the equipment that was sent for
		// levelling.
		s_upgradeEquipInfo.equipID = itemContainer.resEquip.iEquipID;
		msgBody.stEquipLevelUp.iEquipID =  itemContainer.resEquip.iEquipID;
		msgBody.stEquipLevelUp.chLevelUpMode = (sbyte)m_equipUpgradeMode;
		msgBody.stEquipLevelUp.iMaterialCount = m_selectItemMap.Count;
		msgBody.stEquipLevelUp.wIndex = itemContainer.clientEquip.wIndex;
		int materialCount = 0;
		foreach(KeyValuePair<int, SelectIemState> item in m_selectItemMap)
		{
			if (materialCount >= 6) {
				break;
			}
			csproto.CSEquipMaterial material = msgBody.stEquipLevelUp.astMaterial[materialCount];
			// This reuses itemContainer, which up to here held the target; from now on it holds
			// the material for this entry.
			itemContainer = getItemContainer(item.Value.itemID);
			if (itemContainer == null) {
				continue;
			}
			material.iEquipID = itemContainer.resEquip.iEquipID;
			material.wIndex = itemContainer.clientEquip.wIndex;
			material.iCount = item.Value.m_selectCount;
			materialCount++;
		}
		CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_EQUIP_LEVEL_UP, msgBody,
		                                           csproto.csprotoMacros.CS_RES_EQUIP_LEVEL_UP,
		                                           NetResponse_EquipUpgrade);
	}

	/// <summary>
	/// A false return from RemindNetResult is taken as success. Selections are then cleared and the
	/// bag re-read before the controller refreshes, so it sees the new state.
	/// </summary>
	private void NetResponse_EquipUpgrade(bool seccuss, CNetSysEvent netEvt)
	{
		if (!seccuss) {
			Debug.Log("[GodArmorSys] NetResponse_EquipUpgrade return false");
			return ;
		}
		if (netEvt.mMsg.stBody.stEquipLevelUp == null) {
			return ;
		}
		int result = netEvt.mMsg.stBody.stEquipLevelUp.iResult;
		if (!CGameSystem.RemindNetResult (result)) {
			m_godEquipState = GOD_EQUIP_STATE.GES_UPGRADE_SUCCEED;
			m_selectItemMap.Clear ();
			m_godArmorCtrl.clearAdvanceUI ();
			updateEquipFromBag ();
			GodAromorCtrl ctrl = m_mainPerfabInstance.GetComponent<GodAromorCtrl> ();
			if (ctrl) {
				ctrl.updateUIAfterUpgrade();
			}
		}
	}
	
	bool checkEquipAdvanceDiamond(int needDiamond)
	{
		return BuyTokenSys.CheckEnoughDiamond (needDiamond);
	}


	/// <summary>
	/// Unlike upgrading, the target is found by container index from s_advanceEquipInfo.itemID. The
	/// request is sent only when an upgrade record, god-equip data and enough diamonds for
	/// iStepNeedDiamond all exist. The next-step ID is stored before sending so it is available
	/// when the response arrives.
	/// </summary>
	public void sendEquipAdvanceRequest()
	{
		ItemContainer itemContainer = getItemContainer (s_advanceEquipInfo.itemID);
		if (itemContainer == null) {
			return ;
		}
		ResTable.ResEquipUpgrade equipUpgrade = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade> (CRecordMgrSys.cIdxEquipUpgrade,
		                                                                       				itemContainer.resEquip.iEquipID);
		if (equipUpgrade == null || 
		    itemContainer.clientEquip.stData.stGodEquip == null) {
			return ;
		}
		if (!checkEquipAdvanceDiamond (equipUpgrade.iStepNeedDiamond)) {
			return ;
		}
		s_advanceEquipInfo.nextStepEquipID = equipUpgrade.iStepEquipID;
		csproto.CSMsgReqBody msgBody = new csproto.CSMsgReqBody ();
		msgBody.construct (csproto.csprotoMacros.CS_REQ_EQUIP_STEP_UP);
		msgBody.stEquipStepUp.iEquipID = itemContainer.clientEquip.iResID;
		msgBody.stEquipStepUp.wIndex = itemContainer.clientEquip.wIndex;
		
		CGameSystem.ReConnectSys.SendGuaranteedMsg (csproto.csprotoMacros.CS_REQ_EQUIP_STEP_UP, msgBody,
		                                           csproto.csprotoMacros.CS_RES_EQUIP_STEP_UP,
		                                           NetResponse_EquipAdvance);
	}
	
	/// <summary>
	/// Same success rule as the upgrade response. Both the upgrade and the advance panels are
	/// cleared, because advancing changes which equipment the target is.
	/// </summary>
	private void NetResponse_EquipAdvance(bool seccuss, CNetSysEvent netEvt)
	{
		if (!seccuss) {
			Debug.Log("[GodArmorSys] NetResponse_EquipUpgrade return false");
			return ;
		}
		if (netEvt.mMsg.stBody.stEquipStepUp == null) {
			return ;
		}
		int result = netEvt.mMsg.stBody.stEquipStepUp.iResult;
		if (!CGameSystem.RemindNetResult (result)) {
			m_godEquipState = GOD_EQUIP_STATE.GES_ADVANCE_SUCCEED;
			updateEquipFromBag ();
			m_godArmorCtrl.clearUpgradeUI();
			m_godArmorCtrl.clearAdvanceUI();
			m_selectItemMap.Clear ();
			GodAromorCtrl ctrl = m_mainPerfabInstance.GetComponent<GodAromorCtrl> ();
			if (ctrl) {
				ctrl.updateUIAfterAdvance();
			}
		}
	}

	/// <summary>
	/// Copies the updated equipment's bag index into the advance selection and returns false.
	/// </summary>
	bool OnNetRequest_UpdateOneEquip(IEvent evt)
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		csproto.CSNotifyBagEquipUpdate equipUpate = netEvt.mMsg.stBody.stEquipUpdate;
		s_advanceEquipInfo.bagIndex = equipUpate.stEquip.wIndex;

		return false;
	}

	/// <summary>
	/// Only raises a flag for the UI to poll, and returns false.
	/// </summary>
	bool OnBagEquipChange(IEvent evt)
	{
		s_bagIsUpdate = true;
		return false;
	}


	/// <summary>
	/// Returns -1 when the item is not a god equip, lacks god data, has no upgrade or ResEquip
	/// record, or sits below maxLevel. maxLevel comes from the record whose step leads to this
	/// item, and is 0 when there is none. Charm is (level - maxLevel) * iCharmIncrement plus the
	/// base charm: maxLevel 10, level 13, increment 5 and base 20 give 35.
	/// </summary>
	public static int getGodEquipCharm(csproto.CSEquipItem godEquip)
	{
		int charm = -1;
		if (godEquip.bType != (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_GODEQUIP) {
			return charm;
		}
		if (godEquip.stData.stGodEquip == null) {
			return charm;
		}
		ResTable.ResEquipUpgrade godEquipUpgrade = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade>(
		   CRecordMgrSys.cIdxEquipUpgrade,
		   godEquip.iResID);
		if (godEquipUpgrade == null) {
			return charm;
		}
		int maxLevel = 0;
		if (s_inverEquipUpgradeMap.ContainsKey (godEquip.iResID)) {
			maxLevel = s_inverEquipUpgradeMap[godEquip.iResID].iMaxLevel;
		}
		if (maxLevel > godEquip.stData.stGodEquip.wLevel) {
			return charm;
		}
		int upgradeCharm = (godEquip.stData.stGodEquip.wLevel - maxLevel) * godEquipUpgrade.iCharmIncrement;
		ResTable.ResEquip clothEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(
			CRecordMgrSys.cIdxEquip, godEquip.iResID);
		if (clothEquip == null) {
			return charm;
		}
		charm = upgradeCharm + clothEquip.iCharm;
		return charm;
	}
	
	/// <summary>
	/// Returns null when the main controller has not been fetched yet, which is the case when
	/// SysEnter returned before reaching it.
	/// </summary>
	public List<ItemContainer> getProperSelectItemList()
	{
		if (m_godArmorCtrl) {
			return m_godArmorCtrl.getProperSelectItemList();
		} 
		return null;
	}


}
