/*
 * Rank list that makes one SongRankItemController row per player under its table, stretches it to
 * the scroll view's width, fills its score, rank, name and icon, and forwards row clicks to
 * item_OnClick.
 */
using UnityEngine;

public class SongRankListController : ListController {

    public delegate void ItemDelegate (SongRankItemController controller);

    public ItemDelegate item_OnClick;

    protected override void Start ()  {
        base.Start ();
    }

    /// <summary>
    /// Fills the list with ten random simulated players sharing one fixed score, marks the fourth
    /// (i == 3) as the local player, then lays the table out at once.
    /// </summary>
    public void Test () {
        UIAssist.ClearList (scrollView, table);
        for (int i = 0; i < 10; i++) {
            var p = SimulatePlayerDB.GetRandomPlayer ();
            var player = new Player ();
            player.name = p.Name;
            player.level = (TssSdtInt)p.Level;
            AddItem (player, 123123123, i == 3);
        }
        table.Reposition ();
    }

    /// <summary>
    /// Only flags the table for repositioning rather than laying it out now, so several rows added
    /// together share one layout pass.
    /// </summary>
    public void AddItem (Player player, int score, bool isSelf) {
        var item = NGUITools.AddChild (table.gameObject, prefab_Item);
        // Modify Anchors
        var uiWidget = item.GetComponent<UIWidget> ();
        // Left and right anchors sit 2 units inside the scroll view on each side and are refreshed
        // when the row is enabled.
        uiWidget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        uiWidget.leftAnchor.target = scrollView.transform;
        uiWidget.leftAnchor.absolute = 2;
        uiWidget.rightAnchor.target = scrollView.transform;
        uiWidget.rightAnchor.absolute = -2;
        uiWidget.ResetAnchors ();
        // Set item
        SetItem (item, player, score, isSelf);
        // Refresh
        table.repositionNow = true;
    }

	void SetItem (GameObject item, Player player, int score, bool isSelf) {
        var controller = PrefabHelper.Find<SongRankItemController> (item);
		controller.id = player.id;
        // Set Score
        controller.label_Score.text = score.ToString ();
        controller.button_Background.normalSprite = controller.button_Background.hoverSprite = isSelf ? "listBG_self" : "listBG_normal";
        // Set Profile: Rank, Name, Texture
        UIListAssist.SetRank (controller.sprite_Rank, controller.label_Rank, ItemCount);
        PlayerPlatformInfo.Instance.Set (EIconPoolType.Rank, player, controller.label_Name, controller.texture_Profile,controller.headCtrl);
        // The handler reads item_OnClick at click time, so subscribers attached after the row was
        // made still get the click.
        EventDelegate.Add (controller.button_Background.onClick, () => {
            if (item_OnClick != null) {
                item_OnClick (controller);
            }
        });
    }
}
