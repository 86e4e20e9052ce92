/*
 * Fills one shop list cell from a sale record and its resource record, for either a clothing item
 * or a prop, and turns its clicks into calls on CShopSys. Each Show overload stores the item type,
 * sale ID and resource ID, which the click handlers read later. A node click sends the
 * InfiniteItemBehavior data index, a detail click reloads the resource record by ID, and a buy
 * click passes this cell. Awake wires the three listeners, but the handlers act only once Show has
 * set the type to Clothing or Props.
 */
using UnityEngine;
using ResTable;
using System;

public class ShopNodeUICtrl : MonoBehaviour, IShopNodeUICtrl
{
    #region UIParam
    public UIEventListener m_EL_Node;//该结点，用于获取该结点的参数

    public UISprite m_Spt_Bkg_Selected;//结点被选中

    public UILabel m_Lab_Name;

    public UITexture m_Txt_Icon;

    public UISprite m_Spt_S, m_Spt_A, m_Spt_B, m_Spt_C;

    public UISprite m_Spt_Discount;
    public UILabel m_Lab_Discount;

    public UIEventListener m_EL_Buy;//购买按钮

    public UISprite m_Spt_Gold, m_Spt_Diamond;//金钱，魔石

    public UILabel m_Lab_Num;

    public UISprite m_Spt_Detail;
    public UIEventListener m_EL_Detail;//详情点击事件

    public UISprite m_Spt_Charm;
    public UILabel m_Lab_Charm;

    public UISprite m_Spt_Vip;
    public UILabel m_Lab_Vip_Text;
    #endregion

    ItemType m_eType;//此商品的类型，衣服、道具等
    int m_nMartID;//卖场中的ID
    int m_nResID;//资源表中的ID
    public ItemType Type//此结点的类型
    { get { return m_eType; } }

    public int MartID//此商品的卖场ID
    { get { return m_nMartID; } }

    public int ResID//此商品在资源表中的ID
    { get { return m_nResID; } }

    private void Awake()
    {
        // Assigning onClick replaces any delegate already on each listener rather than adding to
        // it.
        m_EL_Node.onClick = OnClick_Node;
        m_EL_Detail.onClick = OnClick_Detail;
        m_EL_Buy.onClick = OnClick_Buy;
    }
    //根据卖场中商品信息及详细信息，对UI进行赋值
    public void Show(ref ResMartEquip stMartEquip, ref ResEquip stEquip,ulong uVipLevel)
    {
        m_eType = ItemType.Clothing;//本接口，商品类型设置为服装
        m_nMartID = stMartEquip.iSaleID;
        m_nResID = stMartEquip.iItemID;
        //此结点可视
        m_EL_Node.gameObject.SetActive(true);
        //名字
        m_Lab_Name.text = CUtility.TdrBytesToString(stEquip.szName);
        //图标
        m_Txt_Icon.mainTexture = null;
        //魅力
        m_Spt_Charm.gameObject.SetActive(true);
        m_Lab_Charm.text = stEquip.iCharm.ToString();
        //品质等级
        SetLevel(stEquip.iLevel);
        // The VIP badge is switched on here and then decided again by the VIP check below, so only
        // that check sets its final state.
        m_Spt_Vip.gameObject.SetActive(true);
        // Money type 1 shows the gold icon and 3 the diamond icon; any other value leaves both
        // icons in whatever state they already had. For clothing the money type comes from the
        // resource record, for props from the sale record.
        if (stEquip.iMoneyType == 1)
        {
            m_Spt_Gold.gameObject.SetActive(true);
            m_Spt_Diamond.gameObject.SetActive(false);
        }
        else if (stEquip.iMoneyType == 3)
        {
            m_Spt_Gold.gameObject.SetActive(false);
            m_Spt_Diamond.gameObject.SetActive(true);
        }
        float discount = 1.0f;//打折比例
        if (stMartEquip.iDiscount != 0)
        {//将折扣标签可视
            // iDiscount is read as a percentage, with 0 meaning no discount: for 80 the factor is
            // 0.8, the label shows 80 / 10 = 8, and a seven-day price of 150 shows as (int)(150 *
            // 0.8) = 120. Integer division drops the last digit, so 85 also shows 8.
            discount = (float)stMartEquip.iDiscount / 100.0f;
            m_Spt_Discount.gameObject.SetActive(true);
            m_Lab_Discount.text = (stMartEquip.iDiscount / 10).ToString();
        }
        else
        {
            m_Spt_Discount.gameObject.SetActive(false);
        }
        //金钱数量
        m_Lab_Num.text = ((int)(stEquip.iSevenDayPrice * discount)).ToString();
        //Vip等级,只有在所需VIP等级高于玩家时可视
        if ((ulong)stEquip.iVipLevel > uVipLevel && stEquip.iVipLevel >= 1 && stEquip.iVipLevel <= 12)
        {//Vip可视
            m_Spt_Vip.gameObject.SetActive(true);
            // Reached only when the required level is above the player's and within 1 to 12:
            // levels 10 to 12 show as SVIP1 to SVIP3 (11 gives "SVIP2"), and lower levels show as
            // VIP plus the number.
            if (stEquip.iVipLevel >= 10)
            {//特权会员SVIP
                m_Lab_Vip_Text.text = "SVIP" + (stEquip.iVipLevel - 9).ToString();
            }
            else
            {
                m_Lab_Vip_Text.text = "VIP" + stEquip.iVipLevel.ToString();
            }
        }
        else
        {
            m_Spt_Vip.gameObject.SetActive(false);
        }
        //判断是否有详细内容，有才将详细内容标签可视
        string szTmp = CUtility.TdrBytesToString(stEquip.szDescription);
        if (szTmp == null || szTmp == string.Empty)
        { m_Spt_Detail.gameObject.SetActive(false); }
        else//有详细信息
        { m_Spt_Detail.gameObject.SetActive(true); }
        //代表一个服装的结点要设为没有被选中
        SetSelected(false);
    }
    //参数1：道具卖场信息 参数2：道具资源信息
    public void Show(ref ResMartProps stMartProp, ref ResProp stProp)
    {
        // Unlike clothing, the price is the sale record's iMoneyCount rather than a seven-day
        // price from the resource record, and the charm and VIP badges are always hidden.
        m_eType = ItemType.Props;
        m_nMartID = stMartProp.iSaleID;
        m_nResID = stMartProp.iItemID;
        //此结点可视
        m_EL_Node.gameObject.SetActive(true);
        //名字
        m_Lab_Name.text = CUtility.TdrBytesToString(stProp.szName);
        //图标
        m_Txt_Icon.mainTexture = null;
        //魅力值不可视
        m_Spt_Charm.gameObject.SetActive(false);
        //Vip等级不可视
        m_Spt_Vip.gameObject.SetActive(false);
        //品质等级
        SetLevel(stProp.iLevel);
        //钱币类型
        if (stMartProp.iMoneyType == 1)
        {
            m_Spt_Gold.gameObject.SetActive(true);
            m_Spt_Diamond.gameObject.SetActive(false);
        }
        else if (stMartProp.iMoneyType == 3)
        {
            m_Spt_Gold.gameObject.SetActive(false);
            m_Spt_Diamond.gameObject.SetActive(true);
        }
        float discount = 1.0f;//打折比例
        if (stMartProp.iDiscount != 0)
        {//将折扣标签可视
            discount = (float)stMartProp.iDiscount / 100.0f;
            m_Spt_Discount.gameObject.SetActive(true);
            m_Lab_Discount.text = (stMartProp.iDiscount / 10).ToString();
        }
        else
        {
            m_Spt_Discount.gameObject.SetActive(false);
        }
        //判断是否有详细内容，有才将详细内容标签可视
        string szTmp = CUtility.TdrBytesToString(stProp.szDescription);
        if (szTmp == null || szTmp == string.Empty)
        { m_Spt_Detail.gameObject.SetActive(false); }
        else//有详细信息
        { m_Spt_Detail.gameObject.SetActive(true); }
        //金钱数量
        m_Lab_Num.text = ((int)(stMartProp.iMoneyCount * discount)).ToString();
        //结点要设为没有被选中
        SetSelected(false);
    }
    public void SetSelected(bool bSelected)
    {
        // Shows or hides the selection background; both Show overloads end by clearing it.
        m_Spt_Bkg_Selected.gameObject.SetActive(bSelected);
    }
    //根据品质信息将相应的品质标签可视
    private void SetLevel(int nLevel)
    {
        // All four badges are cleared first so that at most one stays visible: 1 shows S, 2 A, 3
        // B, 4 C, and any other level shows none.
        m_Spt_S.gameObject.SetActive(false);
        m_Spt_A.gameObject.SetActive(false);
        m_Spt_B.gameObject.SetActive(false);
        m_Spt_C.gameObject.SetActive(false);
        switch (nLevel)
        {
            case 1:
                m_Spt_S.gameObject.SetActive(true);
                break;
            case 2:
                m_Spt_A.gameObject.SetActive(true);
                break;
            case 3:
                m_Spt_B.gameObject.SetActive(true);
                break;
            case 4:
                m_Spt_C.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    //结点点击响应函数
    private void OnClick_Node(GameObject go)
    {
        // The cell's GameObject must also carry InfiniteItemBehavior; the index sent is its data
        // index in the list, not the sale or resource ID.
        int index = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        if (m_eType == ItemType.Clothing)
            CGameRoot.GetGameSystem<CShopSys>().OnShopClothingNodeClick(index);
        else if (m_eType == ItemType.Props)
            CGameRoot.GetGameSystem<CShopSys>().OnShopPropNodeClick(index);
    }
    //详情点击响应函数
    private void OnClick_Detail(GameObject go)
    {
        if (m_eType == ItemType.Clothing)
        {
            // The record is fetched again by the stored resource ID, and the detail frame receives
            // the icon texture currently on this cell.
            ResEquip tmp = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResEquip>(4, m_nResID);
            CGameRoot.GetGameSystem<CShopSys>().ShowDetailFrame(CUtility.TdrBytesToString(tmp.szName), (EResEquipLevel)tmp.iLevel,
                                                                    CUtility.TdrBytesToString(tmp.szDescription), m_Txt_Icon.mainTexture);
        }
        else if (m_eType == ItemType.Props)
        {
            ResProp tmp = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResProp>(32, m_nResID);
            CGameRoot.GetGameSystem<CShopSys>().ShowDetailFrame(CUtility.TdrBytesToString(tmp.szName), (EResEquipLevel)tmp.iLevel,
                                                                    CUtility.TdrBytesToString(tmp.szDescription), m_Txt_Icon.mainTexture);
        }
    }
    //购买点击响应函数
    private void OnClick_Buy(GameObject go)
    {
        // The cell passed on is looked up on the node listener's GameObject, not taken as this.
        if (m_eType == ItemType.Clothing)
            CGameRoot.GetGameSystem<CShopSys>().OnShopClothingNodeBuyBtnClick(m_EL_Node.GetComponent<ShopNodeUICtrl>());
        else if (m_eType == ItemType.Props)
            CGameRoot.GetGameSystem<CShopSys>().OnShopPropsNodeBuyBtnClick(m_EL_Node.GetComponent<ShopNodeUICtrl>());
    }
}
