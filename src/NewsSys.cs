/*
 * Runs a news panel that lists players with recent songs under recommended, game-friend,
 * platform-friend and nearby tabs. Show builds the panel from a prefab once and wires its buttons,
 * toggles and list items, and Hide unwires them and destroys it. Network handlers write song,
 * level and gender data onto the shared Player objects held by PlayerSys and refresh the
 * recommended list. A RecentVisitRecord saved to an XML file remembers when each player was last
 * viewed, which decides both the per-item new marker and the main-page badge. Game state changes
 * close the panel when leaving the main page and reopen it on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class NewsSys : CGameSystem
{
  public const string cUIPerfabPath = "UI/News/News";

  public NewsController mUICtrl;
  public GameObject root;
  /// <summary>
  /// Set when a state change, not the user, closed the panel, so returning to the main page reopens
  /// it; the close button and mask clear it.
  /// </summary>
  private bool isClosedBySwitchState = false;

  /// <summary>
  /// Recommended players from the last server push, newest song first; it persists across Hide so
  /// reopening skips the request.
  /// </summary>
  private readonly List<Player> recommendPlayers = new List<Player>();

  private RecentVisitRecord recentVisitRecord = new RecentVisitRecord();

  public override SEventData[] GetEventMap()
  {
    return new SEventData[]{
            new SEventData(csproto.csprotoMacros.CS_RES_GET_STRANGER_INFO,OnNetResponse_GetStrangerInfo),//好友推荐，现在关注服务器改了关注列表中下发了最近演唱，故不会再调用该接口
            new SEventData(csproto.csprotoMacros.CS_RES_GET_FRIEND_GAMEINFO, OnNetResponse_GetFriendGameinfo),//获取关注玩家的演唱信息
            new SEventData(csproto.csprotoMacros.CS_RES_HOMEPAGE_GET_FOLLOWING_DETAIL, OnNetResponse_GetFollowingDetail),//获取关注详情
            new SEventData(csproto.csprotoMacros.CS_RES_NOTIFY_STRANGER_LIST, OnNetNotify_StrangerInfo),//系统推给我的
        };
  }

  /// <summary>
  /// Loads the visit record before subscribing, so visits recorded on later state changes update
  /// the saved list rather than an empty one.
  /// </summary>
  public override bool SysEnter()
  {
    recentVisitRecord.Load();
    CGameRoot.OnPreStateChange += NewsSys_CGameRoot_OnPreStateChange;
    CGameRoot.OnPostStateChange += NewsSys_CGameRoot_OnPostStateChange;
    return true;
  }

  public override IEnumerator SysEnterCo()
  {
    yield return null;
  }

  public override void SysLeave()
  {
    CGameRoot.OnPreStateChange -= NewsSys_CGameRoot_OnPreStateChange;
    CGameRoot.OnPostStateChange -= NewsSys_CGameRoot_OnPostStateChange;
  }

  /// <summary>
  /// Requests recommendations only when none are cached; the reply arrives later through the event
  /// map and fills the list then.
  /// </summary>
  public IEnumerator Show()
  {
    yield return StartCoroutine(InitUI());

    if (recommendPlayers.Count == 0)
    {
      SendRequest_GetStrangerInfo();
    }
  }

  IEnumerator InitUI()
  {
    // A live root means the panel is already built, so the handlers are not wired a second time.
    if (root != null)
    {
      yield break;
    }

    GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
    root = GameObject.Instantiate(prefab) as GameObject;
    mUICtrl = root.GetComponentInChildren<NewsController>();

    NGUITools.BringForward(root);

    mUICtrl.label_PlatformFriend.text = CGameRoot.GetGameSystem<CLoginSys>().IsWeiXin ? "微信好友" : "QQ好友";

    EventDelegate.Add(mUICtrl.button_Close.onClick, NewsController_Button_Close_OnClick);
    EventDelegate.Add(mUICtrl.button_Refresh.onClick, NewsController_Button_Refresh_OnClick);

    EventDelegate.Add(mUICtrl.toggle_Recommond.onChange, NewsController_Toggle_Recommond_OnChange);
    EventDelegate.Add(mUICtrl.toggle_GameFriend.onChange, NewsController_Toggle_GameFriend_OnChange);
    EventDelegate.Add(mUICtrl.toggle_PlatformFriend.onChange, NewsController_Toggle_PlatformFriend_OnChange);
    EventDelegate.Add(mUICtrl.toggle_LBS.onChange, NewsController_Toggle_LBS_OnChange);

    mUICtrl.eventlistener_Mask.onClick += NewsController_Eventlistener_Mask_OnClick;

    mUICtrl.listContrller_GameFriend.item_Button_Listen_OnClick += NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_LBS.item_Button_Listen_OnClick += NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_PlatformFriend.item_Button_Listen_OnClick += NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_Recommond.item_Button_Listen_OnClick += NewsListController_Item_Button_Listen_OnClick;
    yield return null;
  }

  /// <summary>
  /// Unwires every handler that InitUI added, then destroys the panel and clears root so the next
  /// Show rebuilds it from the prefab.
  /// </summary>
  public void Hide()
  {
    if(mUICtrl == null)
    {
            return;
    }

    EventDelegate.Remove(mUICtrl.button_Close.onClick, NewsController_Button_Close_OnClick);
    EventDelegate.Remove(mUICtrl.button_Refresh.onClick, NewsController_Button_Refresh_OnClick);

    EventDelegate.Remove(mUICtrl.toggle_Recommond.onChange, NewsController_Toggle_Recommond_OnChange);
    EventDelegate.Remove(mUICtrl.toggle_GameFriend.onChange, NewsController_Toggle_GameFriend_OnChange);
    EventDelegate.Remove(mUICtrl.toggle_PlatformFriend.onChange, NewsController_Toggle_PlatformFriend_OnChange);
    EventDelegate.Remove(mUICtrl.toggle_LBS.onChange, NewsController_Toggle_LBS_OnChange);

    mUICtrl.eventlistener_Mask.onClick -= NewsController_Eventlistener_Mask_OnClick;

    mUICtrl.listContrller_GameFriend.item_Button_Listen_OnClick -= NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_LBS.item_Button_Listen_OnClick -= NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_PlatformFriend.item_Button_Listen_OnClick -= NewsListController_Item_Button_Listen_OnClick;
    mUICtrl.listContrller_Recommond.item_Button_Listen_OnClick -= NewsListController_Item_Button_Listen_OnClick;

    if (mUICtrl != null)
    {
      mUICtrl.ReleaseTexture();
      UnityEngine.Object.Destroy(root);
      root = null;
    }
    // Run after Destroy so the panel's released textures are no longer referenced and can be
    // freed.
    Resources.UnloadUnusedAssets();
  }

  void NewsSys_CGameRoot_OnPreStateChange(EStateType newState, EStateType oldState)
  {
    // Leaving the main page is checked first; closing here sets the flag, and entering the main
    // page later with the flag set reopens the panel.
    if (oldState == EStateType.MainPage)
    {
      if (mUICtrl == null)
      {
                return;
      }

            isClosedBySwitchState = true;
      Hide();
    }
    else if (newState == EStateType.MainPage && isClosedBySwitchState)
    {
      StartCoroutine(Show());
    }
  }

  /// <summary>
  /// Entering a player's profile or a composition view counts as visiting that player, so songs up
  /// to now are no longer marked new.
  /// </summary>
  void NewsSys_CGameRoot_OnPostStateChange(EStateType newState, EStateType oldState)
  {
    if (newState == EStateType.PlayerInfo)
    {
      recentVisitRecord.Add(CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer.id, GameTime.Now);
    }
    else if (newState == EStateType.CompositionInfo)
    {
      recentVisitRecord.Add(CGameRoot.GetGameSystem<CompositionInfoSys>().GetCurSingerID(), GameTime.Now);
    }
  }

  private void NewsController_Button_Close_OnClick() 
  {
    isClosedBySwitchState = false;
    Hide();
  }

  private void NewsController_Eventlistener_Mask_OnClick(GameObject go)
  {
    isClosedBySwitchState = false;
    Hide();
  }

  private void NewsController_Button_Refresh_OnClick() 
  {
    SendRequest_GetStrangerInfo();
  }

  private void NewsController_Toggle_Recommond_OnChange()
  {
    if (!UIToggle.current.value)
    {
            return;
    }

    // The list is filled once per panel instance; later selections reuse the items already built.
    if (mUICtrl.listContrller_Recommond.ItemCount > 0)
    {
      return;
    }

    SetRecommendPlayers();
  }

  private void NewsController_Toggle_GameFriend_OnChange()
  {
    if (!UIToggle.current.value)
    {
            return;
    }

    // Uses the fans list, sorted by PlayerSys.SortBySong, and builds it only on the first
    // selection; the tips label then shows how many rows the table holds.
    if (mUICtrl.listContrller_GameFriend.ItemCount == 0)
    {
      SetPlayers(mUICtrl.listContrller_GameFriend, CGameRoot.GetGameSystem<PlayerSys>().SortBySong(CGameRoot.GetGameSystem<PlayerSys>().fans));
    }
    mUICtrl.label_Tips.text = "[FF9100]当前有动态的好友：[-]"+mUICtrl.listContrller_GameFriend.table.transform.childCount.ToString()+"个";
  }

  private void NewsController_Toggle_PlatformFriend_OnChange()
  {
    if (!UIToggle.current.value)
    {
            return;
    }

    if (mUICtrl.listContrller_PlatformFriend.ItemCount == 0)
    {
      SetPlayers(mUICtrl.listContrller_PlatformFriend, CGameRoot.GetGameSystem<PlayerSys>().SortBySong(CGameRoot.GetGameSystem<PlayerSys>().friends));
    }
    mUICtrl.label_Tips.text = "[FF9100]当前有动态的好友：[-]" + mUICtrl.listContrller_PlatformFriend.table.transform.childCount.ToString() + "个";
  }

  private void NewsController_Toggle_LBS_OnChange()
  {
    if (!UIToggle.current.value)
    {
            return;
    }

    if (mUICtrl.listContrller_LBS.ItemCount > 0)
    {
      return;
    }
  }

  /// <summary>
  /// Resolves the item's player through PlayerSys and opens the composition view for that player's
  /// last song.
  /// </summary>
  private void NewsListController_Item_Button_Listen_OnClick(NewsItemController controller)
  {
    var player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(controller.id);
    CGameRoot.GetGameSystem<CompositionInfoSys>().ShowCompositionInfo(player.id, (int)player.level, player.lastSongGID);
  }

  public void SendRequest_GetStrangerInfo()
  {
    var reqBody = new csproto.CSMsgReqBody();
    reqBody.construct(csproto.csprotoMacros.CS_REQ_GET_STRANGER_INFO);
    CGameRoot.GetGameSystem<CNetSys>().SendMsg(reqBody, csproto.csprotoMacros.CS_REQ_GET_STRANGER_INFO);
  }

  //服务器主动推送的系统推荐好友，cmd:52058
  bool OnNetNotify_StrangerInfo(IEvent evt)
  {
    // Rebuilds the recommended list from the push: entries with song resource id 0 are skipped,
    // and the others have their song fields copied onto the shared Player objects.
    var netEvent = evt as CNetSysEvent;
    var body = netEvent.mMsg.stBody.stNotifyStrangerInfo;
    if (body.iPlayerNum == 0)
    {
      return false;
    }

    var playerSys = CGameRoot.GetGameSystem<PlayerSys>();
    recommendPlayers.Clear();
    for (int i = 0; i < body.iPlayerNum; ++i)
    {
      if (body.astStrangerInfo[i].iSongResID == 0)
      {
        continue;
      }
      var player = playerSys.GetPlayer(body.astStrangerInfo[i].ullPlayerGID);
      player.lastSongResID = (uint)body.astStrangerInfo[i].iSongResID;
      player.lastSongGID = body.astStrangerInfo[i].ullSongGID;
      player.lastSongTime = body.astStrangerInfo[i].dwSongTime;
      recommendPlayers.Add(player);
    }

    // Comparing y with x sorts descending, so a song time of 200 comes before 150.
    recommendPlayers.Sort((x, y) => y.lastSongTime.CompareTo(x.lastSongTime));
    SetRecommendPlayers();
    return false;
  }

  bool OnNetResponse_GetStrangerInfo(IEvent evt)
  {
    // Fills level and gender on the same Player objects the push uses; the list appears once both
    // replies have supplied their fields.
    var netEvent = evt as CNetSysEvent;
    var body = netEvent.mMsg.stBody.stGetStrangerInfo;
    Debug.Log("NetResponse_SystemRecommendFriend：" + netEvent.mMsg.stBody.stGetStrangerInfo.iPlayerNum);

    if (body.iPlayerNum == 0)
    {
      return false;
    }

    var playerSys = CGameRoot.GetGameSystem<PlayerSys>();
    for (int i = 0; i < body.iPlayerNum; ++i)
    {
      var player = playerSys.GetPlayer(body.astStrangerSnap[i].ullPlayerGID);
      player.level = body.astStrangerSnap[i].wLevel;
      // A gender byte of 1 maps to 1 and any other value maps to 2, so 0 becomes 2.
      player.sex = (CommonEnum.Sex)(body.astStrangerSnap[i].chGender == 1 ? 1 : 2);
    }

    SetRecommendPlayers();
    return false;
  }

  bool OnNetResponse_GetFriendGameinfo(IEvent evt)
  {
    // Both follow-list replies refresh the main-page badge, since they may have changed the
    // friends' last song times.
    CGameRoot.GetGameSystem<CMainPageSys>().SetNewsBadge(HasNews());
    return false;
  }

  bool OnNetResponse_GetFollowingDetail(IEvent evt)
  {
    CGameRoot.GetGameSystem<CMainPageSys>().SetNewsBadge(HasNews());
    return false;
  }

  /// <summary>
  /// Clears the list, then adds each player in the given order, with the new marker taken from the
  /// visit record, and resets the scroll position afterward.
  /// </summary>
  public void SetPlayers(NewsListController controller, List<Player> players)
  {
    UIAssist.ClearList(controller.scrollView, controller.table);
    foreach (var player in players)
    {
      controller.AddItem(player, recentVisitRecord.IsNew(player.id, player.lastSongTime));
      controller.table.repositionNow = true;
    }
    StartCoroutine(UIListAssist.ResetPosition(controller.scrollView));//重新设置位置
  }

  private void SetRecommendPlayers()
  {
    if (mUICtrl == null)
    {
            return;
    }

    if (recommendPlayers.Count == 0)
    {
      return;
    }

    // Any player still missing level, gender or song ids stops the whole render, so nothing is
    // shown until every entry is complete.
    foreach (var player in recommendPlayers)
    {
      if (player.level == 0 || player.sex == 0)
      {
                return;
      }

            if (player.lastSongGID == 0 || player.lastSongResID == 0)
      {
                return;
      }
    }

    SetPlayers(mUICtrl.listContrller_Recommond, recommendPlayers);
  }

  /// <summary>
  /// Uses |= rather than returning early, so every fan and friend is checked; one new song anywhere
  /// turns the badge on.
  /// </summary>
  public bool HasNews()
  {
    bool hasNew = false;
    foreach (var player in CGameRoot.GetGameSystem<PlayerSys>().fans)
    {
      hasNew |= recentVisitRecord.IsNew(player.id, player.lastSongTime);
    }

    foreach (var player in CGameRoot.GetGameSystem<PlayerSys>().friends)
    {
      hasNew |= recentVisitRecord.IsNew(player.id, player.lastSongTime);
    }

    return hasNew;
  }

  /// <summary>
  /// Keeps one visit time per player id and writes the whole list to the XML file after each
  /// change.
  /// </summary>
  private class RecentVisitRecord
  {
    private List<KeyValuePair<ulong, DateTime>> record = new List<KeyValuePair<ulong, DateTime>>();

    private string Path { get { return Application.persistentDataPath + "/RecentVisitRecord.xml"; } }

    public void Load()
    {
      // A missing or unreadable file yields null, which is replaced by an empty list so lookups
      // never fail.
      record = XMLHelper.DeSerializerObject(Path, typeof(List<KeyValuePair<ulong, DateTime>>)) as List<KeyValuePair<ulong, DateTime>>;
      if (record == null)
      {
        record = new List<KeyValuePair<ulong, DateTime>>();
      }
    }

    public void Save()
    {
      XMLHelper.SerializerObject(Path, record);
    }

    /// <summary>
    /// Songs more than seven whole days old are never new: an age of 8 days gives Days = 8 and
    /// returns false, while 7 days and 23 hours gives Days = 7 and goes on to the visit check.
    /// </summary>
    public bool IsNew(ulong id, uint time)
    {
      var newTime = CUtility.ServerTimeToLocalTime(time);
      if ((GameTime.Now - newTime).Days > 7)
      {
        return false;
      }
      
      // With no entry, Find returns the default pair whose Value is DateTime.MinValue, so any song
      // within the window counts as new.
      var old = record.Find(p => p.Key == id);
      return old.Value < newTime;
    }

    /// <summary>
    /// Removes any existing entry for the id before appending the new time, then saves at once, so
    /// each visit costs one file write.
    /// </summary>
    public void Add(ulong id, DateTime date) {
      var old = record.Find(p => p.Key == id);
      record.Remove(old);
      record.Add(new KeyValuePair<ulong, DateTime>(id, date));
      Save();
    }

  }
}
