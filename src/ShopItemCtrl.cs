/*
 * Holds the inspector references for one item cell that can appear either in the shop or in the
 * bag, and switches between those two layouts. Awake hides the in-bag marker and the green-wear
 * marker when the cell is created. The caller sets the mode with SetBagFlag and must then call
 * SetInit, because SetInit reads IsBag to decide which layout node to hide.
 */
using UnityEngine;

public class ShopItemCtrl : MonoBehaviour, IShopNodeUICtrl {

    #region UIParams    
    public GameObject m_Common;
    public UILabel m_LabelName;//道具Name
    public UISprite m_SpriteItemInBag;
    public UITexture mTextureIcon;
    public UILabel mLabelCharm;
    public UISprite m_Spr_LevelS;//品质S
    public UISprite m_Spr_LevelA;//品质A
    public UISprite m_Spr_LevelB;//品质B
    public UISprite m_Spr_LevelC;//品质C
    public UISprite m_Spt_Discount;
    public UILabel m_Lab_Discount;
    
    public GameObject m_Bag;
    public UISprite m_SpriteBtnContinue;
    public BuyTimeLimit m_eTimeLimit = BuyTimeLimit.Day7;
    public UIEventListener m_EL_Btn_Renewal;//续租按钮
    public UILabel m_LabelTime;//服装有效时间数
    public UILabel m_LabRenewal;//续租按钮标签
    public UISprite m_SpriteGreenWear;//在背包中用于表示是否为绿色装扮

    public GameObject m_Shop;//商店情况下的节点

    public UISprite m_SpriteBtnBuy;
    //购买按钮
    public UIEventListener eventListener_Button_Buy;
    //共用参数
    public UILabel m_LabelMoney;//服装价格
    public UISprite mSpriteMoney;//Money充当服装时代表金钱，充当道具时代表类型
    public UISprite mSpriteDia;
    public UISprite m_Spt_Vip;
    public UISprite m_Spt_S;//vip折扣标签
    public UILabel m_Lab_Vip_Level;
    //购物车参数
    public UIEventListener eventListener_Sprite;
    public UIEventListener eventListener_Button_ShopCarClose;
    public UIEventListener eventListener_Sprite_7;
    public UIEventListener eventListener_Sprite_30;
    public UIEventListener eventListener_Sprite_ever;
    public UISprite mSpriteSeven;
    public UISprite mSpriteThirty;
    public UISprite mSpriteEver;
    public UISprite mButtonSeven;
    public UISprite mButtonThirty;
    public UISprite mButtonEver;
    #endregion

    /// <summary>
    /// Identifiers, time and price are public and written by callers; within this class only IsBag
    /// is read.
    /// </summary>
    public int mBagID;
    public int mShopID;
    public int mIconID;
    public bool IsBag;
    //服装有效时间
    public uint mTime;
    //服装价格
    public int m_nPrice;

    private void Awake()
    {
        if (m_SpriteItemInBag != null)
        {
            m_SpriteItemInBag.gameObject.SetActive(false);
        }

        if (m_SpriteGreenWear != null)
        {
            m_SpriteGreenWear.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Required by IShopNodeUICtrl; the body is empty, so selection changes nothing on this cell.
    /// </summary>
    public void SetSelected(bool bSelected)
    {
    }
    public void SetBagFlag(bool bagflag)
    {
        this.IsBag = bagflag;
    }
    public void SetInit()
    {
        // In bag mode only the shop node is hidden, and in shop mode only the bag node; the node
        // for the current mode is never switched on here, so it keeps whatever active state it
        // already had.
        if (IsBag)
        {
            if (m_Shop != null)
            {
                m_Shop.active = false;
            }
        }
        else
        {
            if (m_Bag != null)
            {
                m_Bag.active = false;
            }
        }
    }
}
