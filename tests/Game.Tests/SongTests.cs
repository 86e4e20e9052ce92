/*
 * Covers the song library, song detail, song rank, partner selection and the singing stage, each
 * test opening a GameRun with a named reply set and, where needed, a second set such as a refusal.
 * Rows and RankRows read a list's rows by collecting the item controllers under its
 * scrollView/table, so the arrays follow the children's order. RankRows turns a missing table into
 * an empty array, while Rows expects the table to exist. Some tests switch replies mid-test with
 * run.Replies, and the lyric test steps single frames to measure how the fill moves.
 */
using System.Linq;
using csproto;
using UnityEngine;
using Xunit;

public class SongTests
{
	static string[] Rows(string list)
	{
		// Rows needs the table to be present; a null table throws when its children are read.
		GameObject table = PlayerHost.FindActive(list + "/scrollView/table");
		// GetComponentsInChildren without includeInactive returns only active items, so hidden
		// rows are not counted.
		return table.GetComponentsInChildren<SongItemController>().Select(c => c.label_SongName.text).ToArray();
	}

	[Fact]
	public void TheLibraryShowsAlbumsArtistsAndFindsSongsByNameOrArtistAndNoneForNoMatch()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToSongLibrary();
			Assert.Equal(EStateType.SelectSong, CGameRoot.CurState);
			Assert.True(PlayerHost.Tap("toggle_Artist"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Artist Item - ceshigeshou/label_Name") == "测试歌手", 100));
			Assert.Equal("示例乐队", GameRun.Label("Artist Item - shiliyuedui/label_Name"));
			// While the artist tab is open, the album entry is not active, and the song tab has to
			// be chosen again before it can be tapped.
			Assert.Null(PlayerHost.FindActive("AlbumItem1(Clone)/album0"));
			Assert.True(PlayerHost.Tap("toggle_Song"));
			Assert.True(PlayerHost.Tap("AlbumItem1(Clone)/album0"));
			Assert.True(PlayerHost.FramesUntil(() => Rows("searchSongListController").Length == 2, 100));
			Assert.Equal("新歌推荐", GameRun.Label("label_Title"));
			Assert.Equal(new[] { "小星星", "晴天" }, Rows("searchSongListController"));
			Assert.True(PlayerHost.Type("input_Keyword", "晴"));
			// A keyword that matches a song name narrows the list to that one song.
			Assert.True(PlayerHost.FramesUntil(() => Rows("searchSongListController").SequenceEqual(new[] { "晴天" }), 100));
			Assert.True(PlayerHost.Type("input_Keyword", "乐队"));
			// The keyword matches the band name shown on the artist tab, so its songs are listed,
			// including one outside the album's two.
			Assert.True(PlayerHost.FramesUntil(() => Rows("searchSongListController").SequenceEqual(new[] { "晴天", "拍拍练习" }), 100));
			Assert.True(PlayerHost.Type("input_Keyword", "无此歌"));
			// A keyword with no match leaves the list empty.
			Assert.True(PlayerHost.FramesUntil(() => Rows("searchSongListController").Length == 0, 100));
		}
	}

	[Fact]
	public void BackFromAnAlbumsSongsShowsTheLibraryAndBackAgainTheMainPage()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToSongLibrary();
			Assert.True(PlayerHost.Tap("AlbumItem1(Clone)/album0"));
			Assert.True(PlayerHost.FramesUntil(() => Rows("searchSongListController").Length == 2, 100));
			Assert.True(PlayerHost.Tap("button_Back"));
			// The first back closes the album's song list, and the second leaves the library for
			// the main page.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("searchSongListController/scrollView") == null, 100));
			Assert.True(PlayerHost.Tap("button_Back"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 300));
		}
	}

	[Fact]
	public void ChoosingASongKeepsTheStoredHistoryAndPutsItFirst()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToSongLibrary();
			// The history file is kept per player, under the persistent data path and the player's
			// id.
			string path = Application.persistentDataPath + "/" + CGameRoot.GetGameSystem<PlayerSys>().self.id + "/SelectSongHistory";
			// The player's folder may not exist yet, so it is created before the history is
			// written.
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			XMLHelper.SerializerObject(path, new System.Collections.Generic.List<string> { "qingtian" });
			Assert.True(PlayerHost.Tap("AlbumItem1(Clone)/album0"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Song Item - xiaoxingxing/item/button_Item"), 100));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.SongDetail, 300));
			// The chosen song is put in front and the stored entry is kept, so the history goes
			// from qingtian alone to xiaoxingxing followed by qingtian.
			Assert.Equal(new[] { "xiaoxingxing", "qingtian" }, XMLHelper.DeSerializerObject(path, typeof(System.Collections.Generic.List<string>)) as System.Collections.Generic.List<string>);
		}
	}

	[Fact]
	public void ASongsDetailShowsItsLengthCountsBestScoreAndWorldRank()
	{
		using (new GameRun("songdetail"))
		{
			GameRun.ToSongDetail();
			// The world rank arrives with the replies, so the test waits for it before checking
			// the rest of the page.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_WorldRank") == "2", 300));
			Assert.Equal(EStateType.SongDetail, CGameRoot.CurState);
			Assert.Equal("小星星", GameRun.Label("SongDetail(Clone)/label_SongName"));
			Assert.Equal("测试歌手", GameRun.Label("SongDetail(Clone)/label_Artist"));
			Assert.Equal("42次", GameRun.Label("label_Time"));
			Assert.Equal("SS", PlayerHost.FindActive("sprite_Evaluation").GetComponent<UISprite>().spriteName);
			// Only the presence of a best score label is checked, not its value.
			Assert.NotNull(GameRun.Label("label_Score"));
			// GetComponentInChildren returns the first row of the rank grid, which is the top
			// score with the gold rank sprite.
			PlayerItemController first = PlayerHost.FindActive("grid_Rank").GetComponentInChildren<PlayerItemController>();
			Assert.Equal("9900", first.label_Score.text);
			Assert.Equal("Gold", first.sprite_Rank.spriteName);
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE));
		}
	}

	[Fact]
	public void ARefusedBestScoreIsAskedForAgainOnTheNextVisit()
	{
		using (GameRun run = new GameRun("songdetail", "highscore-refused"))
		{
			GameRun.ToSongDetail();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "error:100101", 300));
			Assert.True(PlayerHost.Tap("button_Sure"));
			// The null-conditional allows for the evaluation sprite being absent once the refusal
			// has been answered.
			Assert.NotEqual("SS", PlayerHost.FindActive("sprite_Evaluation")?.GetComponent<UISprite>().spriteName);
			// The good replies are set before going back, so the next visit's request is answered
			// by them.
			run.Replies("songdetail");
			Assert.True(PlayerHost.Tap("button_Back"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("AlbumItem1(Clone)/album0"), 300));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Song Item - xiaoxingxing/item/button_Item"), 100));
			// SS appears only because the best score is requested again on the next visit.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("sprite_Evaluation")?.GetComponent<UISprite>().spriteName == "SS", 300));
		}
	}

	static SongRankItemController[] RankRows(string list)
	{
		GameObject table = PlayerHost.FindActive(list + "/scrollView/table");
		// A hidden or missing table counts as no rows, which lets the test check that a list has
		// been hidden.
		return table == null ? new SongRankItemController[0] : table.GetComponentsInChildren<SongRankItemController>();
	}

	[Fact]
	public void TheSongRankListsWorldRowsInOrderWithTheOwnRowMarkedAndFriendsByScore()
	{
		using (new GameRun("songrank"))
		{
			GameRun.ToSongDetail();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_WorldRank") == "2", 300));
			Assert.True(PlayerHost.Tap("button_More"));
			Assert.True(PlayerHost.FramesUntil(() => RankRows("listController_World").Length == 3, 300));
			Assert.Equal(EStateType.SongRank, CGameRoot.CurState);
			SongRankItemController[] world = RankRows("listController_World");
			// The world rows come in descending score order.
			Assert.Equal(new[] { "99123", "87654", "50210" }, world.Select(r => r.label_Score.text));
			// The own row is the second one, which matches the world rank of 2.
			Assert.Equal(new[] { "listBG_normal", "listBG_self", "listBG_normal" }, world.Select(r => r.button_Background.GetComponent<UISprite>().spriteName));
			Assert.Null(PlayerHost.FindActive("listController_Friend"));
			Assert.Equal("2", GameRun.Label("SongRank(Clone)/label_Rank"));
			// The avatar gains children only after the wear info request has been answered.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("RankAvatar").transform.childCount > 0, 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_WEAR_INFO));
			Assert.True(PlayerHost.Tap("toggle_Friend"));
			Assert.True(PlayerHost.FramesUntil(() => RankRows("listController_Friend").Length == 3, 300));
			SongRankItemController[] friends = RankRows("listController_Friend");
			// The friend rows are ordered by score, 87654, 500 and 300, so the player's own row,
			// with the highest score, comes first.
			Assert.Equal(new ulong[] { 7001, 9004, 9003 }, friends.Select(r => r.id));
			Assert.Equal(new[] { "87654", "500", "300" }, friends.Select(r => r.label_Score.text));
			Assert.Equal("listBG_self", friends[0].button_Background.GetComponent<UISprite>().spriteName);
			// Switching to the friend tab hides the world table, which RankRows then reads as
			// empty.
			Assert.Empty(RankRows("listController_World"));
		}
	}

	[Fact]
	public void PartnersComeByCharmWithTheirHireCostAndTooLittleGoldShowsTheShortfall()
	{
		using (new GameRun("sing", "partners"))
		{
			GameRun.ToSongDetail();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Time") == "42次", 300));
			Assert.True(PlayerHost.Tap("button_Start"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_UIGird") != null && PlayerHost.FindActive("m_UIGird").transform.childCount == 3, 300));
			Assert.Equal(EStateType.SelectFriends, CGameRoot.CurState);
			SelectFriendsItemCtrl[] items = PlayerHost.FindActive("m_UIGird").GetComponentsInChildren<SelectFriendsItemCtrl>();
			// The partners' order differs from their ids, as the replies supply it, with hire
			// costs 1363, 308 and 103 in that order.
			Assert.Equal(new ulong[] { 9102, 9103, 9101 }, items.Select(i => i.mUid));
			Assert.Equal(new[] { "1363", "308", "103" }, items.Select(i => i.mLabelMoney.text));
			// The partner models load after the rows do, so the test waits for one before tapping.
			Assert.True(PlayerHost.FramesUntil(() => items[1].mCharacter != null, 100));
			Assert.True(PlayerHost.Tap(items[0].gameObject.name));
			Assert.True(PlayerHost.Tap("button_BeginGame"));
			// Picking the partner who costs 1363 leads to a shortfall of 586 gold, and the stage
			// is not started.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "你的金币不足，还差586个金币，是否购买", 100));
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_START_VOICE_STAGE));
			Assert.True(PlayerHost.Tap("button_Cancel"));
			Assert.True(PlayerHost.Tap("m_SpritebtnFriend1"));
			// Tapping the friend button leaves none of the three rows selected, as the check right
			// after the tap shows.
			Assert.Equal(new[] { false, false, false }, items.Select(i => i.mSpriteSelect.gameObject.activeSelf));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_Cancel") == null, 100));
			UICamera.Tap(items[2].gameObject);
			// Only the partner who costs 103 is chosen, and the selection system reports that one
			// id.
			Assert.Equal(new ulong[] { 9101 }, CGameRoot.GetGameSystem<CSelectFriendsSys>().GetCurSelectFriends());
			Assert.True(PlayerHost.Tap("button_BeginGame"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.SoundLoading, 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_START_VOICE_STAGE));
		}
	}

	[Fact]
	public void ASingingRestrictionFromTheServerKeepsTheSongFromStarting()
	{
		using (new GameRun("idip-sing"))
		{
			GameRun.ToSongDetail();
			// The restriction is reported as soon as the detail page opens.
			Assert.EndsWith("无法进入歌唱模式", GameRun.Label("MessageBox(Clone)/label_Content"));
			Assert.True(PlayerHost.Tap("MessageBox(Clone)/button_Sure"));
			Assert.True(PlayerHost.Tap("button_Start"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_BeginGame"), 300));
			// A hundred frames after begin is tapped, the state is still partner selection and no
			// start request has been sent.
			PlayerHost.Frames(100);
			Assert.Equal(EStateType.SelectFriends, CGameRoot.CurState);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_START_VOICE_STAGE));
		}
	}

	[Fact]
	public void TheLyricFillMovesOnWithoutJumpsFromPieceToPiece()
	{
		using (new GameRun("sing"))
		{
			GameRun.SingSong1();
			Assert.True(PlayerHost.Tap("Sprite_Lyric"));
			LyricControlUICtrl lyric = PlayerHost.FindActive("curLyricL").GetComponent<LyricControlUICtrl>();
			// One character cell is the font size plus the horizontal spacing; for a font size of
			// 30 and no spacing, cell is 30.
			float cell = lyric.Label_curLyric.fontSize + lyric.Label_curLyric.spacingX;
			PlayerHost.Frames(1);
			float x = lyric.Panel_foreground.baseClipRegion.x, maxStep = 0;
			// The loop steps one frame at a time, for at most 300 frames, while the current lyric
			// line is not empty, and keeps the largest per-frame advance of the fill's clip
			// region.
			for (int i = 0; i < 300 && GameRun.Label("curLyricL/Label_curLyric") != ""; i++)
			{
				PlayerHost.Frames(1);
				maxStep = Mathf.Max(maxStep, lyric.Panel_foreground.baseClipRegion.x - x);
				x = lyric.Panel_foreground.baseClipRegion.x;
			}
			// The fill must have moved at least 0.5 per frame at some point and never more than a
			// third of a cell, which is 10 for a cell of 30.
			Assert.InRange(maxStep, 0.5f, cell / 3);
		}
	}

	[Fact]
	public void SingingASongRunsItsLyricsWithTheSongTimeJudgesAndShowsTheSummary()
	{
		using (new GameRun("sing"))
		{
			GameRun.SingSong1();
			Assert.True(PlayerHost.Tap("Sprite_Lyric"));
			// The first line is preceded by four dots before its words, and the next line is
			// already shown below it.
			Assert.Equal("● ● ● ● 一闪一闪亮晶晶", GameRun.Label("curLyricL/Label_curLyric"));
			Assert.Equal("满天都是小星星", GameRun.Label("nextLyricL/Label_curLyric"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("curLyricL/Label_curLyric") == "", 300));
			// The lyric runs out while the song is still playing, and the summary follows later.
			Assert.Equal(EStateType.SoundPlay, CGameRoot.CurState);
			// The summary score is compared in the art font form of 700.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Summarize(Clone)/Label_Score") == ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, 700), 900));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_FINISH_VOICE_STAGE));
			Assert.Equal("2", GameRun.Label("Label_Miss"));
			Assert.Equal("0", GameRun.Label("Label_Amazing"));
			Assert.Equal("640", GameRun.Label("Label_SkillScore"));
			Assert.True(PlayerHost.FindActive("Sprite_Eval_Detail_A").GetComponent<UISprite>().enabled);
			Assert.Equal("+35", GameRun.Label("Label_AddGold"));
			Assert.Equal("+12", GameRun.Label("Label_AddExp"));
		}
	}
}
