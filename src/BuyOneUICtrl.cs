/*
 * Drives the buy-one popup. Show takes a mart record, computes a discounted unit price and resets
 * the quantity to 1. The minus and plus buttons keep the quantity within 1..99, and ShowPrice
 * redraws the total and count after each change. Count, MartID and ResID expose the current choice
 * to callers.
 */
using UnityEngine;
using ResData = ResTable;

public class BuyOneUICtrl : MonoBehaviour
{
    public UISprite     m_Spt_Frame;
    public UILabel      m_Lab_Name;
    public UITexture    m_Txt_Icon;
    public UISprite     m_Spt_Gold;
    public UISprite     m_Spt_Diamond;
    public UILabel      m_Lab_Money;
    public UIEventListener  m_EL_Subtract;
    public UIEventListener  m_EL_Add;
    public UILabel      m_Lab_Count;
    public UIEventListener  m_EL_Buy;
    public UIEventListener  m_EL_Close;


    // cache
    private uint        m_uPrice;
    /// <summary>
    /// Kept within 1..99 by the button handlers and reset to 1 by each Show.
    /// </summary>
    private uint        m_nCount = 1;
    private int         m_nMartID;
    private int         m_nResID;

    public uint Count{ get{ return m_nCount;} }
    public int MartID { get { return m_nMartID; } }
    public int ResID { get { return m_nResID; } }

    void Start()
    {
        m_EL_Subtract.onClick = OnBtnClic_Subtract;
        m_EL_Add.onClick = OnBtnClick_Add;
        m_EL_Close.onClick = OnBtnClick_Close;
    }

    public void Show(string strName,Texture icon, ResData.ResMartProps stMartProp)
    {
        if (stMartProp == null)
        {
            return;
        }

        m_nMartID = stMartProp.iSaleID;
        m_nResID = stMartProp.iItemID;

        float fPriceDiscount = 1;
        // A discount of 0 means full price; otherwise it is read as a percentage, so 80 becomes
        // 0.8.
        if (stMartProp.iDiscount != 0)
        {
            fPriceDiscount = (float)stMartProp.iDiscount / 100;
        }

        // The float product is truncated by the cast: a price of 333 at 80% is 266.4 and becomes
        // 266.
        m_uPrice = (uint)((float)stMartProp.iMoneyCount * fPriceDiscount);

        m_Spt_Frame.gameObject.SetActive(true);
        m_nCount = 1;
        m_Lab_Name.text = strName;
        m_Txt_Icon.mainTexture = icon;
        // A money type other than these two shows neither currency icon.
        m_Spt_Diamond.gameObject.SetActive(stMartProp.iMoneyType == 3);          // 3 is diamond
        m_Spt_Gold.gameObject.SetActive(stMartProp.iMoneyType == 1);             // 1 is gold

        ShowPrice();
    }

    public void Close()
    {
        m_Spt_Frame.gameObject.SetActive(false);
    }


    ///////////////////////////////////////////////////////////////////////////////////
    /// 显示文字
    private void ShowPrice()
    {
        // The total is the unit price times the quantity, e.g. 266 x 3 shows 798.
        m_Lab_Money.text = (m_uPrice * m_nCount).ToString();
        m_Lab_Count.text = m_nCount.ToString() + "个";
    }


    ///////////////////////////////////////////////////////////////////////////////////
    /// 按钮点击响应
    private void OnBtnClic_Subtract(GameObject click)
    {
        if (m_nCount > 1)
        {
            --m_nCount;
        }
        else
        {
            m_nCount = 1;
        }

        ShowPrice();
    }

    private void OnBtnClick_Add(GameObject click)
    {
        if (m_nCount < 99)
        {
            ++m_nCount;
        }
        else
        {
            m_nCount = 99;
        }

        ShowPrice();
    }

    private void OnBtnClick_Close(GameObject click)
    {
        Close();
    }
}
