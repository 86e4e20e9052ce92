/*
 * Holds the widgets of one token row that BuyTokenController fills in, and turns a token type plus
 * index into an icon sprite name and back into a display name.
 */
using ResTable;
using UnityEngine;


public class BuyTokenListItemController : MonoBehaviour
{
    public UIEventListener eventListener_Item;
    public UILabel label_Amount;
    public UILabel label_Price;
    public UILabel label_Discount;
    public UISprite sprite_Discount;
    public UISprite sprite_Icon;
    public string m_ProductIdString;

    public UIEventListener eventListener_Btn;
    public UILabel lable_DeltaAmount;

    #region Lifecycle
    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion

    [HideInInspector]
    public int id;

    /// <summary>
    /// The sprite name is the type prefix plus the index, so GOLD with 3 gives "Gold3". Any other
    /// type leaves the current sprite unchanged.
    /// </summary>
    public void SetIcon(EResItemType type, int index)
    {
        switch (type)
        {
            case EResItemType.RES_ITEM_TYPE_GOLD:
                sprite_Icon.spriteName = "Gold" + index;
                break;

            case EResItemType.RES_ITEM_TYPE_ENERGY:
                sprite_Icon.spriteName = "Energy" + index;
                break;
            case EResItemType.RES_ITEM_TYPE_DIAMOND:
                sprite_Icon.spriteName = "Diamond" + index;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Recovers the display name from the prefix that SetIcon wrote, checking Diamond first. A
    /// sprite with none of the three prefixes gives an empty string.
    /// </summary>
    public string GetTokenName()
    {
        if (this.sprite_Icon.spriteName.Contains("Diamond"))
            return "钻石";
        if(this.sprite_Icon.spriteName.Contains("Gold"))
            return "金币";
        if (this.sprite_Icon.spriteName.Contains("Energy"))
            return "鲜花";
        return string.Empty;
    }
}
