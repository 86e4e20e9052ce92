/*
 * Drives a selection list of equipment items, used for picking upgrade materials, an upgrade
 * target or an advance target, depending on GodArmorSys.s_gridType. On enable it copies the
 * current selections out of GodArmorSys into a local map, restores the sort direction for the
 * active grid type, and rebuilds the rows only when the selection page or bag is flagged as
 * changed. Row controls report picks back through itemIsSelected and itemIsDelete, which edit the
 * local map and refresh the "selected/max" OK label. The OK button pushes the local map back to
 * GodArmorSys, while close only calls returnCacheState and discards local edits.
 */
using System.Collections.Generic;

using UnityEngine;

public class GodArmorSelectItemUICtrl : CBaseUICtrl
{

    public UIScrollView m_itemScrollView;
    public GameObject m_table;
    public GameObject m_itemPrefabGo;
    public UIEventListener m_closeEL;
    public UIEventListener m_returnEL;

    /// <summary>
    /// Working copy of selections keyed by item id; entries whose m_selectCount drops to zero are
    /// kept but ignored by getSelectCount and getFirsSelectGameObject.
    /// </summary>
    public Dictionary<int, GodArmorSys.SelectIemState> m_selectItemMap = new Dictionary<int, GodArmorSys.SelectIemState>();
    // 排序部分
    public GameObject m_downArrows;
    public GameObject m_upArrows;
    public UIEventListener m_sortClick;

    public UIEventListener m_okClick;
    public UILabel m_okButtonText;
    public UILabel m_title;

    GodArmorSys m_godArmorSys;

    // 记录current 页面的排序状态
    private GodArmorSys.SORT_TYPE m_itemSortType;

    /// <summary>
    /// Button handlers are bound once here, while all per-opening state is refreshed in OnEnable.
    /// </summary>
    private void Start()
    {
        m_closeEL.onClick = closeClick;
        m_returnEL.onClick = returnClick;
        m_sortClick.onClick = sortOnClick;
        m_okClick.onClick = okClick;
        m_godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
    }

    /// <summary>
    /// Order matters: the map must be copied before existing rows are matched against it, and the
    /// sort type must be set before any rebuild sorts the list. Only s_bagIsUpdate is cleared here;
    /// s_selectItemUINeedUpdate is left as it is.
    /// </summary>
    private void OnEnable()
    {
        initSortType();
        getSelectMapFromGodArmorSys();
        setSelectedItemState();
        if (GodArmorSys.s_selectItemUINeedUpdate || GodArmorSys.s_bagIsUpdate)
        {
            GodArmorSys.s_bagIsUpdate = false;
            setTitle();
            initScrollView();
        }

        // The anchor is switched on for one frame and switched off by the coroutine on the next,
        // so it places the table once and does not keep moving it while the list scrolls.
        enableTableAnchor();
        StartCoroutine(dienableTableAnchor());
        // Recomputes s_selectItemCount from the map, overwriting whatever the earlier steps
        // accumulated.
        updateOKButton();
    }

    void enableTableAnchor()
    {
        UIAnchor anchor = m_table.GetComponent<UIAnchor>();
        if (anchor == null) return;
        anchor.enabled = true;
    }

    /// <summary>
    /// yield return null resumes on the next frame, after the anchor has had one update.
    /// </summary>
    System.Collections.IEnumerator dienableTableAnchor()
    {
        yield return null;
        UIAnchor anchor = m_table.GetComponent<UIAnchor>();
        if (anchor == null) yield break;
        anchor.enabled = false;
    }
    /// <summary>
    /// Each grid type keeps its own static sort direction in GodArmorSys, so a page reopens with
    /// the direction it last used. An unknown grid type keeps the previous m_itemSortType.
    /// </summary>
    private void initSortType()
    {
        if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {
            m_itemSortType = GodArmorSys.s_materialPageSortType;
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            m_itemSortType = GodArmorSys.s_upgradePageSortType;
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID)
        {
            m_itemSortType = GodArmorSys.s_advancePageSortType;
        }
        setSortType(m_itemSortType);
    }

    /// <summary>
    /// Material grids copy the whole multi-select map; the two armor grids hold at most one entry,
    /// taken from the stored equip info unless its itemID is -1. If the system cannot be found the
    /// map is left untouched.
    /// </summary>
    private void getSelectMapFromGodArmorSys()
    {
        if (m_godArmorSys == null)
        {
            m_godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        }
        if (m_godArmorSys == null)
        {
            return;
        }
        m_selectItemMap.Clear();
        if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {

            foreach (KeyValuePair<int, GodArmorSys.SelectIemState> kvPair in m_godArmorSys.m_selectItemMap)
            {
                m_selectItemMap.Add(kvPair.Key, kvPair.Value);
            }
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            if (GodArmorSys.s_upgradeEquipInfo.itemID != -1)
                m_selectItemMap.Add(GodArmorSys.s_upgradeEquipInfo.itemID, GodArmorSys.s_upgradeEquipInfo);
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID)
        {
            if (GodArmorSys.s_advanceEquipInfo.itemID != -1)
                m_selectItemMap.Add(GodArmorSys.s_advanceEquipInfo.itemID, GodArmorSys.s_advanceEquipInfo);
        }
        GodArmorSys.s_selectItemCount = getSelectCount();
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Children are walked from last to first because each destroy shrinks childCount; unparenting
    /// first removes the child from the table immediately.
    /// </summary>
    private void clearScrollView()
    {
        UITable itemTable = m_itemScrollView.GetComponentInChildren<UITable>();
        if (itemTable == null)
        {
            return;
        }
        for (int i = itemTable.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = itemTable.transform.GetChild(i).gameObject;
            child.transform.parent = null;
            GameObject.DestroyImmediate(child);
        }
    }

    private void setTitle()
    {
        GodArmorSys godarmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godarmorSys == null)
        {
            return;
        }
        m_title.text = godarmorSys.m_matierlSelectUIPageTitle;
    }

    void returnClick(GameObject go)
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }

    /// <summary>
    /// Ascending shows the down arrows and descending shows the up arrows.
    /// </summary>
    private void setSortType(GodArmorSys.SORT_TYPE sortType)
    {
        if (sortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
        {
            m_downArrows.active = true;
            m_upArrows.active = false;
        }
        else
        {
            m_downArrows.active = false;
            m_upArrows.active = true;
        }
    }

    /// <summary>
    /// Flips the direction through ref, so the static per-page field in GodArmorSys is updated
    /// directly, then swaps the arrows to match.
    /// </summary>
    private void changeSortState(ref GodArmorSys.SORT_TYPE sortType)
    {
        if (sortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
        {
            m_downArrows.active = false;
            m_upArrows.active = true;
            sortType = GodArmorSys.SORT_TYPE.ST_DES_SORT;
        }
        else
        {
            m_downArrows.active = true;
            m_upArrows.active = false;
            sortType = GodArmorSys.SORT_TYPE.ST_ASC_SORT;
        }
    }

    /// <summary>
    /// Toggles the direction for the current grid type only, mirrors it into m_itemSortType for the
    /// comparer, and always rebuilds the list.
    /// </summary>
    void sortOnClick(GameObject go)
    {
        if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {
            changeSortState(ref GodArmorSys.s_materialPageSortType);
            m_itemSortType = GodArmorSys.s_materialPageSortType;
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID)
        {
            changeSortState(ref GodArmorSys.s_upgradePageSortType);
            m_itemSortType = GodArmorSys.s_upgradePageSortType;
        }
        else if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID)
        {
            changeSortState(ref GodArmorSys.s_advancePageSortType);
            m_itemSortType = GodArmorSys.s_advancePageSortType;
        }
        initScrollView();
    }

    /// <summary>
    /// Used when the rows are not rebuilt: each existing row is re-marked from the map, and rows
    /// that are no longer selected are cleared.
    /// </summary>
    void setSelectedItemState()
    {
        UITable itemTable = m_itemScrollView.GetComponentInChildren<UITable>();
        if (itemTable == null)
        {
            return;
        }
        for (int i = itemTable.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = itemTable.transform.GetChild(i).gameObject;
            SelectItemCtrl itemCtrl = child.GetComponent<SelectItemCtrl>();
            if (itemCtrl == null) continue;

            if (updateSelectedItem(itemCtrl.getID(), child))
            {
                GodArmorSys.s_selectItemCount += 1;
            }
            else
            {
                itemCtrl.unSelect();
            }


        }
    }

    /// <summary>
    /// Only calls returnCacheState and empties the local map; nothing is passed to
    /// updateSlelectItemMap, so changes made on this page are dropped.
    /// </summary>
    void closeClick(GameObject go)
    {
        GodArmorSys godSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godSys)
        {
            godSys.returnCacheState();
        }

        m_selectItemMap.Clear();
    }



    /// <summary>
    /// Sorts the list in place. When exactly one side is god equipment, ascending puts god
    /// equipment after normal items and descending puts it first. Otherwise god items compare
    /// stGodEquip.wLevel, and all other pairs compare resEquip.iLevel, including two different
    /// non-god types.
    /// </summary>
    void sortItemList(List<GodArmorSys.ItemContainer> itemList)
    {
        if (itemList == null) return;
        itemList.Sort((GodArmorSys.ItemContainer left, GodArmorSys.ItemContainer right) =>
        {
            //神装装备的排序
            if (left.clientEquip.bType != right.clientEquip.bType)
            {
                if (left.clientEquip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP || right.clientEquip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
                {
                    if (left.clientEquip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
                    {
                        // Left is the god item: in ascending it sorts after right.
                        if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
            }

            //两者都是神装
            if (left.clientEquip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
            {
                if (left.clientEquip.stData.stGodEquip.wLevel > right.clientEquip.stData.stGodEquip.wLevel)
                {
                    if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                } else if (left.clientEquip.stData.stGodEquip.wLevel == right.clientEquip.stData.stGodEquip.wLevel)
                {
                    return 0;
                }
                else
                {
                    if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

          
            }
            else //两者都是普通装备
            {


                if (left.resEquip.iLevel > right.resEquip.iLevel)
                {
                    if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (left.resEquip.iLevel == right.resEquip.iLevel)
                {
                    return 0;
                }
                else
                {
                    if (m_itemSortType == GodArmorSys.SORT_TYPE.ST_ASC_SORT)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        });
    }
    /// <summary>
    /// Hands the local selections to the system before clearing them, and only then returns to the
    /// cached state.
    /// </summary>
    void okClick(GameObject go)
    {
        GodArmorSys godSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godSys==null)
        {
            return;
        }
        godSys.updateSlelectItemMap(m_selectItemMap);
        m_selectItemMap.Clear();
        godSys.returnCacheState();

    }

    /// <summary>
    /// Full rebuild: resets the count, destroys old rows, sorts the shared m_allItemList in place,
    /// then asks the system for the list to show. Rows that match the map add to s_selectItemCount.
    /// </summary>
    void initScrollView()
    {
        GodArmorSys.s_selectItemCount = 0;
        GodArmorSys godSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godSys == null)
        {
            return;
        }
        clearScrollView();
        sortItemList(godSys.m_allItemList);
        List<GodArmorSys.ItemContainer> allList = godSys.getProperSelectItemList();
        if (allList == null)
        {
            return;
        }
        for (int i = 0; i < allList.Count; ++i)
        {
            // On the material grid the item currently chosen for upgrade is skipped, so it cannot
            // also be picked as its own material.
            if (GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID && GodArmorSys.s_upgradeEquipInfo.itemID != -1)
            {
                if (allList[i].index == GodArmorSys.s_upgradeEquipInfo.itemID)
                {
                    continue;
                }
            }
            // The god-equipment selection page lists only CS_EQUIP_TYPE_GODEQUIP items.
            if (godSys.m_currentPage == GodArmorSys.GOD_ARMOR_PAGE.GAP_SELECT_GOD_EQUIP)
            {
                if (allList[i].clientEquip.bType != (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
                {
                    continue;
                }
            }
            // Row controls are matched by the same id used as the map key (ItemContainer.index).
            GameObject itemGo = NGUITools.AddChild(m_table, m_itemPrefabGo);
            SelectItemCtrl itemCtrl = itemGo.GetComponent<SelectItemCtrl>();
            if (itemCtrl)
            {
                itemCtrl.updateUI(allList[i]);
                if (updateSelectedItem(allList[i].index, itemGo))
                {
                    GodArmorSys.s_selectItemCount += 1;
                }

            }

        }
        // Reposition and ResetPosition wait one frame through the coroutine.
        StartCoroutine(updateScrollView_CO());
        godSys.updateSelectItemPageOKButtonText();
    }

    //不加延迟有的时候会显示异常
    System.Collections.IEnumerator updateScrollView_CO()
    {
        yield return null;
        m_table.GetComponent<UITable>().Reposition();
        m_itemScrollView.ResetPosition();
    }

    //检查item是否被选中过，如果被选中过则更新相关信息
    public bool updateSelectedItem(int id, GameObject go)
    {
        if (m_selectItemMap.ContainsKey(id))
        {
            GodArmorSys.SelectIemState state = m_selectItemMap[id];
            if (state.m_selectCount <= 0)
                return false;
            SelectItemCtrl itemCtrl = go.GetComponent<SelectItemCtrl>();
            if (itemCtrl)
            {
                itemCtrl.setSelectCount(0);
                itemCtrl.updateSelectedItem(state);
            }

            state.selectGO = go;
            m_selectItemMap.Remove(id);
            m_selectItemMap.Add(id, state);
            return true;
        }

        return false;
    }

    void updateGodEquip()
    {

    }

    void updateNormalEquip()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Counts entries with a positive m_selectCount, not the total of the counts: two entries with
    /// counts 3 and 0 give 1.
    /// </summary>
    public int getSelectCount()
    {
        int count = 0;
        foreach (KeyValuePair<int, GodArmorSys.SelectIemState> kvPair in m_selectItemMap)
        {
            if (kvPair.Value.m_selectCount > 0)
            {
                ++count;
            }
        }
        return count;
    }

    /// <summary>
    /// Label reads selected over maximum, for example 2 selected with s_maxMaterialSelectCount 5
    /// shows "2/5". It also writes the count back to the shared static field.
    /// </summary>
    public void updateOKButton()
    {
        int selectCnt = getSelectCount();
        m_okButtonText.text = selectCnt + "/" + GodArmorSys.s_maxMaterialSelectCount;
        GodArmorSys.s_selectItemCount = selectCnt;
    }

    /// <summary>
    /// A known id only has its count replaced and keeps its original bagIndex, icon, type and row.
    /// A new id gets a full state entry.
    /// </summary>
    public void itemIsSelected(int id, int bagIndex, int count, UITexture icon, byte equipType, GameObject go)
    {
        if (m_selectItemMap.ContainsKey(id))
        {
            GodArmorSys.SelectIemState state = m_selectItemMap[id];
            state.m_selectCount = count;
            m_selectItemMap.Remove(id);
            m_selectItemMap.Add(id, state);
        }
        else
        {
            GodArmorSys.SelectIemState state = new GodArmorSys.SelectIemState();
            state.itemID = id;
            state.bagIndex = bagIndex;
            state.m_selectCount = count;
            state.icon = icon;
            state.type = equipType;
            state.selectGO = go;
            m_selectItemMap.Add(id, state);
        }
        updateOKButton();
    }

    /// <summary>
    /// Same update as itemIsSelected, but a new entry created here gets no bagIndex or type.
    /// </summary>
    public void itemIsDelete(int id, int count, UITexture icon, GameObject go)
    {
        if (m_selectItemMap.ContainsKey(id))
        {
            GodArmorSys.SelectIemState state = m_selectItemMap[id];
            state.m_selectCount = count;
            m_selectItemMap.Remove(id);
            m_selectItemMap.Add(id, state);
        }
        else
        {
            GodArmorSys.SelectIemState state = new GodArmorSys.SelectIemState();
            state.itemID = id;
            state.m_selectCount = count;
            state.icon = icon;
            state.selectGO = go;
            m_selectItemMap.Add(id, state);
        }
        updateOKButton();
    }

    /// <summary>
    /// Returns the row of the first entry with a positive count in Dictionary enumeration order,
    /// which the language does not define. Returns null when the map is empty or every count is
    /// zero or less.
    /// </summary>
    public GameObject getFirsSelectGameObject()
    {
        GameObject go = null;
        if (m_selectItemMap.Count == 0)
        {
            return go;
        }
        foreach (KeyValuePair<int, GodArmorSys.SelectIemState> kvPair in m_selectItemMap)
        {
            if (kvPair.Value.m_selectCount > 0)
            {
                go = kvPair.Value.selectGO;
                break;
            }
        }
        return go;
    }
}
