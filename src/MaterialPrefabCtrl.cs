/*
 * Represents one item slot. It shows an item's icon, selected count and step stars, or an empty
 * look with a plus icon, and remembers the ID of the item shown. A click reports the slot's grid
 * type to GodArmorSys, except in advance step slots. The creating grid sets the type through
 * setGridType; until then it is GT_ADVANCE_ARMOR_GRID.
 */
using UnityEngine;
using ResTable;

public class MaterialPrefabCtrl : CBaseUICtrl
{
    public UITexture m_materialIcon = null;
    public GameObject m_starGO = null;
    public GameObject m_oddStar = null;
    public GameObject m_evenStar = null;
    public UILabel m_count = null;
    public GameObject m_selectBorder = null;
    public GameObject m_addIcon = null;
    public UIEventListener m_clickEL = null;
    public GameObject m_godEquipBorder = null; // 神装需要显示不同边框
    private ItemGridProperty.GRID_TYPE m_gridType = ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID;
    /// <summary>
    /// -1 marks an empty slot: clearUI sets it and updateUI replaces it, while
    /// updateAdvanceStepGrid leaves it unchanged.
    /// </summary>
    private int m_itemID = -1;

    void Start()
    {
        m_clickEL.onClick = onClick;
    }

    void Update()
    {

    }

    public int getItemID()
    {
        return m_itemID;
    }

    public void setGridType(ItemGridProperty.GRID_TYPE type)
    {
        m_gridType = type;
    }

    void onClick(GameObject go)
    {
        if (m_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_STEP_GRID)
        {
            return;
        }
        GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godArmorSys)
        {
            godArmorSys.onMaterialGridOnClick(m_gridType);
        }
    }

    public void clearUI()
    {
        m_starGO.SetActive(false);
        m_addIcon.SetActive(true);
        m_materialIcon.gameObject.SetActive(false);
        m_count.gameObject.SetActive(false);
        m_itemID = -1;
    }

    void updateStar( int stepLevel )
    {
        // Only step levels 1 to 5 show stars; any other value hides them.
        if (stepLevel < 1 || stepLevel > 5)
        {
            m_starGO.SetActive(false);
            return;
        }
        m_starGO.SetActive(true);
        SelectItemCtrl.setStar(stepLevel, m_oddStar, m_evenStar);
    }


    // 更新神装格子
    public void updateUI(GodArmorSys.SelectIemState itemState)
    {
        GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godArmorSys == null)
        {
            return;
        }
        // If GodArmorSys has no container for the item, the slot is left unchanged, including its
        // stored ID.
        GodArmorSys.ItemContainer itemContainer = godArmorSys.getItemContainer(itemState.itemID);
        if (itemContainer == null)
        {
            return;
        }
        m_itemID = itemState.itemID;
        m_addIcon.SetActive(false);
        m_materialIcon.mainTexture = itemState.icon.mainTexture;
        m_materialIcon.gameObject.SetActive(true);
        m_count.gameObject.SetActive(true);
        m_count.text = itemState.m_selectCount.ToString();
        // Stars are refreshed only for god equipment, so other items keep whatever star state the
        // slot already had.
        if (itemState.type == (byte)csproto.csprotoMacros.CS_EQUIP_TYPE_GODEQUIP)
        {
            ResEquipUpgrade equipUpgradeRecord = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(CRecordMgrSys.cIdxEquipUpgrade, itemContainer.clientEquip.iResID);
            if (equipUpgradeRecord != null)
            {
                updateStar(equipUpgradeRecord.iStep);
            }
        }

        // After this check, the count stays visible only on material slots and GT_NONE slots.
        if( m_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID
            || m_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_STEP_GRID
            || m_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            m_count.gameObject.SetActive(false);
        }
    }

    // 更新进阶界面的神装图标
    public void updateAdvanceStepGrid( int equipID, int stepLevel )
    {
        m_count.gameObject.SetActive(false);
        // Stars are hidden first, and updateStar shows them again only for a valid step level.
        m_starGO.gameObject.SetActive(false);
        m_materialIcon.gameObject.SetActive(true);
        updateStar(stepLevel);
        GodArmorSys.loadItemIcon(m_materialIcon,equipID);
        if (m_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID)
        {
            m_godEquipBorder.SetActive(false);
        }
        else if (m_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_STEP_GRID)
        {
            m_godEquipBorder.SetActive(true);
        }
    }
}
