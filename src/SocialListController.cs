/*
 * Builds social list rows from prefab_Item under table, stretches each one to the scroll view's
 * width, and fills it from a Player and a love-point state. A click on a row's love-point button
 * is forwarded to item_Button_LovePoint_OnClick with that row's controller. Test adds 50
 * placeholder players, then repositions the table and resets the scroll view.
 */
using UnityEngine;


public class SocialListController : ListController
{
    public enum LovePointState
    {
        None,

        CanSend,

        Sent
    }

    public delegate void ItemDelegate(SocialItemController controller);

    public ItemDelegate item_Button_LovePoint_OnClick;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Test()
    {
        //第一页
        for (int i = 0; i < 50; i++)
        {
            AddItem(new Player(), LovePointState.CanSend);
        }

        table.Reposition();
        scrollView.ResetPosition();
    }

    public void AddItem(Player player, LovePointState state)
    {
        GameObject item = NGUITools.AddChild(table.gameObject, prefab_Item);

        UIWidget widget = item.GetComponent<UIWidget>();

        widget.leftAnchor.target = scrollView.transform;

        // The positive left offset and negative right offset both pull the edges inward;
        // ResetAnchors then applies them.
        widget.leftAnchor.absolute = 2;//左右间距为2

        widget.rightAnchor.target = scrollView.transform;

        widget.rightAnchor.absolute = -2;

        widget.ResetAnchors();

        SetItem(item, player, state);
    }

    void SetItem(GameObject item, Player player, LovePointState state)
    {
        SocialItemController controller = PrefabHelper.Find<SocialItemController>(item);

        controller.id = player.id;

        controller.label_Level.text = "Lv " + player.level;

        //好友
        NGUITools.SetActive(controller.button_LovePoint.gameObject, state != LovePointState.None);

        // None hides the button, CanSend enables it with the normal icon, and Sent shows it
        // disabled with the disabled icon.
        controller.button_LovePoint.isEnabled = state == LovePointState.CanSend;

        controller.sprite_LovePoint.spriteName = state == LovePointState.CanSend ? "Icon_LovePoint_Normal" : "Icon_LovePoint_Disabled";

        PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, player, controller.label_Name, controller.texture_Profile, controller.headCtrl);

        //Event
        EventDelegate.Add(controller.button_LovePoint.onClick, delegate()
        {
            // The delegate field is read when the button is clicked, so a handler assigned after
            // the row is added is still called.
            if (item_Button_LovePoint_OnClick != null)
            {
                item_Button_LovePoint_OnClick(controller);
            }

        });
    }
}
