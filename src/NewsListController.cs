/*
 * Creates news rows under a table inside a scroll view and fills each one from Player data. Every
 * row is anchored to the scroll view's width, and its Listen button is routed to one delegate
 * shared by all rows.
 */
using csproto;
using UnityEngine;

public class NewsListController : ListController
{
    public delegate void ItemDelegate(NewsItemController controller);

    /// <summary>
    /// The delegate is read when a button is clicked, not when the row is built, so assigning it
    /// after rows exist still works; while it is null, clicks do nothing.
    /// </summary>
    public ItemDelegate item_Button_Listen_OnClick;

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
        // Adds 50 empty rows and marks indices 0, 3, …, 48 as new (17 rows), then lays out the
        // table and resets scrolling.
        for (int i = 0; i < 50; i++)
        {
            AddItem(new Player(), i % 3 == 0);
        }
        table.Reposition();
        scrollView.ResetPosition();
    }

    public void AddItem(Player player, bool isNew)
    {
        GameObject item = NGUITools.AddChild(table.gameObject, prefab_Item);
        UIWidget widget = item.GetComponent<UIWidget>();
        // Both edges follow the scroll view with a 2 px inset each, so a 300-wide view gives a
        // 296-wide row.
        widget.leftAnchor.target = scrollView.transform;
        widget.leftAnchor.absolute = 2;
        widget.rightAnchor.target = scrollView.transform;
        widget.rightAnchor.absolute = -2;
        widget.ResetAnchors();
        SetItem(item, player, isNew);
    }

    void SetItem(GameObject item, Player player, bool isNew)
    {
        NewsItemController controller = PrefabHelper.Find<NewsItemController>(item);

        Song song = CGameRoot.GetGameSystem<SongSys>().Find(player.lastSongResID);

        controller.id = player.id;
        controller.label_Level.text = "Lv " + player.level;
        // A last-song ID that SongSys cannot find is shown as a dash placeholder.
        controller.label_SongName.text = song == null ? " - " : song.songName;
        controller.sprite_New.enabled = isNew;

        PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, player, controller.label_Name, controller.texture_Profile, controller.headCtrl);

        EventDelegate.Add(controller.button_Listen.onClick, () =>
        {
            if (item_Button_Listen_OnClick != null)
                item_Button_Listen_OnClick(controller);
        });
    }
}
