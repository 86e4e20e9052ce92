/*
 * Drives the game's multiplayer room flow through its UI: the hall list, searching and joining
 * locked rooms, invitations, owner settings, song selection, chat, matches and roommate actions.
 * Every test opens a GameRun with named reply sets, walks the scene by tapping and typing into
 * named objects, and checks labels, states and the requests the server received. ToHall and
 * ToWaitingRoom wait for both a state and a marker object, because the state changes before the
 * screen is built. Labels and Row scan every game object, so they see only what is active at the
 * moment they run. StartMatch and ResultsThenBack bracket the match tests: one creates a room and
 * begins, and the other checks the shared results and returns to the waiting room.
 */
using System;
using System.Collections.Generic;
using csproto;
using UnityEngine;
using Xunit;

public class RoomTests
{
	static void ToHall()
	{
		GameRun.ToMainPage();
		Assert.True(PlayerHost.Tap("button_DanceHall"));
		// The hall counts as ready only when its state is set and the search button exists.
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomHallSys && PlayerHost.FindActive("m_EL_Btn_SearchRoom") != null, 600));
	}

	static void ToWaitingRoom()
	{
		// The room-name label marks the waiting room as built. Every entry path, whether created,
		// searched, invited or chosen from the list, ends with this wait.
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomWaitingSys && PlayerHost.FindActive("mLabelRoomName") != null, 600));
	}

	// From the start to a room of one's own, made in the hall with the name it offers.
	static void ToOwnRoom()
	{
		ToHall();
		Assert.True(PlayerHost.Tap("m_EL_Btn_CreateRoom"));
		// The create dialog is confirmed with the name it offers.
		Assert.True(PlayerHost.Tap("m_EL_CreateRoomConfirm"));
		ToWaitingRoom();
	}

	// The texts of the active labels of that name, in the order of the scene.
	static List<string> Labels(string name)
	{
		List<string> texts = new List<string>();
		// Only active objects with a matching name count, and each one is expected to carry a
		// UILabel. The result can be empty but never null.
		foreach (GameObject go in PlayerLoopHost.AllGameObjects())
			if (go.activeInHierarchy && go.name == name) texts.Add(go.GetComponent<UILabel>().text);
		return texts;
	}

	// The row (parent) of the active label of that name showing that text.
	static GameObject Row(string name, string text)
	{
		// The first match in scan order wins, and null is returned when no active label shows that
		// text.
		foreach (GameObject go in PlayerLoopHost.AllGameObjects())
			if (go.activeInHierarchy && go.name == name && go.GetComponent<UILabel>().text == text) return go.transform.parent.gameObject;
		return null;
	}

	static bool Active(string path)
	{
		return PlayerHost.FindActive(path) != null;
	}

	[Fact]
	public void TheHallListsRoomsAndAFoundLockedRoomAsksItsPasswordThenJoins()
	{
		using (new GameRun("room-hall"))
		{
			ToHall();
			Assert.True(PlayerHost.FramesUntil(() => Labels("m_Lab_RoomName").Count == 3, 300));
			// Rows come back in scene order, not sorted by name. The room numbers are shown padded
			// to four digits.
			Assert.Equal(new[] { "Busy", "Locked", "Plain" }, Labels("m_Lab_RoomName"));
			Assert.Equal(new[] { "0005", "0030", "0012" }, Labels("m_Lab_RoomNum"));
			Assert.Equal(new[] { "击鼓", "领舞", "击鼓" }, Labels("m_label_Mode"));
			// Each row is found by its name label, so the checks below read badges, lock and seat
			// sprites from the right room.
			GameObject busy = Row("m_Lab_RoomName", "Busy"), locked = Row("m_Lab_RoomName", "Locked"), plain = Row("m_Lab_RoomName", "Plain");
			Assert.Equal("2", busy.transform.Find("m_Spt_SVip/Label").GetComponent<UILabel>().text);
			// The busy room shows its gaming mask. The locked room shows a lock and a different
			// badge.
			Assert.True(busy.transform.Find("m_GamingMask").gameObject.activeSelf);
			Assert.Equal("7", locked.transform.Find("m_Spt_Vip/Label").GetComponent<UILabel>().text);
			Assert.True(locked.transform.Find("m_Spt_Lock").gameObject.activeSelf);
			// The plain room's four seats cover each seat sprite kind: boy, girl, empty and
			// forbidden.
			foreach (string seat in new[] { "m_Spt_Member1_Boy", "m_Spt_Member2_Girl", "m_Spt_Member3_Empty", "m_Spt_Member4_Forbiden" })
				Assert.True(plain.transform.Find(seat).gameObject.activeSelf, seat);

			Assert.True(PlayerHost.Tap("m_EL_Btn_Line"));
			Assert.True(PlayerHost.FramesUntil(() => Active("m_Spt_LineFrame"), 30));
			Assert.True(PlayerHost.Tap("m_EL_LineClose"));

			Assert.True(PlayerHost.Tap("m_EL_Btn_SearchRoom"));
			// Searching for 30 finds the room shown as 0030. Its entry frame asks for a password
			// before the join request is sent.
			Assert.True(PlayerHost.Type("m_Lab_FindRoomNum", "30"));
			Assert.True(PlayerHost.Tap("m_EL_FindRoomConfirm"));
			Assert.True(PlayerHost.FramesUntil(() => Active("m_Spt_EnterRoomFrame"), 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_SEARCH_ROOM));
			Assert.Equal("0030", GameRun.Label("m_Lab_EnterRoomID"));
			Assert.Equal("Locked", GameRun.Label("m_Spt_EnterRoomFrame/m_label_RoomName"));
			Assert.True(PlayerHost.Type("m_Lab_EnterRoomPassword", "54215"));
			Assert.True(PlayerHost.Tap("m_EL_EnterRoomConfirm"));
			ToWaitingRoom();
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_JOIN_ROOM));
			Assert.Equal("Locked", GameRun.Label("mLabelRoomName"));
			// Inside the waiting room the number is shown without padding.
			Assert.Equal("30", GameRun.Label("mLabelRoomNum"));
		}
	}

	[Fact]
	public void ABadRoomNumberIsRefusedWithoutASearch()
	{
		using (new GameRun("room-hall"))
		{
			ToHall();
			Assert.True(PlayerHost.Tap("m_EL_Btn_SearchRoom"));
			// The letter O makes the number invalid. An error box appears and no search request is
			// sent.
			Assert.True(PlayerHost.Type("m_Lab_FindRoomNum", "3O"));
			Assert.True(PlayerHost.Tap("m_EL_FindRoomConfirm"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("MessageBox(Clone)/label_Content") == "输入房间号码错误！", 60));
			// The extra frames allow a late request to show up before the negative check.
			PlayerHost.Frames(10);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_SEARCH_ROOM));
		}
	}

	[Fact]
	public void AnInvitationCountsDownCancelSendsNothingAndOkEntersTheRoom()
	{
		using (new GameRun("room-invite"))
		{
			ToHall();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("MessageBoxForInvite(Clone)/label_Content") == "Alice邀请你游戏", 300));
			// The invite's countdown label must tick down to 28 before it is cancelled.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("MessageBoxForInvite(Clone)/labelTime") == "28", 200));
			Assert.True(PlayerHost.Tap("button_Cancel"));
			Assert.True(PlayerHost.FramesUntil(() => !Active("MessageBoxForInvite(Clone)"), 200));
			// Cancelling closes the invite without an accept request. A refresh brings the invite
			// back, and OK then accepts it and enters the inviter's room.
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_ACCEPT_PLAYER_INVITE));

			Assert.True(PlayerHost.Tap("m_EL_Btn_Refresh"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_OK"), 300));
			ToWaitingRoom();
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_ACCEPT_PLAYER_INVITE));
			Assert.Equal("Alice Room", GameRun.Label("mLabelRoomName"));
			Assert.Equal("击鼓模式", GameRun.Label("mLabelMode"));
			Assert.Equal("困难模式", GameRun.Label("mLabelDiff"));
		}
	}

	[Fact]
	public void TheOwnerRenamesKeepsARefusedPasswordInvitesStartsAndLeaves()
	{
		using (new GameRun("room-waiting"))
		{
			ToHall();
			Assert.True(PlayerHost.Tap("m_EL_Btn_CreateRoom"));
			// The create dialog offers a room name built from the player name Singer.
			Assert.Equal("Singer的房间", GameRun.Label("m_Lab_CreateRoomName"));
			Assert.True(PlayerHost.Tap("m_EL_CreateRoomConfirm"));
			ToWaitingRoom();
			Assert.Equal("77", GameRun.Label("mLabelRoomNum"));
			Assert.Equal("击鼓模式", GameRun.Label("mLabelMode"));
			Assert.Equal("随机", GameRun.Label("mLabelSongName"));
			// Seats 1 and 2 are occupied by players 7001 and 8003. Seat 4 starts locked, shown by
			// its stop effect being active and its show effect inactive.
			Assert.NotNull(PlayerHost.FindActive("P1/7001"));
			Assert.NotNull(PlayerHost.FindActive("P2/8003"));
			Assert.True(Active("P4/mHideStopEffect") && !Active("P4/mShowEffect"));

			Assert.True(PlayerHost.Tap("mButtonModify"));
			Assert.True(PlayerHost.Type("mModifyRoomName", "Party"));
			Assert.True(PlayerHost.Type("mModifyRoomPassword", "new"));
			Assert.True(PlayerHost.Tap("eventListener_Button_ConfirmRoomInfo"));
			// The rename takes effect on screen, and the password change request goes out
			// separately.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mLabelRoomName") == "Party", 300));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_CHG_ROOMPW), 300));
			PlayerHost.Frames(10);
			Assert.True(PlayerHost.Tap("mButtonModify"));
			// After the password request is refused, reopening the editor shows the old password,
			// not the typed one.
			Assert.Equal("old", GameRun.Label("mModifyRoomPassword"));
			Assert.True(PlayerHost.Tap("eventListener_Button_CancelRoomInfo"));

			Assert.True(PlayerHost.Tap("mButtonInvite"));
			Assert.True(PlayerHost.FramesUntil(() => Labels("mLabelName").Contains("Carol"), 300));
			Assert.True(PlayerHost.Tap("mSelectBtn"));
			Assert.True(PlayerHost.Tap("mSpriteEventListener"));
			// Sending the invite shows a confirmation box at once. The invite request is awaited
			// separately, and the box is closed before the invite panel.
			Assert.Equal("邀请已发送", GameRun.Label("MessageBox(Clone)/label_Content"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_INVITE_PLAYER_JOINROOM), 100));
			Assert.True(PlayerHost.Tap("button_Sure"));
			Assert.True(PlayerHost.Tap("mSpriteCloseEventListener"));
			// Tapping seat 3's ring locks it, which sends the lock request and switches the seat
			// to its locked effects.
			Assert.True(PlayerHost.Tap("P3/Seat/Ring/Collider"));
			Assert.True(PlayerHost.FramesUntil(() => Active("P3/mHideStopEffect") && !Active("P3/mShowEffect"), 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_LOCK_POSITION));

			Assert.True(PlayerHost.Tap("mButtonBegin"));
			// Begin disables its button at once. The button comes back only after the start
			// request's reply is handled.
			Assert.False(PlayerHost.FindActive("mButtonBegin").GetComponent<UIButton>().isEnabled);
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("mButtonBegin").GetComponent<UIButton>().isEnabled, 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_START_ROOMGAME));
			// The result of this wait is not asserted, so the test goes on whether or not a box
			// shows.
			PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Sure"), 100);

			Assert.True(PlayerHost.Tap("button_Back"));
			// Leaving sends the exit request and returns to the hall.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomHallSys, 600));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_EXIT_ROOM));
		}
	}

	[Fact]
	public void TheOwnerPicksSceneModeSongAndDifficultyAndTheRoomShowsThem()
	{
		using (new GameRun("room-waiting"))
		{
			ToOwnRoom();
			Assert.True(PlayerHost.Tap("mButtonChange"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomSelectSong && Active("m_okUIEL"), 300));
			// Only the first three scene names are compared: random, then the two stages in list
			// order.
			Assert.Equal(new[] { "随机", "stage_01", "stage_08" }, Labels("m_sceneName").GetRange(0, 3));

			Assert.True(PlayerHost.Tap("m_selectSceneRightClickEL"));
			// Each right arrow moves the scene or the mode one step along its list.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("RoomSelectSong(Clone)/m_sceneName") == "stage_01", 300));
			Assert.True(PlayerHost.Tap("m_hitModeRightClickEL"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("RoomSelectSong(Clone)/m_songModelName") == "领舞模式", 300));
			Assert.True(PlayerHost.FramesUntil(() => Row("m_songName", "拍拍练习") != null, 100));
			// The song list must contain the practice song before its item is tapped.
			Assert.True(PlayerHost.Tap("SongSelectItem(Clone)", 2));
			Assert.Equal("拍拍练习", GameRun.Label("RoomSelectSong(Clone)/m_songName"));
			// The hard toggle of the song list sets the difficulty that the room then shows.
			Assert.True(PlayerHost.Tap("m_PapaSongList/m_hardToggle"));
			Assert.True(PlayerHost.Tap("m_okUIEL"));

			ToWaitingRoom();
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_SET_ROOM_GAMEINFO));
			// Confirming sends the game-info request. The chosen song's resource ID is kept in the
			// select-song system as 200001.
			Assert.Equal(200001, CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.SongResId);
			Assert.Equal("拍拍练习", GameRun.Label("mLabelSongName"));
			Assert.Equal("领舞模式", GameRun.Label("mLabelMode"));
			Assert.Equal("困难模式", GameRun.Label("mLabelDiff"));
		}
	}

	[Fact]
	public void TheHallLoudspeakerIsBoughtFirstAndRoomLinesShowOwnAndPushedText()
	{
		using (new GameRun("room-chat"))
		{
			ToHall();
			Assert.True(PlayerHost.Tap("m_SendInputClick"));
			Assert.True(PlayerHost.Type("m_SendRealInput", "hello all"));
			Assert.True(PlayerHost.Tap("m_SendClick"));
			// The first loudspeaker line in the hall opens a purchase box instead of sending chat.
			Assert.True(Active("m_MessgeBoxUI"));
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_CHAT));
			Assert.True(PlayerHost.Tap("m_MsgBoxOk"));
			Assert.True(PlayerHost.FramesUntil(() => (GameRun.Label("Item0/m_Words") ?? "").Contains("[喇叭]"), 300));
			// Buying with OK sends the props purchase, and the line then appears with the
			// loudspeaker tag.
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_PROPS));
			Assert.Contains("hello all", GameRun.Label("Item0/m_Words"));

			Assert.True(PlayerHost.FramesUntil(() => Row("m_Lab_RoomName", "Chat") != null, 300));
			// The room named Chat is entered by tapping its row directly through UICamera.
			Assert.True(UICamera.Tap(Row("m_Lab_RoomName", "Chat")));
			ToWaitingRoom();
			// A pushed line fills Item0, so the player's own room line lands in Item1 with the
			// room tag and the name.
			Assert.True(PlayerHost.FramesUntil(() => (GameRun.Label("Item0/m_Words") ?? "").Contains("hi there"), 300));
			Assert.True(PlayerHost.Tap("m_SendInputClick"));
			Assert.True(PlayerHost.Type("m_SendRealInput", "hello all"));
			Assert.True(PlayerHost.Tap("m_SendClick"));
			Assert.True(PlayerHost.FramesUntil(() => (GameRun.Label("Item1/m_Words") ?? "").Contains("[房间]"), 300));
			Assert.Contains("[Singer]:", GameRun.Label("Item1/m_Words"));
		}
	}
	static void StartMatch()
	{
		ToOwnRoom();
		// Begin is tapped without waiting; each caller waits for its own play state.
		Assert.True(PlayerHost.Tap("mButtonBegin"));
	}

	// The results rows after the end-score push, best first, then back to the waiting room.
	static void ResultsThenBack(EStateType sum)
	{
		// The second results row must exist before reading, since two players' scores are
		// compared.
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == sum && Active("MoveGameObject/1/label_Score"), 600));
		Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_REPORT_ROOMGAME_END_SCORE));
		// Rows are ordered best first: the 900 score above the player's 430.
		Assert.Equal("900", GameRun.Label("MoveGameObject/0/label_Score"));
		Assert.Equal("430", GameRun.Label("MoveGameObject/1/label_Score"));
		Assert.Equal("Singer", GameRun.Label("MoveGameObject/1/label_Name"));
		// Tapping the player's row opens its details: 2 misses and 12 exp.
		Assert.True(PlayerHost.Tap("MoveGameObject/1"));
		Assert.Equal("2", GameRun.Label("DetailContainer/label_Miss"));
		Assert.Equal("+12", GameRun.Label("DetailContainer/label_Exp"));
		Assert.True(PlayerHost.Tap("button_Back"));
		ToWaitingRoom();
	}

	[Fact]
	public void APaPaMatchLoadsPlaysATouchedNoteAndShowsEachPlayersResult()
	{
		using (new GameRun("room-papa"))
		{
			StartMatch();
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomPaPaPlay, 600));
			// The load-finished report goes out before play begins.
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_REPORT_GAMELOAD_FINISH));
			CBrivoTixCore core = CGameRoot.GetGameSystem<CBrivoTixCore>();
			// Once the note clock passes 1.96, the note's world point (400, 320) is turned into
			// screen space through the note camera and touched there.
			Assert.True(PlayerHost.FramesUntil(() => core.CurNoteTime >= 1.96f, 300));
			Vector3 note = CGameRoot.GetGameSystem<CPaPaNoteCamSys>().NoteCamera.WorldToScreenPoint(new Vector3(400, 320, 0));
			PlayerHost.Touch(note.x, note.y, 0);
			// The rank list shows the touched note's 430 within 30 frames.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("RoomGamingRankUIList/0/ScoreLabel") == "430", 30));
			ResultsThenBack(EStateType.RoomPaPaSum);
		}
	}

	[Fact]
	public void AfterARefusedLoadReportTheMatchStartsAgainAndLoads()
	{
		using (GameRun run = new GameRun("room-papa", "room-load-refused"))
		{
			StartMatch();
			// The room-load-refused replies reject the load report, and the resulting box is
			// closed.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_REPORT_GAMELOAD_FINISH), 600));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Sure"), 100));
			// Switching this run's replies to room-papa lets the next start succeed.
			run.Replies("room-papa");
			// Begin must be enabled again before the match is restarted.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("mButtonBegin").GetComponent<UIButton>().isEnabled, 300));
			Assert.True(PlayerHost.Tap("mButtonBegin"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomPaPaPlay, 600));
		}
	}

	[Fact]
	public void APaPaMatchPausedInTheBackgroundGoesOnFromWhereItStopped()
	{
		using (new GameRun("room-papa"))
		{
			StartMatch();
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomPaPaPlay, 600));
			CBrivoTixCore core = CGameRoot.GetGameSystem<CBrivoTixCore>();
			Assert.True(PlayerHost.FramesUntil(() => core.CurNoteTime >= 1f, 300));
			// While paused, CTimeMgr's time must not move over 60 frames. After resuming, the
			// match ends with the normal results.
			PlayerLoopHost.ApplicationPause(true);
			float paused = CGameRoot.GetGameSystem<CTimeMgr>().CurTime;
			PlayerHost.Frames(60);
			Assert.Equal(paused, CGameRoot.GetGameSystem<CTimeMgr>().CurTime);
			PlayerLoopHost.ApplicationPause(false);
			ResultsThenBack(EStateType.RoomPaPaSum);
		}
	}

	[Fact]
	public void ARhythmMatchEndsInTheRoomRhythmResults()
	{
		// The same match replies, with room-rhythm added, make the begin lead to rhythm play and
		// its own results state.
		using (new GameRun("room-papa", "room-rhythm"))
		{
			StartMatch();
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RoomRhythmPlay, 600));
			ResultsThenBack(EStateType.RoomRhythmSummarize);
		}
	}

	[Fact]
	public void ARoommatesPopupFollowsShowsThePersonalPageKicksAndHandsOverTheRoom()
	{
		using (new GameRun("room-mate"))
		{
			ToOwnRoom();
			// Tapping roommate 8003 opens the popup. Its follow button sends the follow request,
			// and its label switches to the already-friends text.
			Assert.True(PlayerHost.Tap("P2/8003/8003/Collider"));
			Assert.True(PlayerHost.FramesUntil(() => Active("PlayerUIInfo(Clone)/mListenSee"), 30));
			Assert.Equal("加好友", GameRun.Label("mCareLabel"));
			Assert.True(PlayerHost.Tap("mListenSee"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("MessageBox(Clone)/label_Content") == "成功将Bob加为好友！", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER));
			Assert.Equal("已是好友", GameRun.Label("mCareLabel"));
			Assert.True(PlayerHost.Tap("button_Sure"));

			Assert.True(PlayerHost.Tap("mListenFrined"));
			// The personal page is loaded by the home-page request. It is complete once the fans
			// count shows 15.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("PersonalInfo(Clone)/m_fansLabel") == "15", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOME_PAGE));
			Assert.Contains("Bob", GameRun.Label("PersonalInfo(Clone)/m_nameLabel"));
			Assert.True(PlayerHost.Tap("m_Return"));
			Assert.True(PlayerHost.FramesUntil(() => !Active("PersonalInfo(Clone)"), 30));

			Assert.True(PlayerHost.Tap("P3/8004/8004/Collider"));
			// Kicking 8004 from the popup removes it from seat 3 and sends the kick request.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("mListenBlack"), 30));
			Assert.True(PlayerHost.FramesUntil(() => !Active("P3/8004"), 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_KICK_HOME));

			Assert.True(PlayerHost.Tap("P2/8003/8003/Collider"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("mListenTick"), 30));
			// Handing the room to 8003 sends the owner change. This player then gets the ready
			// button instead of begin.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("MessageBox(Clone)/label_Content") == "移交房主成功！", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEW_CHG_ROOMOWNER));
			Assert.True(Active("mButtonReady") && !Active("mButtonBegin"));
		}
	}
}
