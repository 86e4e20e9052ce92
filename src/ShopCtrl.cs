/*
 * Holds the shop screen's widgets: back, restore and save buttons, the shop cart, bag and shop
 * tabs and titles, a purchase frame with duration toggles and gold and diamond totals, a filter
 * panel with one option per currency, discount, VIP and item slot, and a three-label sort button.
 * The class itself only sets the starting state in Awake: the buy-one frame and filter chooser are
 * hidden and the default sort label is shown.
 */
using UnityEngine;

using CSProto = csproto;
using ResData = ResTable;

public class ShopCtrl : CBaseUICtrl
{
    public UIButton             button_Back;

    //restore
    public UISprite             m_Btn_Restore;
    public UIEventListener      eventListener_Button_Restore;
    public UILabel              m_Lab_Charm;

    //shop cart
    public UIWidget             m_Wgt_ShopCart;
    public UIEventListener      eventListener_Button_Save;
    public GameObject           m_Eff_Btn_ShopCart;
    public UILabel              m_Lab_ShopCartCount_Text;
    public GameObject           mCamera;

    public UIEventListener      eventListener_Button_LeftBg;

    //Title
    public UISprite             m_RightBack;

    public UISprite             m_Spt_BagTitleText;
    public UISprite             m_Spt_ShopTitleText;

    /// <summary>
    /// The bag and shop tabs each pair a button component with the listener that receives its
    /// clicks.
    /// </summary>
    public UIImageButton        m_Btn_Bag;
    public UIEventListener      eventListener_Button_Bag;
    public UIButtonScale        m_Btn_Shop;
    public UIEventListener      eventListener_Button_Shop;

    //Shop
    public UIScrollView         m_Pnl_ScrollView;
    /// <summary>
    /// As in the bag panel, the item list inside the scroll view is an InfiniteListPopulator.
    /// </summary>
    public InfiniteListPopulator m_InfinitList;

    public UIGrid               m_Grd_MainGrid;

    public UISprite             m_Spt_BuyOneFrame;
    public UIEventListener      eventListener_Button_Sum;



    public UILabel              m_SpriteCloseName;
    public UITexture            m_UITextureClose;

    public UIToggle             mToggleBuy1;                       //7 DAY
    public UILabel              m_SevenText;

    public UIToggle             mToggleBuy2;                       //30 DAY
    public UILabel              m_ThrityText;

    public UIToggle             mToggleBuy3;                       // FOREVER
    public UILabel              m_ForeverText;

    /// <summary>
    /// One money label goes with a diamond sprite and a gold sprite for the selected purchase
    /// option.
    /// </summary>
    public UISprite             m_SpriteDia;
    public UISprite             m_SpriteMoney;
    public UILabel              m_MoneyLabel;

    public UIImageButton        m_BtnBuy;
    public UIEventListener      eventListener_Button_Buy;

    public UIImageButton        m_SpriteBtnClose;
    public UIEventListener      eventListener_Button_SumClose;

    /// <summary>
    /// Gold and diamond totals are kept in separate labels.
    /// </summary>
    public UILabel              m_sumGold;
    public UILabel              m_sumDiamond;

    //Shop Car
    public UISprite mShopCarSprite;
    public GameObject mShopCarUIGird;

    public UILabel mShopCarMoney;
    public UILabel mShopCarDia;
    public UISprite m_Spt_ShopCart_Buy;

    public UIEventListener eventListener_Button_SumShopCar;

    //shop card end

    //filter panel
    public UIPanel             m_Pnl_Filter;
    public UIImageButton       m_Btn_Filter;
    public UIEventListener     m_EL_Btn_Filter;
    public UISprite            m_Spr_FilterBtn_All;
    public UISprite            m_Spr_FilterBtn_Gold;
    public UISprite            m_Spr_FilterBtn_Dia;
    public UISprite            m_Spr_FilterBtn_Discount;
    public UISprite            m_Spr_FilterBtn_Vip;
    public UISprite            m_Spr_FilterBtn_Clothes;
    public UISprite            m_Spr_FilterBtn_Hair;
    public UISprite            m_Spr_FilterBtn_Facial;
    public UISprite            m_Spr_FilterBtn_Tops;
    public UISprite            m_Spr_FilterBtn_Bottoms;
    public UISprite            m_Spr_FilterBtn_Shoes;
    public UISprite            m_Spr_FilterBtn_Accessories;
    public UISprite            m_Spr_FilterBtn_Mask;
    public UISprite            m_Spr_FilterBtn_Wing;
    public UISprite            m_Spr_FilterBtn_Handheld;
    public UISprite            m_Spr_FilterBtn_Badge;
    public UISprite            m_Spr_FilterBtn_Other;
    public UISprite            m_Spr_FilterBtn_Item;

    //sort panel
    public UIImageButton        m_Btn_Sort;
    public UIEventListener      m_EL_Btn_Sort;
    public UISprite             m_Btn_Sort_Text_Defult;
    public UISprite             m_Btn_Sort_Text_PriceUp;
    public UISprite             m_Btn_Sort_Text_PriceDown;

    // fileter option 
    public UISprite             m_ChooseFilterFrame;                 // choose filter that will be handle
    /// <summary>
    /// Every filter option from here to Item is declared as a click listener plus a selected and an
    /// unselected background sprite.
    /// </summary>
    public UIEventListener      m_EL_Btn_Filter_All;                 // choose all ， 
    public UISprite             m_Spr_All_Bkg_Sel;                   // choose all ， 
    public UISprite             m_Spr_All_Bkg_Unsel;                 // choose all ， 

    public UIEventListener      m_EL_Btn_Filter_Gold;
    public UISprite             m_Spr_Gold_Bkg_Sel;
    public UISprite             m_Spr_Gold_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Dia;
    public UISprite             m_Spr_Dia_Bkg_Sel;
    public UISprite             m_Spr_Dia_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Discount;
    public UISprite             m_Spr_Discount_Bkg_Sel;
    public UISprite             m_Spr_Discount_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Vip;
    public UISprite             m_Spr_Vip_Bkg_Sel;
    public UISprite             m_Spr_Vip_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Clothes;
    public UISprite             m_Spr_Clothes_Bkg_Sel;
    public UISprite             m_Spr_Clothes_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Hair;
    public UISprite             m_Spr_Hair_Bkg_Sel;
    public UISprite             m_Spr_Hair_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Facial;
    public UISprite             m_Spr_Facial_Bkg_Sel;
    public UISprite             m_Spr_Facial_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Tops;
    public UISprite             m_Spr_Tops_Bkg_Sel;
    public UISprite             m_Spr_Tops_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Bottoms;
    public UISprite             m_Spr_Bottoms_Bkg_Sel;
    public UISprite             m_Spr_Bottoms_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Shoes;
    public UISprite             m_Spr_Shoes_Bkg_Sel;
    public UISprite             m_Spr_Shoes_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Accessories;
    public UISprite             m_Spr_Accessories_Bkg_Sel;
    public UISprite             m_Spr_Accessories_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Mask;
    public UISprite             m_Spr_Mask_Bkg_Sel;
    public UISprite             m_Spr_Mask_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Wing;
    public UISprite             m_Spr_Wing_Bkg_Sel;
    public UISprite             m_Spr_Wing_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Handheld;
    public UISprite             m_Spr_Handheld_Bkg_Sel;
    public UISprite             m_Spr_Handheld_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Badge;
    public UISprite             m_Spr_Badge_Bkg_Sel;
    public UISprite             m_Spr_Badge_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Other;
    public UISprite             m_Spr_Other_Bkg_Sel;
    public UISprite             m_Spr_Other_Bkg_Unsel;

    public UIEventListener      m_EL_Btn_Filter_Item;
    public UISprite             m_Spr_Item_Bkg_Sel;
    public UISprite             m_Spr_Item_Bkg_Unsel;
    /// <summary>
    /// The black mask gets a listener of its own, separate from the filter options.
    /// </summary>
    public UIEventListener      m_EL_Spr_BlackMask;
    /// <summary>
    /// These child controllers manage their own frames; DetailUICtrl also hides its frame in its
    /// own Start.
    /// </summary>
    public BuyOneUICtrl         m_UICtrl_BuyOnePropFrame;           // buy one prop
    public DetailUICtrl         m_UICtrl_Detail;                    // detail
    public EffectSoundCtrl       m_Sou_TryClothing;                  // 试穿装备的音效

    void Awake()
    {
        m_Spt_BuyOneFrame.gameObject.SetActive(false);              // Judge Clothing or Item 
        m_ChooseFilterFrame.gameObject.SetActive(false);            // filter is hide init.       
        // sort init
        m_Btn_Sort_Text_Defult.gameObject.SetActive(true);
        // Only the default sort label starts visible; both price-order labels begin hidden.
        m_Btn_Sort_Text_PriceUp.gameObject.SetActive(false);
        m_Btn_Sort_Text_PriceDown.gameObject.SetActive(false);
    }

    void Update()
    {
    }

    // TEST
    void Test()
    {
    }
}
