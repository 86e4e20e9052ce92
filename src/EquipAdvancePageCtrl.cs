/*
 * Shows the advance (step upgrade) page for the god armor item selected in the static
 * GodArmorSys.s_advanceEquipInfo, where an itemID of -1 means nothing is selected. updatePageUI
 * refreshes the item grid, then the level, charm and property rows for the current and next step,
 * and rebuilds the scroll view that lists each step in the chain. Data comes from RecordSys tables
 * looked up by the two table constants, following each record's iStepEquipID to the next step.
 * After a successful advance, updateUIAfterAdvance moves the selection to the advanced item and
 * refreshes the page.
 */
using System.Collections.Generic;
using UnityEngine;
using ResTable;

public class EquipAdvancePageCtrl : CBaseUICtrl
{
    /// <summary>
    /// Table IDs passed to RecordSys.GetRecord: this one for upgrade records and EQUIP_TABLE for
    /// equipment records.
    /// </summary>
    private const int EQUIP_UPGRADE_TABLE = 30;
    private const int EQUIP_TABLE = 4;

    private MaterialPrefabCtrl m_advanceGridCtrl;

    private GodArmorSys m_godArmorSys;

    public GameObject m_advanceGrid;

    public UIScrollView m_scrollView;

    public GameObject m_table;    
    public GameObject m_advanceStepPrefab;

    public UILabel m_currentMaxLevel;
    public UILabel m_nextCurrentMaxLevel;

    public UILabel m_currentMaxCharm;
    public UILabel m_nextMaxCharm;

    public UILabel m_currentProperty;
    public UILabel m_nextProperty;

    public UILabel m_advanceDiamondCount;

    public GameObject m_levelGO;
    public GameObject m_charmGO;
    public GameObject m_propertyGO;

    public GameObject m_levelNextGO;
    public GameObject m_charmNextGO;
    public GameObject m_propertyNextGO;

    private void Start()
    {
        // Set in Start, so refresh calls made before Start run find it null, and most update
        // methods return early in that case.
        m_godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();

    }

    void Update()
    {
    }

    public void updatePageUI()
    {
        m_advanceGridCtrl = PrefabHelper.Find<MaterialPrefabCtrl>(m_advanceGrid);
        if (m_advanceGridCtrl == null)
            return;

        if (GodArmorSys.s_advanceEquipInfo.itemID == -1)
        {
            clearPageUI();
            return;
        }
            
        // The grid is filled before the rows. Each row method re-fetches the item container and
        // stops at its own first missing record.
        m_advanceGridCtrl.updateUI(GodArmorSys.s_advanceEquipInfo);
        updateMaxLevel();
        updateMaxCharm();
        updateProperty();
        updateAdvanceMap();
    }

    void updateProperty()
    {
        GodArmorSys.ItemContainer curItem = m_godArmorSys.getItemContainer(GodArmorSys.s_advanceEquipInfo.itemID);
        if (curItem == null)
            return;

        m_propertyGO.active = true;
        setEquiProperty(curItem.resEquip.iEquipID, m_currentProperty);

        ResEquipUpgrade needUpgrade = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, curItem.resEquip.iEquipID);
        if (needUpgrade == null)
            return;

        m_propertyNextGO.active = true;
        setEquiProperty(needUpgrade.iStepEquipID, m_nextProperty);
        // An iStepEquipID of 0 marks the last step, so the next-property row is hidden even though
        // setEquiProperty was called.
        if (needUpgrade.iStepEquipID == 0)
        {
            m_propertyNextGO.active = false;
        }
    }

    void setEquiProperty(int equipID, UILabel label)
    {
        ResEquip advanceRes = CGameSystem.RecordSys.GetRecord<ResEquip>(EQUIP_TABLE, equipID);
        if (advanceRes == null)
            return;

        label.text = CUtility.TdrBytesToString(advanceRes.szPropertyDesc);
        // Only property type 1 gets a value suffix. For example, a value of 5 becomes the
        // description followed by "+5%".
        if (advanceRes.iPropertyType == 1)
        {
            label.text = label.text + "+" + advanceRes.iPropertyValue.ToString() + "%";
        }      
    }

    void updateNeedDiamond(ResEquipUpgrade advanceInfo)
    {
        m_advanceDiamondCount.text = advanceInfo.iStepNeedDiamond.ToString();
    }

    void updateMaxCharm()
    {
        if (m_godArmorSys == null)
            return;
        GodArmorSys.ItemContainer curItem = m_godArmorSys.getItemContainer(GodArmorSys.s_advanceEquipInfo.itemID);
        if (curItem == null)
            return;

        m_charmGO.active = true;
        m_currentMaxCharm.text = getEquipMaxChram(curItem.resEquip.iEquipID).ToString();

        ResEquipUpgrade needUpgrade = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, curItem.resEquip.iEquipID);
        if (needUpgrade == null)
            return;

        ResEquipUpgrade nextInfo = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, needUpgrade.iStepEquipID);

        if(nextInfo == null)
        {
            // At the final step the next value copies the current one, and its row is hidden.
            m_nextMaxCharm.text = m_currentMaxCharm.text;
            m_charmNextGO.active = false;
        }
        else
        {
            m_charmNextGO.active = true;
            m_nextMaxCharm.text = getEquipMaxChram(nextInfo.iEquipID).ToString();
        }
    }

    /// <summary>
    /// Max charm = (upgrade iMaxLevel - iMaxLevel from s_inverEquipUpgradeMap) * iCharmIncrement +
    /// base iCharm. With 20, 10, 3 and 50 that gives 80. It returns 0 when either record is missing
    /// or when the mapped level exceeds the upgrade's.
    /// </summary>
    int getEquipMaxChram(int equipID)
    {
        int retValue = 0;
        ResEquipUpgrade cuurentInfo = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, equipID);
        if (cuurentInfo == null)
            return retValue;

        ResEquip advanceRes = CGameSystem.RecordSys.GetRecord<ResEquip>(EQUIP_TABLE, equipID);
        if (advanceRes == null)
            return retValue;

        int maxLevel = 0;
        // An equip ID with no map entry counts as level 0, so the full iMaxLevel is multiplied by
        // the increment.
        if(GodArmorSys.s_inverEquipUpgradeMap.ContainsKey(equipID))
        {
            maxLevel = GodArmorSys.s_inverEquipUpgradeMap[equipID].iMaxLevel;
        }

        if(maxLevel > cuurentInfo.iMaxLevel)
        {
            return retValue;
        }

        retValue = (cuurentInfo.iMaxLevel - maxLevel) * cuurentInfo.iCharmIncrement;
        retValue += advanceRes.iCharm;
        return retValue;
    }

    void updateMaxLevel()
    {
        if (m_godArmorSys == null)
            return;
        GodArmorSys.ItemContainer curItem = m_godArmorSys.getItemContainer(GodArmorSys.s_advanceEquipInfo.itemID);
        if (curItem == null)
            return;

        ResEquipUpgrade needUpgrade = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, curItem.resEquip.iEquipID);
        if (needUpgrade == null) 
        {
            return;
        }
        if (curItem.clientEquip.stData.stGodEquip == null)
        {
            return;
        }
        // The diamond cost is set only here and only when stGodEquip is present. Otherwise the
        // label keeps its previous text.
        updateNeedDiamond(needUpgrade);
        m_levelGO.active = true;
        // Shows the current level over the step cap, for example "12/20". The next-step row keeps
        // the same level over the next cap.
        m_currentMaxLevel.text = curItem.clientEquip.stData.stGodEquip.wLevel.ToString() + "/" + needUpgrade.iMaxLevel.ToString();

        ResEquipUpgrade nextInfo = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, needUpgrade.iStepEquipID);
        if (nextInfo == null)
        {
            m_levelNextGO.active = false;
            return;
        }
        m_levelNextGO.active = true;
        m_nextCurrentMaxLevel.text = curItem.clientEquip.stData.stGodEquip.wLevel.ToString() + "/" + nextInfo.iMaxLevel.ToString();
    }

    public void clearScrollView()
    {
        UITable table = m_scrollView.GetComponentInChildren<UITable>();
        if (table == null)
            return;

        // Walks the children backwards so that removing one does not shift the indexes still to be
        // visited.
        for (int i = table.transform.childCount - 1; i >= 0 ; i--)
        {
            UnityEngine.GameObject obj = table.transform.GetChild(i).gameObject;
            obj.transform.parent = null;
            UnityEngine.Object.DestroyImmediate(obj);
        }
    }

    void updateAdvanceMap()
    {
        clearScrollView();
        if (m_godArmorSys == null)
            return;
        GodArmorSys.ItemContainer curItem = m_godArmorSys.getItemContainer(GodArmorSys.s_advanceEquipInfo.itemID);
        if (curItem == null)
            return;

        ResEquipUpgrade needUpgrade = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, curItem.resEquip.iEquipID);
        if (needUpgrade == null || curItem.clientEquip.stData.stGodEquip == null)
        {
            return;
        }

        // Step numbers for the listed entries count up from the current record's iStep.
        int stepLevel = needUpgrade.iStep;
        
        List<int> equipIDList = new List<int>();

        // Follows iStepEquipID until GetRecord returns null, so the list holds the current step
        // and all later ones. The chain must reach an ID with no record to end.
        while(needUpgrade != null)
        {
            equipIDList.Add(needUpgrade.iEquipID);
            needUpgrade = CGameSystem.RecordSys.GetRecord<ResEquipUpgrade>(EQUIP_UPGRADE_TABLE, needUpgrade.iStepEquipID);
        }

        for (int i = 0; i < equipIDList.Count; i++)
        {
            GameObject advanceStepGo = NGUITools.AddChild(m_table, m_advanceStepPrefab);
            MaterialTemplateCtrl.ADVANCE_STEP advanceStep = MaterialTemplateCtrl.ADVANCE_STEP.AS_START;
            // The last entry is tested first, so a one-step chain is marked AS_END rather than
            // AS_START.
            if(i == equipIDList.Count - 1)
            {
                advanceStep = MaterialTemplateCtrl.ADVANCE_STEP.AS_END;
            }
            else if(i != 0)
            {
                advanceStep = MaterialTemplateCtrl.ADVANCE_STEP.AS_MIDDLE;
            }
            updateStepInfo(advanceStepGo, equipIDList[i], stepLevel + i, advanceStep);
        }

        // The table is repositioned after every child has been added, and the scroll view is then
        // reset to match the new layout.
        m_table.GetComponent<UITable>().Reposition();
        m_scrollView.ResetPosition();
    }

    void updateStepInfo(GameObject go, int equipID, int stepLevel, MaterialTemplateCtrl.ADVANCE_STEP step)
    {
        if(go == null)
        {
            return;
        }

        MaterialTemplateCtrl templateCtrl = PrefabHelper.Find<MaterialTemplateCtrl>(go);
        // Arrow styling is applied whenever the template exists, even if the grid control below is
        // missing.
        if(templateCtrl)
        {
            templateCtrl.updateStepArrows(step);
        }

        MaterialPrefabCtrl advanceGridCtrl = PrefabHelper.Find<MaterialPrefabCtrl>(go);
        if (advanceGridCtrl == null)
            return;        
        advanceGridCtrl.updateAdvanceStepGrid(equipID, stepLevel);
    }

    void clearPageUI()
    {
        m_levelGO.active = false;
        m_charmGO.active = false;
        m_propertyGO.active = false;
        m_advanceDiamondCount.text = "0";
        m_advanceGridCtrl.clearUI();
        // Resets the selection, so a later updatePageUI takes the clear path again until a new
        // item is chosen.
        GodArmorSys.s_advanceEquipInfo.itemID = -1;
        clearScrollView();
    }

    public void updateUIAfterAdvance()
    {
        if (m_godArmorSys == null)
            return;
        // Finds the item by its bag position, because the advanced item may now be a different
        // container. The selection is then repointed to it before the page is rebuilt.
        GodArmorSys.ItemContainer curItem = m_godArmorSys.getItemContainerByBagIndex(GodArmorSys.s_advanceEquipInfo);
        if (curItem == null)
            return;
        GodArmorSys.s_advanceEquipInfo.itemID = curItem.index;
        // Records the step just reached as the selected equip ID before the icon is reloaded and
        // updatePageUI reads the selection.
        GodArmorSys.s_advanceEquipInfo.equipID = GodArmorSys.s_advanceEquipInfo.nextStepEquipID;
        GodArmorSys.loadItemIcon(GodArmorSys.s_advanceEquipInfo.icon, curItem.clientEquip.iResID);
        updatePageUI();
    }

    public void clearAdvanceUI()
    {
        clearPageUI();
    }
}
