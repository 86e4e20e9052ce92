/*
 * Holds inspector-assigned references for a news panel with four tabbed lists and for a single
 * news row. On Awake the row finds its head control inside the profile object and takes that
 * control's icon texture as its profile texture.
 */
using System;
using csproto;
using UnityEngine;

public class NewsController : CBaseUICtrl
{
	// Ui
	public UIButton button_Close;
	public UIButton button_Refresh;
	public UIEventListener eventlistener_Mask;
	public UILabel label_Tips;
	public UISprite sprite_Tips;

	public UIToggle toggle_Recommond;
	public UIToggle toggle_GameFriend;
	public UIToggle toggle_PlatformFriend;
	public UIToggle toggle_LBS;

	public UILabel label_PlatformFriend;

	public NewsListController listContrller_Recommond;
	public NewsListController listContrller_GameFriend;
	public NewsListController listContrller_PlatformFriend;
	public NewsListController listContrller_LBS;
}

public class NewsItemController : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so it is only filled at runtime, by NewsListController.SetItem.
    /// </summary>
    [NonSerialized]
    public ulong id;
    public UILabel label_Name;
    public UILabel label_SongName;
    public UILabel label_Level;
    public UISprite sprite_New;
    public UITexture texture_Profile;
    public HeadCtrl headCtrl;
    public GameObject profile;
    public UIButton button_Listen;

    void Awake()
    {
        // Overwrites any inspector values for headCtrl and texture_Profile, so profile must
        // contain a HeadCtrl or the next line throws.
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
        texture_Profile = headCtrl.m_Txt_Icon;
    }
}
