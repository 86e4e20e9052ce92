/*
 * Controls one item cell in the god-armor selection grid. updateUI fills in the icon, name, grade,
 * level, stars or remaining time from a GodArmorSys.ItemContainer. The click handlers keep a
 * per-cell selection count and report it to GodArmorSys. A click's effect depends on the static
 * GodArmorSys.s_gridType: in the material grid a cell can be picked repeatedly up to its stack
 * count, while in the armor upgrade and advance grids one cell is held at a time and the previous
 * one is released first.
 */
using UnityEngine;
using System;

public class SelectItemCtrl : CBaseUICtrl
{
    public UITexture m_icon;
    public GameObject m_oddStar;
    public GameObject m_evenStar;
    public UILabel m_countAndTime;
    public GameObject m_selectBorder;
    public GameObject m_godArmorBorder;
    public UIEventListener m_clickEL;
    public UIEventListener m_deleteClickEL;
    public UILabel m_level;
    public GameObject m_deleteGO;
    public UISprite m_gradeSprite;
    public UILabel m_name;
    public GameObject m_buttomInfo;
    public GameObject m_godEquipNameBg;
    public UISprite m_iconBGSprite;

    private byte m_equipType;
    /// <summary>
    /// Largest selection count allowed. It starts at 1 and is replaced by a permanent item's stack
    /// size in setTime.
    /// </summary>
    private int m_count = 1;
    /// <summary>
    /// Taken from the container's index and passed back to GodArmorSys on every select and delete
    /// report.
    /// </summary>
    private int m_id;
    /// <summary>
    /// Bag slot from clientEquip.wIndex, passed to GodArmorSys.itemIsSelected.
    /// </summary>
    private int m_bagIndex;
    /// <summary>
    /// Kept between 0 and m_count by updateSelectCount; setSelectCount and select assign it without
    /// that clamp.
    /// </summary>
    private int m_selectCount;
    private bool m_isSeleted = false;
    void Start()
    {
        m_clickEL.onClick = new UIEventListener.VoidDelegate(onClick);
        m_deleteClickEL.onClick = new UIEventListener.VoidDelegate(deleteClick);
        m_selectCount = 0;
    }

    void Update()
    {
    }

    public void setSelectCount(int count)
    {
        m_selectCount = count;
    }

    public int getID()
    {
        return m_id;
    }

    /// <summary>
    /// 更新选中数量。
    /// </summary>
    void updateSelectCount(int addValue)
    {
        // Adds a signed step and clamps the result to 0..m_count. For example, with m_count 3 and
        // a count of 3, adding 1 leaves 3; subtracting 1 from 0 leaves 0.
        m_selectCount += addValue;
        if (m_selectCount > m_count)
        {
            m_selectCount = m_count;
        }
        else if (m_selectCount < 0)
        {
            m_selectCount = 0;
        }

        // God equipment shows no count label, so the method returns once the count is updated.
        if (m_equipType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
        {
            return;
        }

        m_countAndTime.gameObject.SetActive(true);
        m_countAndTime.color = new Color(255, 255, 255);

        // Only permanent items have their label text rewritten, as the selected count over the
        // stack size, such as 2/5. Other types keep their current text.
        if (m_equipType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_PERMANENT)
        {
            m_countAndTime.gameObject.SetActive(true);
            m_countAndTime.color = new Color(255, 255, 255);
            m_countAndTime.text = "永久 " + m_selectCount.ToString() + "/" + m_count.ToString();
        }
    }

    /// <summary>
    /// 点击物品按钮函数.
    /// </summary>
    public void onClick(GameObject go)
    {
        // Grid types other than these three leave the click unhandled.
        if(GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_MATERIAL_GRID)
        {
            materialOnClick(go);
        }
        //升级神器和进化界面选择神器按钮的响应。
        else if(GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID ||
            GodArmorSys.s_gridType == ItemGridProperty.GRID_TYPE.GT_ADVANCE_ARMOR_GRID)
        {
            GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
            if(null == godArmorSys)
            {
                return;
            }
            
            GodArmorSelectItemUICtrl godArmorSelectItemUICtrl = godArmorSys.getSelectItemUICtrl();
            if(null == godArmorSelectItemUICtrl)
            {
                return;
            }
            
            // A cell already held in the armor grid is released through its own deleteClick before
            // this one is selected, which keeps a single armor selected. With none held, the new
            // selection is made directly.
            GameObject waitUnSelectGo = godArmorSelectItemUICtrl.getFirsSelectGameObject();
            if(null == waitUnSelectGo)
            {//没有武器被选中
                // Armor selection uses a count of one in both branches.
                m_selectCount = 1;
                godArmorSys.itemIsSelected(m_id, m_bagIndex, m_selectCount, m_icon, m_equipType, go);
                m_isSeleted = true;
                m_selectBorder.active = true;
                m_deleteGO.active = true;
            }
            else
            {//已经有武器被选中。
                SelectItemCtrl selectItemCtrl = waitUnSelectGo.GetComponent<SelectItemCtrl>();
                if(null != selectItemCtrl)
                {
                    selectItemCtrl.deleteClick(waitUnSelectGo);
                }
                
                m_selectCount = 1;
                godArmorSys.itemIsSelected(m_id, m_bagIndex, m_selectCount, m_icon, m_equipType, go);
                m_isSeleted = true;
                m_selectBorder.active = true;
                m_deleteGO.active = true; 
            }
        }
    }

    /**
     物料选择函数
    */
    void materialOnClick(GameObject go)
    {
        // A selected single item cannot be picked again.
        if (m_isSeleted && m_count == 1)
        {
            return;
        }

        GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godArmorSys == null)
        {
            return;
        }

        //减少物料的时候，要弹出警提示。
        if( m_count <= 1 && !godArmorSys.onItemClick(m_isSeleted))
        {
            m_isSeleted = false;
            m_selectBorder.active = false;
            m_deleteGO.active = false;
            return;
        }

        // Each accepted click adds one, up to m_count. With a stack of 3 the count goes 1, 2, 3,
        // and further clicks keep 3 while still reporting to GodArmorSys.
        updateSelectCount(1);
        godArmorSys.itemIsSelected(m_id, m_bagIndex, m_selectCount, m_icon, m_equipType, go);
        m_isSeleted = true;
        m_selectBorder.active = true;
        m_deleteGO.active = true;
    }

    /// <summary>
    /// 选中物品时 点击"X"关闭该物品的回调事件.
    /// </summary>
    public void deleteClick(GameObject go)
    {
        // There is nothing to remove from an unselected cell.
        if(!m_isSeleted)
        {
            return;
        }

        GodArmorSys godArmorSys = CGameRoot.GetGameSystem<GodArmorSys>();
        if (godArmorSys == null)
        {
            return;
        }
        
        // The count drops by one and never goes below zero.
        updateSelectCount(-1);

        // onItemClick is consulted first on every delete. The selection visuals are cleared only
        // when it returns false and the count has reached zero; for example, deleting one of two
        // leaves the cell selected with a count of 1.
        if ( !godArmorSys.onItemClick(m_isSeleted) && m_selectCount == 0)
        {
            m_isSeleted = false;
            m_selectBorder.active = false;
            m_deleteGO.active = false;
        }
        
        // GodArmorSys is told the new count whatever the outcome above.
        godArmorSys.itemIsDelete(m_id, m_selectCount, m_icon, go);
    }

    /// <summary>
    /// 让物品处于未选中状态
    /// </summary>
    public void unSelect()
    {
        // Resets the cell without telling GodArmorSys; afterwards a permanent item's label shows 0
        // over its stack size.
        m_selectBorder.active = false;
        m_deleteGO.active = false;
        m_selectCount = 0;
        m_isSeleted = false;

        if (m_equipType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_PERMANENT)
        {
            m_countAndTime.gameObject.SetActive(true);
            m_countAndTime.color = new Color(255, 255, 255);
            m_countAndTime.text = "永久 " + m_selectCount.ToString() + "/" + m_count.ToString();
        }
    }

    /// <summary>
    /// 将本物品置为选中状态.
    /// </summary>
    /// <param name="selectCount">物品的选中数量</param>
    public void select(int selectCount)
    {
        // Sets the selected state and count directly, with no clamp and no label update, and does
        // not report to GodArmorSys.
        m_selectBorder.active = true;
        m_deleteGO.active = true;
        m_selectCount = selectCount;
        m_isSeleted = true;
    }

    void setLevel( GodArmorSys.ItemContainer itemContainer )
    {
        // The level label is shown only for god equipment, as Lv followed by its wLevel.
        if (itemContainer.clientEquip.bType != (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
        {
            m_level.active = false;
            return;
        }

        m_level.active = true;
        m_level.text = "Lv" + itemContainer.clientEquip.stData.stGodEquip.wLevel.ToString();
    }

    /// <summary>
    /// 更新物品图标，数量，等级等信息.
    /// </summary>
    public void updateUI(GodArmorSys.ItemContainer itemContainer)
    {
        m_name.text = CUtility.TdrBytesToString(itemContainer.resEquip.szName);
        // Type, id and bag index are cached here for the click handlers and updateSelectCount.
        m_equipType = itemContainer.clientEquip.bType;
        m_id = itemContainer.index;
        m_bagIndex = itemContainer.clientEquip.wIndex;
        setGrade(itemContainer.resEquip.iLevel);
        setLevel(itemContainer);

        // Bottom info is hidden first. It is shown again for non-god items, and for god equipment
        // only when setStar returns true.
        m_buttomInfo.active = false;

        //如果是神器，则隐藏剩余的时间，暂时用星星代替
        if (itemContainer.clientEquip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
        {
            m_countAndTime.active = false;
            m_godEquipNameBg.active = true;
            m_iconBGSprite.spriteName = "frame3";

            //只有神器可能有星evenStar.星的数目为请求到的神器的步骤。
            ResTable.ResEquipUpgrade resEquipUpgrade = CGameSystem.RecordSys.GetRecord<ResTable.ResEquipUpgrade>(30, itemContainer.clientEquip.iResID);
            if (resEquipUpgrade != null && setStar(resEquipUpgrade.iStep, m_oddStar, m_evenStar))
            {
                m_buttomInfo.active = true;
            }
        }
        else
        {
            m_godEquipNameBg.active = false;
            m_buttomInfo.active = true;
            m_countAndTime.active = true;
            m_iconBGSprite.spriteName = "frame2";
            // setTime is where a permanent item's stack size becomes m_count.
            setTime(itemContainer.clientEquip);
        }

        GodArmorSys.loadItemIcon(m_icon, itemContainer.clientEquip.iResID);
    }

    void setTime(csproto.CSEquipItem equip)
    {
        // Durative items show their remaining time; permanent items show 0 over the stack size and
        // take that size as m_count. Other types leave the label as it was.
        if (equip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_DURATIVE)
        {
            SetCountText(equip.stData.stDurEquip.dwExpTime);
        }
        else if (equip.bType == (byte)csproto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_PERMANENT)
        {
            m_countAndTime.gameObject.SetActive(true);
            m_countAndTime.color = new Color(255, 255, 255);
            m_count = equip.stData.stPerEquip.wCount;
            m_countAndTime.text = "永久" + " " + "0/" + equip.stData.stPerEquip.wCount.ToString();
        }
    }

    void SetCountText(uint dwExpTime)
    {
        // The time is unsigned, so this covers only zero, which clears the text without activating
        // the label.
        if (dwExpTime <= 0)
        {
            m_countAndTime.text = string.Empty;
            return;
        }

        m_countAndTime.gameObject.SetActive(true);

        DateTime endTime = CUtility.ServerTimeToLocalTime(dwExpTime);
        // An end time at or before GameTime.Now shows the expired text in red.
        if (endTime <= GameTime.Now)
        {
            m_countAndTime.text = "已过期";
            m_countAndTime.color = new Color(255, 0, 0);
        }
        else
        {
            TimeSpan span = endTime - GameTime.Now;
            string str = string.Empty;

            // The two largest units are shown. For example, 1 day 5 hours 30 minutes gives days
            // and hours, 2 hours 15 minutes gives hours and minutes, and 40 minutes gives minutes
            // only.
            if (0 == span.Days)
            {
                if (0 == span.Hours)
                {
                    str = span.Minutes.ToString() + "分";
                }
                else
                {
                    str = span.Hours.ToString() + "小时" + span.Minutes.ToString() + "分";
                }
            }
            else
            {
                str = span.Days.ToString() + "天" + span.Hours.ToString() + "小时";
            }

            m_countAndTime.text = str;
            m_countAndTime.color = new Color(255, 255, 255);
        }
    }

    /// <summary>
    /// 根据神器的步骤设置神器的星星数目.
    /// </summary>
    /// <param name="oddStar">奇数颗星星的父对象.</param>
    /// <param name="evenStar">偶数颗星星的父对象</param>
    public static bool setStar(int step, GameObject oddStar, GameObject evenStar)
    {
        // Returns false with no changes when either star group is missing or the step is outside
        // 1..5. Otherwise the matching group is shown and the other hidden before its children are
        // counted, so too few children still leaves that switch in place and returns false.
        if(null == oddStar || null == evenStar)
        {
            return false;
        }

        //只有1、2、3、4、5五个等级.
        if(step <= 0 || step > 5)
        {
            return false;
        }

        if(step == 1 || step == 3 || step == 5)
        {//使用奇数颗星，也就是5颗一排的星星的形状.
            oddStar.active = true;
            evenStar.active = false;

            Transform trans = oddStar.GetComponent<Transform>();
            int num = trans.GetChildCount();
            if(num < 5)
            {
                return false;
            }

            // Odd steps fill the five-star row from the centre out: step 1 shows child 2, step 3
            // shows children 1 to 3, and step 5 shows all five.
            if(step == 1)
            {
                trans.GetChild(0).gameObject.active = false;
                trans.GetChild(1).gameObject.active = false;
                trans.GetChild(2).gameObject.active = true;
                trans.GetChild(3).gameObject.active = false;
                trans.GetChild(4).gameObject.active = false;
            }
            else if(step == 3)
            {
                trans.GetChild(0).gameObject.active = false;
                trans.GetChild(1).gameObject.active = true;
                trans.GetChild(2).gameObject.active = true;
                trans.GetChild(3).gameObject.active = true;
                trans.GetChild(4).gameObject.active = false;
            }
            else
            {
                trans.GetChild(0).gameObject.active = true;
                trans.GetChild(1).gameObject.active = true;
                trans.GetChild(2).gameObject.active = true;
                trans.GetChild(3).gameObject.active = true;
                trans.GetChild(4).gameObject.active = true;
            }
        }
        else if (step == 2 || step == 4)
        {//使用偶数颗星，也就是上4下4的星星的形状.
            oddStar.active = false;
            evenStar.active = true;

            Transform trans = evenStar.GetComponent<Transform>();
            int num = trans.GetChildCount();

            if (num < 4)
            {
                return false;
            }

            // Even steps use four children: step 2 shows the middle two, and step 4 shows all
            // four.
            if (step == 2)
            {
                trans.GetChild(0).gameObject.active = false;
                trans.GetChild(1).gameObject.active = true;
                trans.GetChild(2).gameObject.active = true;
                trans.GetChild(3).gameObject.active = false;
            }
            else
            {
                trans.GetChild(0).gameObject.active = true;
                trans.GetChild(1).gameObject.active = true;
                trans.GetChild(2).gameObject.active = true;
                trans.GetChild(3).gameObject.active = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Grades outside S..C keep the sprite that was there before.
    /// </summary>
    void setGrade(int grade)
    {
        switch(grade)
        {
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_S:
                m_gradeSprite.spriteName = "s";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_A:
                m_gradeSprite.spriteName = "a";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_B:
                m_gradeSprite.spriteName = "b";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_C:
                m_gradeSprite.spriteName = "c";
                break;
            default:
                break;
        }
    }
    
    public void updateSelectedItem(GodArmorSys.SelectIemState sis)
    {
        m_isSeleted = true;
        m_selectBorder.active = true;
        m_deleteGO.active = true;
        // The state's count is added to the current count rather than replacing it, then clamped:
        // a current count of 1 plus 2, with m_count 5, gives 3.
        updateSelectCount(sis.m_selectCount);
    }
}
