/*
 * Drives the running game through its UI to check the rhythm floors, skipping, chests, hired
 * partners, play with hits and misses, revive, the built-in lessons and the AudioTest start mode.
 * Each test opens a GameRun with named reply sets, which shape what the server answers. It then
 * taps named objects, waits frame by frame for labels or states, and checks which requests
 * PlayerHost.Server received. The private helpers chain: ToFloors starts from the main page, and
 * SkipCurrentFloor and ToPlay build on it, so every one of them expects a fresh run. The last test
 * runs the player as a separate process and feeds it a command script instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using csproto;
using UnityEngine;
using Xunit;

public class RhythmTests
{
	static void ToFloors()
	{
		// Every route starts from the main page, so this helper is used only at the start of a run
		// or after returning there.
		GameRun.ToMainPage();
		Assert.True(PlayerHost.Tap("button_Level"));
		// The current-floor label on the first item marks the floor list as built.
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Item0/Label_CurFloor") != null, 300));
	}

	static void SkipCurrentFloor()
	{
		ToFloors();
		Assert.True(PlayerHost.Tap("Sprite_BtnPassFloor"));
		// The confirm button appears only after the skip dialog opens, so it is tapped as soon as
		// a tap succeeds.
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Btn_PassOK"), 100));
	}

	// From the settings the guide's scene, and its first page tapped on to the lesson.
	static void BeginGuide(string button)
	{
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap(button), 200));
		// Tapping the first page counts only once the state has switched to the guide scene. This
		// keeps the tap from landing on the settings screen.
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.GuiderScene && PlayerHost.Tap("m_panelFirstPage"), 300));
	}

	// From the floors through the partner screen into play, the board up and the clock running.
	static CRhythmGamingCore ToPlay()
	{
		ToFloors();
		Assert.True(PlayerHost.Tap("Button_Challenge"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_BeginGame"), 300));
		CRhythmGamingCore core = CGameRoot.GetGameSystem<CRhythmGamingCore>();
		// Both conditions are needed: the state changes before the core starts playing, and the
		// notes are timed against a running clock.
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RhythmPlay && core.mPlaying, 600));
		// This is checked after play has begun, so the start request must already have gone out by
		// then.
		Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_START_RHYTHM_FLOOR));
		return core;
	}

	[Fact]
	public void FloorsShowSongAndConditionLockLaterOnesAndASkipOpensTheChest()
	{
		using (new GameRun("rhythm-floors"))
		{
			ToFloors();
			// Item0 is a passed floor: it shows song, condition, score and a grade sprite. Item1
			// is the current floor with its challenge button. Item2 shows only the closed layout.
			Assert.Equal("节奏练习", GameRun.Label("Item0/TypeCurOrPassed/Label_SongName"));
			Assert.Equal("不死亡通关", GameRun.Label("Item0/TypeCurOrPassed/Label_Condi"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Item0/TypeCurOrPassed/Label_Score") == "5160[ffdf2c]分", 100));
			Assert.NotNull(PlayerHost.FindActive("Item0/Sprite_A"));
			Assert.Equal("血量高于50%", GameRun.Label("Item1/TypeCurOrPassed/Label_Condi"));
			Assert.NotNull(PlayerHost.FindActive("Item1/TypeCurOrPassed/Button_Challenge"));
			Assert.NotNull(PlayerHost.FindActive("Item2/TypeClose/Label_NotOpen"));
			Assert.Null(PlayerHost.FindActive("Item2/TypeCurOrPassed"));

			Assert.True(PlayerHost.Tap("Sprite_BtnPassFloor"));
			// The skip dialog shows its cost as X30 and names floor 2 as the one being skipped.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Label_PassCnt") == "X30", 100));
			Assert.Equal("确定跳过第2关？", GameRun.Label("Label_PassContent"));
			Assert.True(PlayerHost.Tap("Btn_PassOK"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Btn_Open") != null, 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS));
			// A confirmed skip sends the pass request and moves to the reward-box state, showing
			// the skipped floor's chest.
			Assert.Equal(EStateType.RewordBox, CGameRoot.CurState);
			Assert.Equal("第2关", GameRun.Label("Chest/Label_Floor"));
		}
	}

	[Fact]
	public void PartnersForAFloorShowTheHireCostThatStartingChecks()
	{
		using (new GameRun("rhythm-floors", "partners", "rhythm-partners"))
		{
			ToFloors();
			Assert.True(PlayerHost.Tap("Button_Challenge"));
			// The partner grid is ready only when it holds three entries, which the next line
			// reads as items.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_UIGird") != null && PlayerHost.FindActive("m_UIGird").transform.childCount == 3, 300));
			SelectFriendsItemCtrl[] items = PlayerHost.FindActive("m_UIGird").GetComponentsInChildren<SelectFriendsItemCtrl>();
			// The hire costs are read in grid order.
			Assert.Equal(new[] { "1363", "308", "103" }, items.Select(i => i.mLabelMoney.text));
			// The second entry's character must load before the first entry is tapped.
			Assert.True(PlayerHost.FramesUntil(() => items[1].mCharacter != null, 100));
			Assert.True(PlayerHost.Tap(items[0].gameObject.name));
			Assert.True(PlayerHost.Tap("button_BeginGame"));
			// With the first (1363) partner chosen, starting shows a gold shortfall message
			// instead of entering play.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "你的金币不足，还差586个金币，是否购买", 100));
		}
	}

	[Fact]
	public void TooFewDiamondsForASkipShowTheShortfallAndSendNothing()
	{
		using (new GameRun("rhythm-floors", "rhythm-poor"))
		{
			SkipCurrentFloor();
			// The rhythm-poor replies leave too few diamonds for the skip, so a 12-diamond
			// shortfall message appears instead.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "你的钻石不足，还差12个钻石，是否购买", 100));
			// The extra frames give any late request time to go out, so that the Received check
			// that follows is meaningful.
			PlayerHost.Frames(30);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS));
			Assert.Equal(EStateType.RhythmFloorStart, CGameRoot.CurState);
		}
	}

	[Fact]
	public void ASkippedFloorsChestOpensToItsCountAndReturnsToTheFloors()
	{
		using (new GameRun("rhythm-floors"))
		{
			SkipCurrentFloor();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Btn_Open"), 100));
			// Once opened, the chest shows its 500 gold and the open button is gone.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Opened/Label_GoldNum") == "X500", 200));
			Assert.Null(PlayerHost.FindActive("Btn_Open"));
			Assert.True(PlayerHost.Tap("Btn_Conti"));
			// Continuing returns to the floors state with the list rebuilt.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RhythmFloorStart && PlayerHost.FindActive("Item0/Label_CurFloor") != null, 300));
		}
	}

	[Fact]
	public void TouchesHitTheNotesMissesCostHpAndTheTracksEndShowsTheSummaryWithItsStarBoxAndChest()
	{
		using (new GameRun("rhythm-play"))
		{
			CRhythmGamingCore core = ToPlay();
			// Each note except the one with index 3 gets one touch; that untouched note is the
			// single Miss counted below.
			foreach (CRhyNoteBase note in CGameRoot.GetGameSystem<CTrackDataLoader>().RhythmStream.mNotes)
			{
				if (note.mIdx == 3) continue;
				// A touch counts on the frame after it is given, the clock one frame on.
				Assert.True(PlayerHost.FramesUntil(() => core.CurNoteTime + 2 / 30f >= note.Time, 300));
				// Long notes are held for 16 frames and other notes are tapped. The frames waited
				// after each touch cover the hold plus two, so the next note's wait starts after
				// this one is judged.
				int hold = note.NoteType == ERhyNoteType.Long ? 16 : 0;
				// The key side picks the touch x: 100 for left keys, 1100 for right keys, both at
				// y 300.
				PlayerHost.Touch(note.mKeyType == ERhyKeyType.Left ? 100 : 1100, 300, hold);
				PlayerHost.Frames(hold + 2);
			}
			// The finish request marks the track's end, and the counts and score are read only
			// after it.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_FINISH_RHYTHM_FLOOR), 300));
			Assert.Equal(1, core.GetHitResultCnt(ERhyHitResult.Miss));
			Assert.Equal(15, core.GetHitResultCnt(ERhyHitResult.Amazing));
			// Every one of the 15 hits scores 430, giving 6450. The summary below shows 6020
			// instead.
			Assert.Equal(15 * 430, core.Score);
			// Hits add HP up to the full 10000; the miss after three hits costs 950, the twelve hits after it 38 each.
			Assert.Equal(10000 - 950 + 12 * 38, core.HP);

			// The summary: the judges counted, the reply's score, gold and exp; the star-point box of the pushed
			// starlight rise, then the passed floor's chest.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Label_AddGold") == "+120", 300));
			// The gained gold, exp, score and judge counts on the summary are checked once the
			// gold label has appeared.
			Assert.Equal("+45", GameRun.Label("Label_AddExp"));
			Assert.Equal("6020", GameRun.Label("Label_SkillScore"));
			Assert.Equal("15", GameRun.Label("Label_Amazing"));
			Assert.Equal("1", GameRun.Label("Label_Miss"));
			// The star-point box appears after a starlight rise of 30. Tapping it opens the
			// floor's chest, worth 300 gold here.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_StarPointText") == "[e6a53e]星光值+30", 400));
			Assert.True(PlayerHost.Tap("StarpointBox(Clone)"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Btn_Open"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Opened/Label_GoldNum") == "X300", 200));
			Assert.True(PlayerHost.Tap("Btn_Conti"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Button_Back"), 100));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.RhythmFloorStart, 100));
		}
	}

	[Fact]
	public void AtHpZeroTheReviveOfferSendsTheReviveAndPlayGoesOnAtFullHp()
	{
		using (new GameRun("rhythm-play", "rhythm-revive"))
		{
			CRhythmGamingCore core = ToPlay();
			// No touches are given, so notes miss until HP reaches 0 and the revive offer shows
			// its cost of 20.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("ReliveNotify/Label_ReliveCnt") == "X20", 600));
			Assert.Equal(0, core.HP);
			Assert.Equal(11, core.GetHitResultCnt(ERhyHitResult.Miss));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE_INFO));
			// Play stops while the offer is open. Accepting sends the revive, refills HP to
			// cMaxHP, closes the offer, and play resumes.
			Assert.False(core.mPlaying);
			Assert.True(PlayerHost.Tap("Btn_ReliveOK"));
			Assert.True(PlayerHost.FramesUntil(() => core.HP == CRhythmGamingCore.cMaxHP, 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE));
			Assert.Null(PlayerHost.FindActive("ReliveNotify"));
			Assert.True(PlayerHost.FramesUntil(() => core.mPlaying, 200));
		}
	}

	// Both lessons in one run: the singing lesson's track loads after the rhythm lesson's core has left.
	[Fact]
	public void TheRhythmLessonFromHelpPlaysItsNotesWithHintsThenTheSingingLessonFromAboutPlaysAfterItsDialog()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Setting"));
			BeginGuide("button_Help");
			// The rhythm lesson begins once its learning system is enabled, with a six-note track
			// loaded.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.GetGameSystem<CRhythmLearnSys>().SysEnabled, 300));
			CRhythmGamingCore rhythm = CGameRoot.GetGameSystem<CRhythmGamingCore>();
			Assert.Equal(6, CGameRoot.GetGameSystem<CTrackDataLoader>().RhythmStream.mNotes.Count);
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelText") == "当左音键到达判定区域时，请点击左侧操作按钮", 400));
			// No touch is given here, yet the score must still reach 430 while the hint is shown.
			Assert.True(PlayerHost.FramesUntil(() => rhythm.Score == 430, 100));
			// The finish button can take up to 1500 frames to appear, after the lesson's notes
			// have played.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Btn_Finish"), 1500));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.GameSetting, 300));

			BeginGuide("button_About");
			CSoundGamingCore core = CGameRoot.GetGameSystem<CSoundGamingCore>();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Dialog0/Btn_Next"), 300));
			// The singing lesson is already in its state after the first dialog. Its audio stays
			// at time 0 until the other two dialogs are dismissed.
			Assert.Equal(EStateType.SoundGamingLearn, CGameRoot.CurState);
			Assert.Equal("小星星", GameRun.Label("m_SongInfo"));
			Assert.Equal(0f, core.AudioTime);
			Assert.True(PlayerHost.Tap("Dialog1/Btn_Next"));
			Assert.True(PlayerHost.Tap("Dialog2/Btn_Next"));
			// Playback must be running and past one second of audio before waiting for the finish
			// button.
			Assert.True(PlayerHost.FramesUntil(() => core.SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PLAYING && core.AudioTime > 1, 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Btn_Finish"), 900));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.GameSetting, 300));
		}
	}

	// The mode comes from the command line, so this runs the player as a program, as `Type=8` starts it.
	[Fact]
	public void AudioTestModeStartsTheRhythmClockBeforeTheCountdown()
	{
		// Each run gets its own temporary folder for the copied replies and the device data, which
		// the finally block removes.
		string dir = Path.Combine(Path.GetTempPath(), "game-mode-" + Guid.NewGuid().ToString("N"));
		GameRun.CopyReplies(Path.Combine(dir, "replies"), "existing", "rhythm-play");
		// All three streams are redirected. The input stream carries the command script, and the
		// output streams are collected for the log checks.
		ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Player"), "Type=8") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment["GAME_REPLIES"] = Path.Combine(dir, "replies");
		start.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(dir, "device");
		try
		{
			using (Process player = Process.Start(start))
			{
				// Both output streams are read asynchronously before any input is written. This
				// keeps the child from blocking on a full pipe while the test waits for it.
				System.Threading.Tasks.Task<string> output = player.StandardOutput.ReadToEndAsync();
				System.Threading.Tasks.Task<string> log = player.StandardError.ReadToEndAsync();
				// The script logs in, goes to the floors, and begins a floor, pausing between
				// steps. It then quits, and closing input ends the script.
				player.StandardInput.Write("wait 300\ntap button_LoginQQ\nwait 300\ntap button_Level\nwait 100\ntap Button_Challenge\nwait 100\ntap button_BeginGame\nwait 300\nquit\n");
				player.StandardInput.Close();
				// The player must exit within 60 seconds, or the test fails.
				Assert.True(player.WaitForExit(60000));
				string text = log.Result + output.Result;
				Assert.Contains("config AudioTest", text);
				int clock = text.IndexOf("mBGMSource.Play()");
				// The background music's Play call must be logged, and it must come before the
				// ready animation's line, which marks the countdown.
				Assert.True(clock >= 0 && clock < text.IndexOf("PlayAnim: Ready"));
			}
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}
}
