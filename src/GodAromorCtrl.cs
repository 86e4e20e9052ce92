/*
 * Drives the god-equipment screen. It switches between the upgrade and advance pages, fills the
 * upgrade slot and six material slots from GodArmorSys state, and previews the level, experience
 * and charm that the selected materials would add. The selection lives in GodArmorSys statics and
 * its m_selectItemMap, so OnEnable rebuilds whichever part the last recorded grid type points to.
 * Material experience is summed into m_godEquipChangeInfo by equipWorthToExp and then turned into
 * a level gain by updateEquipLevelAndCharmChange, so the sum must be filled before the preview
 * runs. Upgrade and advance requests go through GodArmorSys, and the results are shown by
 * updateUIAfterUpgrade or updateUIAfterAdvance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodAromorCtrl :CBaseUICtrl
{
    public UIButton m_return;

    // 左侧功能按钮
    public UIEventListener m_upLevelPageButtonClickEL = null;
    public UIEventListener m_abvancePageButtonClickEL = null;
    public UIEventListener m_handbookButtonClickEL = null;

    // 右侧功能按钮
    public UIEventListener m_equipUpgeadeButtonClickEL = null;
    public UIEventListener m_equipAdvanceButtonClickEL = null;

    // 子窗口
    public GameObject m_armorUpLevelPage = null;
    public GameObject m_armorAdvancePage = null;

    /// <summary>
    /// Fetched from m_armorAdvancePage only when that page is opened or refreshed, so it stays null
    /// until then, and updateUIAfterAdvance and clearAdvanceUI do nothing before that.
    /// </summary>
    private EquipAdvancePageCtrl m_equipAdvancePageCtrl = null; 

    // 金币钻石
    public UILabel m_goldCountLabel = null; // 金币数量
    public UILabel m_diamondCountLabel = null; // 钻石数量
    public UIEventListener m_buyDiamondEL = null; // 增加钻石点击事件
    public UIEventListener m_buyGoldEL = null; // 增加金币点击事件

    // 升级界面
    public GameObject m_upgradeGrid = null; // 要升级的神装
    /// <summary>
    /// The six material slots: Start adds them to m_itemGridList in this order, which is the order
    /// in which selected materials fill them.
    /// </summary>
    public GameObject m_itemGrid1 = null;
    public GameObject m_itemGrid2 = null;
    public GameObject m_itemGrid3 = null;
    public GameObject m_itemGrid4 = null;
    public GameObject m_itemGrid5 = null;
    public GameObject m_itemGrid6 = null;
    public UILabel m_equipLevel = null;
    public UILabel m_equipAddLevel = null;
    public GameObject m_expGO = null;
    public UISlider m_equipExpSlider = null;
    public UILabel m_currentExp = null;
    public UILabel m_addExp = null;
    public UILabel m_currentCharm = null;
    public UILabel m_addCharm = null;

    /// <summary>
    /// Set in Start and again in OnEnable, because Unity runs OnEnable before Start on the first
    /// activation.
    /// </summary>
    private GodArmorSys m_godArmorSys = null;
    /// <summary>
    /// Preview deltas for the chosen upgrade: chExp is summed from the selected materials, and
    /// chLevel and chCharm are derived from it. Because this is a struct field that is not
    /// readonly, calling clear() on it resets it in place.
    /// </summary>
    private GodEquipChangeInfo m_godEquipChangeInfo;
    private List<GameObject> m_itemGridList = new List<GameObject>();
    private struct GodEquipChangeInfo
    {
        public int chLevel;
        public int chExp;
        public int chCharm;
        public void clear()
        {
            chLevel = 0;
            chExp = 0;
            chCharm = 0;
        }
    }

    /// <summary>
    /// Hooks up the buttons, binds the gold and diamond labels to their data types, and builds the
    /// slot list; every slot field is added even if unset, so later loops see six entries that may
    /// include nulls.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(m_return.onClick, returnClick);
        m_upLevelPageButtonClickEL.onClick = upLevelClick;
        m_abvancePageButtonClickEL.onClick = advanceClick;
        m_handbookButtonClickEL.onClick = handbookClick;

        m_equipUpgeadeButtonClickEL.onClick = equipUpgradeClick;
        m_equipAdvanceButtonClickEL.onClick = equipAdvanceClick;

        m_buyDiamondEL.onClick = clickBuyDiamondUI;
        m_buyGoldEL.onClick = clickBuyGoldUI;

        LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Diamond, m_diamondCountLabel);
        LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Gold, m_goldCountLabel);

        m_godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();


        m_itemGridList.Add(m_itemGrid1);
        m_itemGridList.Add(m_itemGrid2);
        m_itemGridList.Add(m_itemGrid3);
        m_itemGridList.Add(m_itemGrid4);
        m_itemGridList.Add(m_itemGrid5);
        m_itemGridList.Add(m_itemGrid6);
    }

    void equipUpgradeClick( GameObject go )
    {
        // An itemID of -1 means the upgrade slot is empty; a message box asks for an item and no
        // request is sent.
        if (GodArmorSys.s_upgradeEquipInfo.itemID == -1)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "请选择要升级的神装");
            return;
        }
        if (m_godArmorSys)
        {
            // 发送升级请求
            StartCoroutine(m_godArmorSys.sendEquipUpgradeRequest());
        }
    }

    void equipAdvanceClick(GameObject go)
    {
        if (GodArmorSys.s_advanceEquipInfo.itemID == -1)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "请选择要进阶的神装");
            return;
        }
        // Same guard as the upgrade button but for the advance slot; unlike the upgrade request,
        // this request is a plain call rather than a coroutine.
        if (m_godArmorSys)
        {
            // 发送进阶请求
            m_godArmorSys.sendEquipAdvanceRequest();
        }
    }

    // 增加钻石
    void clickBuyDiamondUI(GameObject go)
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);
    }

    // 增加金币
    void clickBuyGoldUI(GameObject go)
    {

        var buyTokenSys = CGameRoot.GetGameSystem<BuyTokenSys>();
        if( buyTokenSys == null )
        {
            return;
        }
        buyTokenSys.Show(ETokenType.BuyGold);
    }

    /// <summary>
    /// Shows the page recorded in m_currentPage, then refreshes only the part named by s_gridType;
    /// any other grid type leaves the page contents as they were.
    /// </summary>
    void OnEnable()
    {
        GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        m_godArmorSys = godArmorSys;
        if (godArmorSys)
        {
            // When m_currentPage matches neither page, both pages end up hidden.
            m_armorUpLevelPage.SetActive(godArmorSys.m_currentPage == GodArmorSys.GOD_ARMOR_PAGE.GAP_UP_LEVEL);

            m_armorAdvancePage.SetActive(godArmorSys.m_currentPage == GodArmorSys.GOD_ARMOR_PAGE.GAP_ADVANCE);
        }

        if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            updateUpgradeUI();
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {
            updateSelectMaterialItemUI();
        }
        else if( GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID )
        {
            // Cached here so that later advance callbacks can reach the advance page controller.
            m_equipAdvancePageCtrl = m_armorAdvancePage.GetComponent<EquipAdvancePageCtrl>();
            if (m_equipAdvancePageCtrl)
            {
                m_equipAdvancePageCtrl.updatePageUI();
            }
        }
    }

    // 点击返回按钮
    public void returnClick()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }	
	
	// 打开升级界面
    public void upLevelClick(GameObject go)
    {
        // The page is also recorded in GodArmorSys so that OnEnable reopens the same page next
        // time.
        m_armorUpLevelPage.SetActive(true);
        m_armorAdvancePage.SetActive(false);
        if( m_godArmorSys )
        {
            m_godArmorSys.m_currentPage = GodArmorSys.GOD_ARMOR_PAGE.GAP_UP_LEVEL;
        }
    }
	
	// 打开进阶界面
    public void advanceClick(GameObject go)
    {
        m_armorUpLevelPage.SetActive(false);
        m_armorAdvancePage.SetActive(true);
        
        if( m_godArmorSys )
        {
            m_godArmorSys.m_currentPage = GodArmorSys.GOD_ARMOR_PAGE.GAP_ADVANCE;
        }

        // Unlike the upgrade page, the advance page is refreshed on every switch to it.
        m_equipAdvancePageCtrl = m_armorAdvancePage.GetComponent<EquipAdvancePageCtrl>();
        if (m_equipAdvancePageCtrl)
        {
            m_equipAdvancePageCtrl.updatePageUI();
        }
    }	
	
	// 打开神装图鉴
    public void handbookClick(GameObject go)
    {

    }

    MaterialPrefabCtrl getMaterialPrefabCtrl(GameObject go)
    {
        return PrefabHelper.Find<MaterialPrefabCtrl>(go);
    }

    // 得到升级后的等级以及魅力值
    public void updateUpgradeUI()
    {
        // Fills the upgrade slot from s_upgradeEquipInfo, then the current level, experience and
        // charm labels, then the preview; with no item selected, only the slot is cleared and the
        // labels keep their old state.
        MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(m_upgradeGrid);
        if( materialCtrl == null )
        {
            return;
        }
        if (GodArmorSys.s_upgradeEquipInfo.itemID == -1)
        {
            materialCtrl.clearUI();
            return;
        }        
        materialCtrl.updateUI(GodArmorSys.s_upgradeEquipInfo);

        GodArmorSys.ItemContainer itemContainer = m_godArmorSys.getItemContainer(GodArmorSys.s_upgradeEquipInfo.itemID);
        updateUpgradeInfoUI(itemContainer);
        updateEquipLevelAndCharmChange();
    }

    void updateUpgradeInfoUI(GodArmorSys.ItemContainer itemContainer)
    {
        // Each missing piece stops the method quietly, so widgets shown earlier in it stay as they
        // were; only god equipment gets these labels.
        if (itemContainer == null)
        {
            return;
        }
        if (itemContainer.clientEquip.bType != (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_GODEQUIP)
        {
            return;
        }

        ResTable.ResEquipUpgrade equipUpgradeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade>(CRecordMgrSys.cIdxEquipUpgrade, itemContainer.clientEquip.iResID);
        if (equipUpgradeRecord == null)
        {
            return;
        }
        csproto.CSGodEquipData godEquip = itemContainer.clientEquip.stData.stGodEquip;
        if (godEquip == null)
        {
            return;
        }
        m_equipLevel.gameObject.SetActive(true);
        // Shown as current level over maximum; for example, level 3 with iMaxLevel 10 gives
        // "3/10".
        m_equipLevel.text = godEquip.wLevel.ToString() + "/" + equipUpgradeRecord.iMaxLevel.ToString();
        // The experience needed is looked up by the current level, not by the item.
        ResTable.ResEquipUpgradeConsume equipUpgradeConsumeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgradeConsume>(CRecordMgrSys.cIdxEquipUpgradeConsume, godEquip.wLevel);
        if (equipUpgradeConsumeRecord == null)
        {
            return;
        }
        m_expGO.SetActive(true);
        m_currentExp.text = godEquip.dwExp.ToString() + "/" + equipUpgradeConsumeRecord.iNeedExp.ToString();
        // The cast makes this a float division: 30 experience out of 120 needed puts the slider at
        // 0.25.
        m_equipExpSlider.sliderValue = (float)godEquip.dwExp / equipUpgradeConsumeRecord.iNeedExp;
        m_currentCharm.gameObject.SetActive(true);
        m_currentCharm.text = GodArmorSys.getGodEquipCharm(itemContainer.clientEquip).ToString();
    }

    // 更新选择的材料item
    public void updateSelectMaterialItemUI()
    {
        if (m_godArmorSys == null)
        {
            return;
        }

        // Rebuilds the material slots from m_selectItemMap. chExp is reset first, then each entry
        // fills the next slot and adds its experience; entries beyond the last slot are neither
        // shown nor counted.
        int grid = 0;
        m_godEquipChangeInfo.clear();
        foreach( var pair in m_godArmorSys.m_selectItemMap )
        {
            if (grid >= m_itemGridList.Count)
            {
                break;
            }
            GameObject gridGO = m_itemGridList[grid];
            if (gridGO == null)
            {
                continue;
            }
            
            MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(gridGO);
            // The slot index moves on only when a slot controller is found, so the slots shown and
            // the experience summed stay in step.
            if (materialCtrl)
            {
                materialCtrl.updateUI(pair.Value);
                equipWorthToExp(pair.Key, pair.Value.m_selectCount);
                grid++;
            }
        }

        // Runs after the loop because the preview needs the complete chExp.
        updateEquipLevelAndCharmChange();

        // 剩余没用的格子清空
        for (int i = grid; i < m_itemGridList.Count; i++)
        {
            GameObject gridGO = m_itemGridList[i];
            if (gridGO == null)
            {
                continue;
            }
            MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(gridGO);
            if (materialCtrl)
            {
                materialCtrl.clearUI();
            }
        }
    }

    /// <summary>
    /// Turns the summed material experience into a preview of level, experience and charm gains;
    /// with no materials selected, the three "+" labels are hidden.
    /// </summary>
    void updateEquipLevelAndCharmChange()
    {
        if (GodArmorSys.s_upgradeEquipInfo.itemID == -1)
        {
            return;
        }
        if (m_godArmorSys == null)
        {
            return;
        }
        if (m_godArmorSys.m_selectItemMap.Count == 0)
        {
            m_addCharm.gameObject.SetActive(false);
            m_equipAddLevel.gameObject.SetActive(false);
            m_addExp.gameObject.SetActive(false);
            return;
        }
        m_addCharm.gameObject.SetActive(true);
        m_equipAddLevel.gameObject.SetActive(true);
        m_addExp.gameObject.SetActive(true);

        GodArmorSys.ItemContainer itemContainer = m_godArmorSys.getItemContainer(GodArmorSys.s_upgradeEquipInfo.itemID);
        if (itemContainer == null)
        {
            return;
        }
        csproto.CSGodEquipData godEquip = itemContainer.clientEquip.stData.stGodEquip;
        if (godEquip == null)
        {
            return;
        }
        ResTable.ResEquipUpgrade equipUpgradeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade>(CRecordMgrSys.cIdxEquipUpgrade, itemContainer.clientEquip.iResID);
        if (equipUpgradeRecord == null)
        {
            return;
        }
        int maxLevel = equipUpgradeRecord.iMaxLevel;
        ResTable.ResEquipUpgradeConsume equipUpgradeConsumeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgradeConsume>(CRecordMgrSys.cIdxEquipUpgradeConsume, godEquip.wLevel);
        if (equipUpgradeConsumeRecord == null)
        {
            return;
        }
        // Walks up level by level. It starts with the current level's need as the threshold; while
        // chExp reaches the threshold, it moves up one level and adds that level's need. Example:
        // level 3 needs 100, level 4 needs 120, level 5 needs 150, and chExp is 250. Since 250
        // reaches 100, the level becomes 4 with threshold 220; since 250 reaches 220, the level
        // becomes 5 with threshold 370, and the loop stops, giving +2. A level with no consumption
        // record also ends the loop.
        int upLevel = godEquip.wLevel;
        int totalExp = equipUpgradeConsumeRecord.iNeedExp;
        while (m_godEquipChangeInfo.chExp >= totalExp && upLevel <= maxLevel)
        {
            upLevel++;
            equipUpgradeConsumeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgradeConsume>(CRecordMgrSys.cIdxEquipUpgradeConsume, upLevel);	
            if (equipUpgradeConsumeRecord == null)
            {
                break;
            }
            totalExp += equipUpgradeConsumeRecord.iNeedExp;
        }

        // The loop can end one level past iMaxLevel, so the result is clamped, and the gain is at
        // most iMaxLevel minus the current level.
        if (upLevel > maxLevel)
        {
            upLevel = maxLevel;
        }

        int changeLevel = upLevel - godEquip.wLevel;
        m_godEquipChangeInfo.chLevel = changeLevel;
        // Charm grows by iCharmIncrement for each gained level; for example, 2 levels with an
        // increment of 15 shows "+30".
        m_godEquipChangeInfo.chCharm = changeLevel * equipUpgradeRecord.iCharmIncrement;
        m_addCharm.text = "+" + m_godEquipChangeInfo.chCharm.ToString();
        m_equipAddLevel.text = "+" + changeLevel.ToString();
        m_addExp.text = "+" + m_godEquipChangeInfo.chExp.ToString();
    }

    /// <summary>
    /// Adds one selected material's experience to chExp. The base is iAllDayPrice, divided by 100
    /// when iMoneyType is 1; it is then adjusted by equipment type and never ends below 1.
    /// </summary>
    void equipWorthToExp(int equipIndex, int count)
    {
        if (m_godArmorSys == null )
        {
            return;
        }
        GodArmorSys.ItemContainer itemContainer = m_godArmorSys.getItemContainer(equipIndex);
        if (itemContainer == null)
        {
            return;
        }        
        int addExp = 0;
        if (itemContainer == null)
        {
            return;
        }
        int price = itemContainer.resEquip.iAllDayPrice;
        addExp = price;
        if (itemContainer.resEquip.iMoneyType == 1)
        {
            addExp /= 100;
        }
        // Timed equipment scales the base by days left over 356, counting at least 1 day and
        // ignoring count: a base of 500 with 30 days left gives (int)(30 / 356 × 500) = 42.
        if (itemContainer.clientEquip.bType == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_DURATIVE)
        {
            System.DateTime endTime = CUtility.ServerTimeToLocalTime(itemContainer.clientEquip.stData.stDurEquip.dwExpTime);
            System.TimeSpan leftTime = endTime - GameTime.Now;
            int day = leftTime.Days > 1 ? leftTime.Days : 1;
            float percent = day / 356f;
            addExp = (int)(percent * addExp);
        }
        else if (itemContainer.clientEquip.bType == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_PERMANENT)
        {
            // Permanent equipment is multiplied by the selected count; for example, a base of 5
            // with 3 selected gives 15.
            addExp *= count;
        }
        else if (itemContainer.clientEquip.bType == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_GODEQUIP)
        {
            // God equipment adds 0.8 times the sum of its level's iTotalExp and its current dwExp,
            // and count is not applied: a base of 5 with iTotalExp 1000 and dwExp 200 gives 5 +
            // 960 = 965.
            ResTable.ResEquipUpgradeConsume equipUpgradeConsumeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgradeConsume>(CRecordMgrSys.cIdxEquipUpgradeConsume, itemContainer.clientEquip.stData.stGodEquip.wLevel);
            if (equipUpgradeConsumeRecord != null)
            {
                addExp += (int)((equipUpgradeConsumeRecord.iTotalExp + itemContainer.clientEquip.stData.stGodEquip.dwExp) * 0.8f);
            }
        }

        // Truncation or a zero price can leave 0 here, so every material counts for at least 1.
        if (addExp < 1)
        {
            addExp = 1;
        }
        m_godEquipChangeInfo.chExp += addExp;
    }

    // 升级成功之后服务器会推送新的装备数据
    public void updateUIAfterUpgrade()
    {
        if (m_godArmorSys == null)
        {
            return;
        }
        // The upgraded item is found again by its bag position, and its itemID is replaced with
        // the new container's index so that later lookups by ID reach the refreshed data.
        GodArmorSys.ItemContainer itemContainer = m_godArmorSys.getItemContainerByBagIndex(GodArmorSys.s_upgradeEquipInfo);
        if (itemContainer == null)
        {
            return;
        }

        GodArmorSys.s_upgradeEquipInfo.itemID = itemContainer.index;
        if (GodArmorSys.s_upgradeEquipInfo.icon == null)
        {
            GodArmorSys.loadItemIcon(GodArmorSys.s_upgradeEquipInfo.icon, itemContainer.clientEquip.iResID);
        }

        // The material slots are emptied first, and the "+" labels are hidden last because
        // updateUpgradeUI shows them again while m_selectItemMap still has entries.
        foreach (GameObject gridGO in m_itemGridList)
        {
            MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(gridGO);
            materialCtrl.clearUI();
        }
        updateUpgradeUI();
        m_equipAddLevel.gameObject.SetActive(false);
        m_addExp.gameObject.SetActive(false);
        m_addCharm.gameObject.SetActive(false);      
    }

    public void updateUIAfterAdvance()
    {
        // Does nothing until the advance page controller has been cached by opening or refreshing
        // the advance page.
        if (m_equipAdvancePageCtrl == null)
        {
            return;
        }
        m_equipAdvancePageCtrl.updateUIAfterAdvance();
    }

    HashSet<int> getUpgradeMaterialItemList()
    {
        // Collects the item IDs shown in the material slots, skipping empty slots whose ID is -1;
        // the set drops duplicates.
        HashSet<int> itemIDList = new HashSet<int>();
        foreach (GameObject gridGO in m_itemGridList)
        {
            MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(gridGO);
            if(materialCtrl)
            {
                int itemID = materialCtrl.getItemID();
                if (itemID != -1)
                {
                    itemIDList.Add(itemID);
                }
            }
        }
        return itemIDList;
    }

    /// <summary>
    /// Empties every material slot and the upgrade slot, then marks no upgrade item as selected;
    /// the mark stays as it was if the upgrade slot has no controller.
    /// </summary>
    public void clearUpgradeUI()
    {
        foreach (GameObject gridGO in m_itemGridList)
        {
            MaterialPrefabCtrl materialCtrl = getMaterialPrefabCtrl(gridGO);
            materialCtrl.clearUI();
        }
        MaterialPrefabCtrl upgradeCtrl = getMaterialPrefabCtrl(m_upgradeGrid);
        if( upgradeCtrl == null)
        {
            return;
        }
        upgradeCtrl.clearUI();      
        GodArmorSys.s_upgradeEquipInfo.itemID = -1;
    }

    public void clearAdvanceUI()
    {
        if (m_equipAdvancePageCtrl != null)
        {
            m_equipAdvancePageCtrl.clearAdvanceUI();
        }
    }

    /// <summary>
    /// Builds the candidate list for the slot type recorded in s_gridType, and other types get an
    /// empty list. When nothing needs excluding, it returns GodArmorSys's own m_allItemList instead
    /// of a new list.
    /// </summary>
    public List<GodArmorSys.ItemContainer> getProperSelectItemList()
    {
        List<GodArmorSys.ItemContainer> itemList = new List<GodArmorSys.ItemContainer>();

        if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {
            // For a material slot, the item already in the upgrade slot is left out so that it
            // cannot be offered as its own material.
            if (GodArmorSys.s_upgradeEquipInfo.itemID == -1)
            {
                return m_godArmorSys.m_allItemList;
            }
            for (int i = 0; i < m_godArmorSys.m_allItemList.Count; ++i)
            {
                GodArmorSys.ItemContainer itemContainer = m_godArmorSys.m_allItemList[i];
                if (itemContainer.index == GodArmorSys.s_upgradeEquipInfo.itemID)
                {
                    continue;
                }
                itemList.Add(itemContainer);
            }
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            // For the upgrade slot, items already placed as materials are left out.
            HashSet<int> upgradeMaterialItemSet = getUpgradeMaterialItemList();
            if (upgradeMaterialItemSet.Count == 0)
            {
                return m_godArmorSys.m_allItemList;
            }
            for( int i = 0; i < m_godArmorSys.m_allItemList.Count; ++i )
            {
                GodArmorSys.ItemContainer itemContainer = m_godArmorSys.m_allItemList[i];
                if (upgradeMaterialItemSet.Contains(itemContainer.index))
                {
                    continue;
                }
                itemList.Add(itemContainer);
            }
        }
        else if( GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID )
        {
            // For the advance slot, only god equipment that has reached the iMaxLevel of its
            // upgrade record is offered; equipment without a record is skipped.
            for (int grid = 0; grid < m_godArmorSys.m_allItemList.Count; grid++)
            {
                GodArmorSys.ItemContainer itemContainer = m_godArmorSys.m_allItemList[grid];
                if (itemContainer.clientEquip.bType == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_GODEQUIP)
                {
                    ResTable.ResEquipUpgrade upgradeRecord = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade>(CRecordMgrSys.cIdxEquipUpgrade, itemContainer.resEquip.iEquipID);
                    if (upgradeRecord == null)
                    {
                        continue;
                    }
                    if (itemContainer.clientEquip.stData.stGodEquip.wLevel < upgradeRecord.iMaxLevel)
                    {
                        continue;
                    }
                    itemList.Add(itemContainer);
                }
            }
        }
        return itemList;
    }

    
}
