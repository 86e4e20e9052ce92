/// <summary>
/// Holds the inspector references for the social panel: a close button and mask, a tips label and
/// sprite, and four tabs, each with a toggle and a SocialListController. It defines no behavior.
/// </summary>
public class SocialController : CBaseUICtrl
{
    //Tab
    public UIButton button_Close;

    public UIEventListener eventlistener_Mask;

    //Tips
    public UILabel label_Tips;

    public UISprite sprite_Tips;

    //Content

    public UIToggle toggle_RecentPlayer;

    public UIToggle toggle_GameFriend;

    public UIToggle toggle_PlatformFriend;

    public UIToggle toggle_LBS;

    public UILabel label_PlatformFriend;//浸游圈

    public SocialListController listContrller_RecentPlayer;

    public SocialListController listContrller_GameFriend;

    public SocialListController listContrller_PlatformFriend;

    public SocialListController listContrller_LBS;
}
