/*
 * UI enums for message boxes, icon pools, token purchases, item and page kinds and player info
 * pages, plus drag and selection callback interfaces.
 */
using UnityEngine;

public enum EMsgBoxBtnType
{
    Yes = 0,
    No,
    Close,
}

public enum EMsgBoxType
{
    OK = 0,
    OKCancel,
    OKCancelClose,
}

public enum EIconPoolType
{
    SelectSong = 0,
    Floor,
    MainPage,
    Shop,
    Summarize,
    SelectFriend,
    Loading,
    PlayerInfo,
    Share,
    TopBar,
    Rank,
    CompositionInfo,
    SongDetail,
    RoomSummarize,
    RoomSelectSong,
    SoundPlay,
    Noble,
    Noble_LevelUpTip,
    Mail,
    TaskMain,
    Task,
    Bag,
    /// <summary>
    /// Count is 22, one past Bag at 21, which is the number of pool kinds.
    /// </summary>
    Count,
}

public enum ETokenType
{
    BuyGold = 0,
    BuyDiamond,
    BuyEnergy,
}

public enum ItemType
{
    None = 0,
    Props,
    Clothing,
}

public enum PageType
{
    /// <summary>
    /// None at 0 is the default page.
    /// </summary>
    None = 0,
    Bag,
    Shop,
    ShopCart,
}

public enum PlayerInfoPageType
{
    PAGE_NONE = 0,
    PAGE_PERSONAL,
    PAGE_SONGINFO_MY_LOCAL,
    PAGE_SONGINFO_MY_UPLOAD,
    PAGE_SONGINFO_OTHER,
    PAGE_GIFT,
    PAGE_FANS,
    PAGE_ATTRIBUTE,
    PAGE_PARTY,
    PAGE_ATTENTION,
    PAGE_SOCIAL,
}

public interface IDargCallback
{
    void OnDrag(Vector2 delta);
}

public interface IShopNodeUICtrl
{
    void SetSelected(bool bSelected);
}
