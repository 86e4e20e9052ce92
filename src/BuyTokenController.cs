/*
 * Builds a scrollable list of purchasable token rows by instantiating prefab_Item under the table
 * and filling each row's BuyTokenListItemController with amount, price, discount and icon. Both
 * add methods route the row click and the optional button click to the shared item_OnClick
 * delegate, so the owner receives the clicked row's controller. AddItem hides the bonus label,
 * while AddItemDiamod fills it with the bonus over price×10 and stores a product id. Test calls
 * table.Reposition after adding rows, which lays the new children out.
 */
using ResTable;
using UnityEngine;


public class BuyTokenController : CBaseUICtrl
{
    public delegate void BuyTokenListItemDelegate(BuyTokenListItemController controller);

    public UIScrollView scrollView;

    public UITable table;
    public UIEventListener eventListener_Mask;
    public UIEventListener eventListener_Close;
    public GameObject prefab_Item;

    /// <summary>
    /// Each handler reads this delegate when the click happens and checks it for null, so it can be
    /// assigned before or after rows are added.
    /// </summary>
    public BuyTokenListItemDelegate item_OnClick;

    #region Unity lifecycle
    private void Start()
    {
    }

    private void Test()
    {
        AddItem(1, 60, 10, 100, EResItemType.RES_ITEM_TYPE_GOLD);
        AddItem(1, 310, 90, 95, EResItemType.RES_ITEM_TYPE_GOLD);
        AddItem(2, 630, 400, 90, EResItemType.RES_ITEM_TYPE_GOLD);
        AddItem(2, 3200, 700, 90, EResItemType.RES_ITEM_TYPE_GOLD);
        AddItem(2, 6600, 1200, 80, EResItemType.RES_ITEM_TYPE_GOLD);
        // AddItem does not lay out the table itself, so the new rows are positioned only by this
        // call.
        table.Reposition();
    }

    private void Update()
    {
    }
    #endregion

    public void AddItem(int id, int amount, int price, int discount, EResItemType type)
    {
        GameObject item = NGUITools.AddChild(table.gameObject, prefab_Item);

        BuyTokenListItemController controller = PrefabHelper.Find<BuyTokenListItemController>(item);

        controller.id = id;
        controller.label_Amount.text = "x " + amount;
        controller.label_Price.text = price.ToString();
        // Discount is in percent and shown in tenths: 95 gives "9.5折" and 90 gives "9折". At 100 or
        // more the badge is hidden.
        controller.label_Discount.text = (discount/10f).ToString() + "折";
        controller.sprite_Discount.gameObject.SetActive(discount < 100);
        // The icon index is childCount after this row was added, so the first row gets 1 and the
        // second gets 2, giving sprite names such as "Gold1".
        controller.SetIcon(type, table.transform.childCount);

        if (controller.lable_DeltaAmount)
        {
            controller.lable_DeltaAmount.gameObject.SetActive(false);
        }


        // The controller is looked up again from the clicked object's parent, whereas the button
        // handler below uses the captured controller.
        controller.eventListener_Item.onClick = delegate(GameObject go)
        {
            if (null != item_OnClick)
            {
                item_OnClick(go.transform.parent.GetComponentInChildren<BuyTokenListItemController>());
            }
        };

        if (controller.eventListener_Btn)
        {
            controller.eventListener_Btn.onClick = delegate(GameObject go)
                                                   {
                                                       if (null != item_OnClick && controller != null)
                                                       {
                                                           item_OnClick(controller);
                                                       }
                                                   };
        }




    }

    /// <summary>
    /// The amount label shows price*10 instead of amount, and any excess becomes the bonus label.
    /// For example, price 6 and amount 70 give "x 60" and "+10", while amount 60 leaves the bonus
    /// empty.
    /// </summary>
    public void AddItemDiamod(int id, int amount, int price, int discount, EResItemType type,string proudctID)
    {
        GameObject item = NGUITools.AddChild(table.gameObject, prefab_Item);

        BuyTokenListItemController controller = PrefabHelper.Find<BuyTokenListItemController>(item);

        controller.id = id;
        controller.label_Amount.text = "x " + price*10;
        controller.label_Price.text = price.ToString();
        controller.label_Discount.text = (discount/10f).ToString() + "折";
        controller.sprite_Discount.gameObject.SetActive(discount < 100);
        controller.SetIcon(type, table.transform.childCount);
        // The product id stays on the controller so the click handler can read it from what
        // item_OnClick receives.
        controller.m_ProductIdString =  proudctID;


        if (controller.lable_DeltaAmount)
        {
            int chayi = amount - price *10;
            if (chayi > 0)
            {
                controller.lable_DeltaAmount.text = "+"+chayi;
            }
            else
            {
                controller.lable_DeltaAmount.text = string.Empty;
            }
        }

        controller.eventListener_Item.onClick = delegate(GameObject go)
        {
            if (null != item_OnClick)
            {
                item_OnClick(go.transform.parent.GetComponentInChildren<BuyTokenListItemController>());
            }
        };

        if (controller.eventListener_Btn)
        {
            controller.eventListener_Btn.onClick = delegate(GameObject go)
                                                   {
                                                       if (null != item_OnClick && controller != null)
                                                       {
                                                           item_OnClick(controller);
                                                       }
                                                   };
        }

    }
}
