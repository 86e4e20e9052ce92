/*
 * Drives the social screens end to end through the UI. Each test opens a GameRun with a named
 * reply set inside a using block, so the run is disposed when the test ends. It then taps controls
 * through PlayerHost, waits with FramesUntil, and checks labels, list rows and the requests the
 * stub server received. GameRun.Rows joins the named labels of each row with a space, so an
 * expected row is a name in NGUI color tags followed by, for example, its level.
 * ToFirstFriendsPage is the shared way in for the personal page, follow, gift and chat tests, and
 * every caller runs it under the friends replies.
 */
using csproto;
using UnityEngine;
using Xunit;

// The social jobs from the main page: the social panel, the news feed, the leaderboards, a player's
// personal page with follow and gifts, and the private chat with its message box.
public class SocialTests
{
	// From the start through the social panel's platform friends to the first one's personal page.
	static void ToFirstFriendsPage()
	{
		GameRun.ToMainPage();
		// The friend lists come with the login; their names are asked for once they are in.
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_PLATFORM_INFO), 300));
		// Opening the panel starts the platform friend tab; the toggle tap is retried inside
		// FramesUntil because Tap returns false until the toggle can take it.
		Assert.True(PlayerHost.Tap("button_Social"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("toggle_PlatformFriend"), 100));
		// Waiting for a known name makes sure the table has rows before GetChild(0) is read on the
		// next line.
		Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(Platform, "label_Name").Contains("[FFFFFF]Amy[-]"), 300));
		// The button path is relative to a row, so the row is found first and the tap goes
		// straight to UICamera rather than through PlayerHost.Tap by name.
		Assert.True(UICamera.Tap(PlayerHost.FindActive(Platform).transform.GetChild(0).Find("profile/button_Profile").gameObject));
		// The personal page is recognised by its name label showing the tapped friend.
		Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_nameLabel") == "[FFFFFF]Amy[-]", 300));
	}

	/// <summary>
	/// Path of the platform friend table, shared by the helper and the tests that read or tap its
	/// rows.
	/// </summary>
	const string Platform = "listContrller_PlatformFriend/scrollView/table";

	[Fact]
	public void SocialPanelListsFriendsWithLevelsAndGivesALovePointToTheOneDue()
	{
		using (new GameRun("friends"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_PLATFORM_INFO), 300));
			Assert.True(PlayerHost.Tap("button_Social"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("toggle_PlatformFriend"), 100));
			// The test waits for the second friend's row, so the whole list is in place before the
			// exact order below is checked.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(Platform, "label_Name", "label_Level").Contains("[FFFFFF]Bob[-] Lv 9"), 300));
			Assert.Equal(new[] { "[FFFFFF]Amy[-] Lv 5", "[FFFFFF]Bob[-] Lv 9" }, GameRun.Rows(Platform, "label_Name", "label_Level"));
			// The tip carries the number of platform friends listed, 2 here.
			Assert.Equal("[FF9100]当前好友数量：[-]2个", GameRun.Label("label_Tips"));
			Transform table = PlayerHost.FindActive(Platform).transform;
			// The second row's love point button starts disabled, and the first row is the one
			// still due a love point.
			Assert.False(table.GetChild(1).Find("button_LovePoint").GetComponent<UIButton>().isEnabled);

			Assert.True(UICamera.Tap(table.GetChild(0).Find("button_LovePoint").gameObject));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "成功送出爱心", 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_GIVE_FRIEND_LOVEPOINT), 100));
			// After sending, the first row's button is disabled as well, and its sprite swaps to
			// the disabled icon.
			Assert.False(table.GetChild(0).Find("button_LovePoint").GetComponent<UIButton>().isEnabled);
			Assert.Equal("Icon_LovePoint_Disabled", table.GetChild(0).Find("button_LovePoint").GetComponent<UISprite>().spriteName);
			// GameRun.Logged returns the line with this prefix that is logged while the OK tap
			// runs, and that line must name the friend's openid.
			Assert.StartsWith("SendToGameFriend openId=amy-openid ", GameRun.Logged("SendToGameFriend ", () => Assert.True(PlayerHost.Tap("button_OK"))));
			// The account openid request is expected to have been sent by the time the send to the
			// game friend is logged.
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_ACCOUNT_OPENID));

			Assert.True(PlayerHost.Tap("toggle_GameFriend"));
			// The game friend tab rewrites the same tip with its own count, 1 here.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Tips") == "[FF9100]当前好友数量：[-]1个", 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows("listContrller_GameFriend/scrollView/table", "label_Name", "label_Level").Contains("[FFFFFF]Cat[-] Lv 3"), 300));
			// The platform table no longer yields any rows once the other tab is shown.
			Assert.Empty(GameRun.Rows(Platform, "label_Name"));
		}
	}

	[Fact]
	public void TheTickerOpensTheNewsFeedOfRecommendedPlayersWithASongNewestFirst()
	{
		using (new GameRun("news"))
		{
			const string recommended = "listContrller_Recommond/scrollView/table";
			GameRun.ToMainPage();
			// The ticker on the main page shows the news of a friend's new song before it is
			// tapped.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "您的好友[D2AA03]Amy[-]发布了新歌[D2AA03]晴天[-]快去听一听！", 300));
			Assert.True(PlayerHost.Tap("NoticeCLickEventListener"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(recommended, "label_Name").Contains("[FFFFFF]Dan[-]"), 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_STRANGER_INFO));
			// The newer post comes before the older one, and each row adds the level and the song
			// name to the player's name.
			Assert.Equal(new[] { "[FFFFFF]Eve[-] Lv 4 晴天", "[FFFFFF]Dan[-] Lv 11 小星星" }, GameRun.Rows(recommended, "label_Name", "label_Level", "label_SongName"));
		}
	}

	[Fact]
	public void LeaderboardsShowRowsAndTheOwnRankPerTabAndGoBack()
	{
		using (GameRun run = new GameRun("rank"))
		{
			const string rows = "mRankListController/scrollView/table";
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Rank"));
			// The player's own rank, 2 here, is what the leaderboard shows once its replies
			// arrive.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mRankListController/label_Rank") == "2", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_SONG_SIMPLE_INFO_LIST));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(rows, "label_Name").Contains("[FFFFFF]Eve[-]"), 300));
			Assert.Equal(new[] { "[FFFFFF]Dan[-] 《小星星》", "[FFFFFF]Singer[-] 《晴天》", "[FFFFFF]Eve[-] 《小星星》" }, GameRun.Rows(rows, "label_Name", "label_SongName"));
			// Item1 is the second row, which matches own rank 2 and so has the self background;
			// this row belongs to the player.
			Assert.Equal("listBG_self", PlayerHost.FindActive(rows + "/Item1/imageButton_Background").GetComponent<UISprite>().spriteName);
			Assert.Equal("300", GameRun.Label(rows + "/Item2/label_Score"));
			// The own score label, 600, matches the score on the player's own row.
			Assert.Equal("600", GameRun.Label("mRankListController/label_Score"));

			// The wealth replies are set before the tab is tapped, so the request sent by the tap
			// is answered from them.
			run.Replies("rank/wealth");
			Assert.True(PlayerHost.Tap("toggle_Wealth"));
			// On the wealth tab, label_SongName holds the player's name and label_Score holds the
			// wealth, as the next check shows.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(rows, "label_SongName").Count == 2, 300));
			Assert.Equal(new[] { "[FFFFFF]Eve[-] 8000", "[FFFFFF]Dan[-] 3000" }, GameRun.Rows(rows, "label_SongName", "label_Score"));
			// An own rank outside the top 100 is shown as text instead of a number.
			Assert.Equal("100名以外", GameRun.Label("mRankListController/label_Rank"));
			Assert.Equal("100", GameRun.Label("mRankListController/label_Score"));
			Assert.Equal("caifutitle", PlayerHost.FindActive("sprite_Title").GetComponent<UISprite>().spriteName);

			Assert.True(PlayerHost.Tap("toggle_Pop"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_RankType") == "人气", 100));
			// Only the popularity tab shows the month selection.
			Assert.NotNull(PlayerHost.FindActive("widget_PopSelect/toggle_PopMonth"));

			Assert.True(PlayerHost.Tap("button_Back"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 300));
		}
	}

	[Fact]
	public void TheWealthFriendListLeavesTheSongRowsAsTheyWere()
	{
		using (GameRun run = new GameRun("rank"))
		{
			const string rows = "mRankListController/scrollView/table";
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Rank"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(rows, "label_Name").Contains("[FFFFFF]Eve[-]"), 300));
			run.Replies("rank/wealth");
			Assert.True(PlayerHost.Tap("toggle_Wealth"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(rows, "label_SongName").Count == 2, 300));
			Assert.True(PlayerHost.Tap("toggle_Friend"));
			// The friend tab is given ten frames before the toggles go back to the global song
			// list.
			PlayerHost.Frames(10);
			Assert.True(PlayerHost.Tap("toggle_Global"));
			Assert.True(PlayerHost.Tap("toggle_Song"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows(rows, "label_SongName").Count == 3, 300));
			// The song rows come back with their own names and scores, unchanged by the wealth and
			// friend tabs that came in between.
			Assert.Equal(new[] { "[FFFFFF]Dan[-] 900", "[FFFFFF]Singer[-] 600", "[FFFFFF]Eve[-] 300" }, GameRun.Rows(rows, "label_Name", "label_Score"));
		}
	}

	[Fact]
	public void PersonalPageShowsAFriendsCountsAndTopFansAndOnesOwnPageAsksForItsGifts()
	{
		using (new GameRun("friends"))
		{
			ToFirstFriendsPage();
			Assert.Equal("LV5", GameRun.Label("m_levelLabel"));
			// The fans count is filled after the page opens, so the test waits for it while the
			// level is already set.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_fansLabel") == "12", 100));
			Assert.Equal("3", GameRun.Label("m_attentionNumberLabel"));
			Assert.Equal("加好友", GameRun.Label("m_attentionLabel"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_head_small_2") != null, 100));
			Assert.Equal("Gold", PlayerHost.FindActive("m_fansRankSprite1").GetComponent<UISprite>().spriteName);
			// Exactly two top fans are shown: a second head is present, no third, and the first
			// has the gold rank sprite.
			Assert.Null(PlayerHost.FindActive("m_head_small_3"));
			Assert.True(PlayerHost.Tap("m_fansEL1"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_nameLabel") == "[FFFFFF]Eve[-]", 300));
			// Another player's page does not ask for gifts; only the player's own page does, as
			// checked further down.
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_PLAYER_GIFTS));

			// Return walks back one page at a time: first to the friend's page, then to the main
			// page.
			Assert.True(PlayerHost.Tap("m_returnBtn"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_nameLabel") == "[FFFFFF]Amy[-]", 300));
			Assert.True(PlayerHost.Tap("m_returnBtn"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 300));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("profile/button_Profile"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_PLAYER_GIFTS), 300));
			Assert.Equal("[FFFFFF]Singer[-]", GameRun.Label("m_nameLabel"));
			// The player's own page hides the follow button.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_attentionEL") == null, 100));
		}
	}

	[Fact]
	public void FollowThenUnfollowTurnsTheLabelAndAFullFollowListShowsItsTip()
	{
		using (GameRun run = new GameRun("friends"))
		{
			ToFirstFriendsPage();
			Assert.True(PlayerHost.Tap("m_attentionEL"));
			// One follow button both follows and unfollows, and its label shows which state the
			// player is in.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_attentionLabel") == "已是好友", 100));
			Assert.True(PlayerHost.Tap("m_attentionEL"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_attentionLabel") == "加好友", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER));

			// Under the full replies, the next follow is refused with a tip and the label stays as
			// it was.
			run.Replies("friends/full");
			Assert.True(PlayerHost.Tap("m_attentionEL"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelContent") == "无法关注，关注列表已满", 100));
			Assert.Equal("加好友", GameRun.Label("m_attentionLabel"));
		}
	}

	[Fact]
	public void AGiftTooDearForTheGoldShowsTheShortfallAndOneAffordableIsBoughtAndGiven()
	{
		using (new GameRun("friends"))
		{
			ToFirstFriendsPage();
			Assert.True(PlayerHost.Tap("m_giftEL"));
			// The gift grid lists each gift's name and price, two gifts here.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Rows("m_grid", "m_labelName", "m_labelPrice").Count == 2, 100));
			Assert.Equal(new[] { "鲜花 10", "跑车 100" }, GameRun.Rows("m_grid", "m_labelName", "m_labelPrice"));
			Transform grid = PlayerHost.FindActive("m_grid").transform;

			Assert.True(UICamera.Tap(grid.GetChild(0).gameObject));
			Assert.True(PlayerHost.Tap("button_Send"));
			// The first gift, priced 10, is sent with too little gold and the message names the
			// shortfall of 5.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "你的金币不足，还差5个金币，是否购买", 100));
			Assert.True(PlayerHost.Tap("button_Cancel"));
			// Cancelling the purchase prompt sends no buy request.
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_PROPS));
			Assert.True(PlayerHost.Tap("button_Close"));

			Assert.True(UICamera.Tap(grid.GetChild(1).gameObject));
			// Selecting the second gift opens a popup whose label must read +10点.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("GiftPopupUI(Clone)/m_lablePop") == "+10点", 100));
			Assert.True(PlayerHost.Tap("button_Send"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelContent") == "成功送出!", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_PROPS));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GIVE_GIFTS));
			// After a successful send, both the buy and the give requests have gone out, and the
			// popup is gone.
			Assert.Null(PlayerHost.FindActive("GiftPopupUI(Clone)"));

			Assert.True(PlayerHost.Tap("m_btnBack"));
			// The back button on the gift screen returns to the same friend's page.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_nameLabel") == "[FFFFFF]Amy[-]", 300));
		}
	}

	[Fact]
	public void TheMessageBoxOpensTheChatWithAPushedLineAndALineSentShowsAsTheOwnRow()
	{
		using (new GameRun("chat"))
		{
			GameRun.ToMainPage();
			// A pushed chat line puts a badge on the notice button.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_Notice/Badge(Clone)") != null, 300));
			Assert.True(PlayerHost.Tap("button_Notice"));
			// The message box lists the sender in a color tag, while the chat page opened from it
			// shows the plain name.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("ChatMsgBox(Clone)/m_InfiniteList/Item0/m_PlayerName") == "[ffc600]Amy[-]", 300));
			Assert.Equal("你好", GameRun.Label("ChatMsgBox(Clone)/m_InfiniteList/Item0/m_Words"));
			Assert.True(PlayerHost.Tap("Item0"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_PlayerNameText") == "Amy", 100));
			// One more frame lets the chat list fill before the received line is read.
			PlayerHost.Frames(1);
			Assert.Equal("你好", GameRun.Label("Item0/m_OtherItemUI/m_MsgWords"));

			Assert.True(PlayerHost.Type("m_SendMsgText", "hi there"));
			Assert.True(PlayerHost.Tap("m_SendMsg"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_CLIENT_SEND_MSG), 100));
			// The sent line becomes the next row, Item1, in the self layout, and the input box is
			// cleared.
			Assert.Equal("hi there", GameRun.Label("Item1/m_SelfItemUI/m_MsgWords"));
			Assert.Equal("", GameRun.Label("m_SendMsgText"));
		}
	}

	[Fact]
	public void AFriendsPageOpensAChatNamedAfterHerWhereAnEmptyLineSendsNothing()
	{
		using (new GameRun("friends"))
		{
			ToFirstFriendsPage();
			Assert.True(PlayerHost.Tap("m_C2CChatClick"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_PlayerNameText") == "Amy", 300));
			PlayerHost.Frames(1);
			Assert.True(PlayerHost.Tap("m_SendMsg"));
			// Neither the send button nor submitting the empty input sends a message or adds a
			// row.
			Assert.True(UICamera.Submit(PlayerHost.FindActive("m_SendMsgText")));
			PlayerHost.Frames(30);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_CLIENT_SEND_MSG));
			Assert.Null(PlayerHost.FindActive("m_InfiniteList/Item0"));
		}
	}
}
