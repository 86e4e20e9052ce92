/*
 * Covers the start of the game: the root's systems and first states, clearing the preload diff
 * file on a restart, login to the main page for an existing, new or refused account, reconnect
 * prompts after a dropped connection, and quitting with Escape. State changes are recorded by
 * handlers added to CGameRoot.OnPostStateChange before the frames that cause them.
 * GameRun.ReachLoginScreen and ToMainPage bring the game to those points before each test's own
 * steps begin.
 */
using System.Collections.Generic;
using System.IO;
using csproto;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void RootBuildsItsSystemsThenGoesFromInitialToTheStatesTheyAskFor()
	{
		using (new GameRun("existing"))
		{
			List<EStateType> states = new List<EStateType>();
			// The handler is added after the GameRun is made but still records Initial, so that
			// state is entered only as frames run.
			CGameRoot.OnPostStateChange += (newState, oldState) => states.Add(newState);
			Assert.True(CGameRoot.IsInitialed);
			Assert.NotNull(CGameRoot.GetGameSystem<CLoginSys>());
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.Login, 900));
			// The root goes through exactly these three states, in this order, up to Login.
			Assert.Equal(new[] { EStateType.Initial, EStateType.PreLoad, EStateType.Login }, states);
		}
	}

	// On a later start, a pending required entry left in the diff file with size 0 downloads and the game goes on to Login.
	[Fact]
	public void ARequiredPreloadOfSizeZeroOnALaterStartDownloadsThenGoesToLogin()
	{
		using (GameRun run = new GameRun("existing"))
		{
			GameRun.ReachLoginScreen();
			// The entry is written after the login screen has been reached once, so the restart
			// finds it as if left by an earlier start.
			File.WriteAllText(CResourceSys.cPreLoadDiffFile, "Music/SongText/jiezoulianxi/jiezoulianxi_Animation.xml*2*0*6\n");
			run.Restart();
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.Login, 900));
			// The diff file is left empty once the entry has been downloaded.
			Assert.Equal("", File.ReadAllText(CResourceSys.cPreLoadDiffFile));
		}
	}

	[Fact]
	public void LoginWithAnAccountShowsTheMainPageWithItsNameAndMoney()
	{
		using (new GameRun("existing"))
		{
			GameRun.ReachLoginScreen();
			Assert.True(PlayerHost.Tap("button_LoginQQ"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Gold/label_Token") == "777", 600));
			Assert.Equal(EStateType.MainPage, CGameRoot.CurState);
			Assert.Equal("88", GameRun.Label("token_Diamond/label_Token"));
			Assert.Equal("Lv 7", GameRun.Label("label_Level"));
			// The null-coalescing guard keeps Contains from running on a null label before the
			// nickname is set.
			Assert.True(PlayerHost.FramesUntil(() => (GameRun.Label("label_Nickname") ?? "").Contains("Singer"), 100));
			// The hello request may come well after the main page appears, so it gets the largest
			// frame budget in this file.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_HELLO), 1200));
			Assert.True(CGameSystem.NetSys.IsConnected());
		}
	}

	// The Player's shipped replies (stubs/GameServer/replies), as a user runs them: the account, and a pushed task's detail.
	[Fact]
	public void TheShippedRepliesShowTheAccountAndATaskTappedOnTheMainPageOpensWithItsText()
	{
		using (new GameRun("shipped"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Gold/label_Token") == "5200", 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Task"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mTaskNpcName") == "初次登台", 100));
			Assert.Equal("唱一首歌吧", GameRun.Label("mTaskDesc"));
		}
	}

	[Fact]
	public void ANewAccountGoesThroughCharacterCreationToTheMainPage()
	{
		using (new GameRun("new"))
		{
			int mainPageEntries = 0;
			// Counts how often the main page is entered, to check that registering leads there
			// once.
			CGameRoot.OnPostStateChange += (newState, oldState) => { if (newState == EStateType.MainPage) mainPageEntries++; };
			GameRun.ReachLoginScreen();
			PlayerHost.Tap("button_LoginQQ");
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_FemaleEvtListener") != null, 600));
			Assert.Equal(EStateType.RoleSelect, CGameRoot.CurState);
			Assert.True(PlayerHost.Tap("m_FemaleEvtListener"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("AvatarRoot/femaleSkeleton(Clone)") != null, 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_EnterGameEvtListener"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_OK"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Gold/label_Token") == "100", 600));
			Assert.Equal(EStateType.MainPage, CGameRoot.CurState);
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_ACCOUNT_REGISTER));
			PlayerHost.Frames(30);
			// Thirty more frames must not bring the main page in a second time.
			Assert.Equal(1, mainPageEntries);
		}
	}

	[Fact]
	public void ARegisterAfterTheConnectionDroppedReconnectsAndTheMainPageHasTheNewCharacter()
	{
		using (GameRun run = new GameRun("new", "register-drop"))
		{
			GameRun.ReachLoginScreen();
			PlayerHost.Tap("button_LoginQQ");
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_FemaleEvtListener"), 600));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_EnterGameEvtListener"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_OK"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "无法连接到服务器，是否尝试重新连接？", 600));
			// The new replies are set before OK, so the reconnection and the register are answered
			// normally.
			run.Replies("new");
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Gold/label_Token") == "100", 600));
			// After the reconnect, the main character exists.
			Assert.NotNull(MainCharacter.Instance.GetMaincharacter());
		}
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndYesEndsTheGameWithoutAnError()
	{
		using (new GameRun("existing"))
		{
			List<string> errors = new List<string>();
			// Errors and exceptions logged at any point are collected in a list.
			PlayerLoopHost.LogMessage += (condition, stackTrace, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(condition); };
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Key("Escape"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "是否要退出游戏", 30));
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerLoopHost.QuitRequested);
			// Errors logged before this point are dropped, so only those raised while the player
			// stops fail the test.
			errors.Clear();
			PlayerHost.Stop();
			Assert.Empty(errors);
		}
	}

	[Fact]
	public void ARefusedLoginStaysOnTheLoginScreenAndSaysWhy()
	{
		using (new GameRun("refused"))
		{
			GameRun.ReachLoginScreen();
			PlayerHost.Tap("button_LoginQQ");
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "账号系统错误，请稍后再试", 600));
			Assert.Equal(EStateType.Login, CGameRoot.CurState);
			// The login screen keeps its login button after the refusal.
			Assert.NotNull(PlayerHost.FindActive("button_LoginQQ"));
		}
	}

	[Fact]
	public void AClaimAfterTheConnectionDroppedAsksToReconnectThenLogsInAgainAndGoesThrough()
	{
		using (new GameRun("tasks", "drop"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Task"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("mButtonSum"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "无法连接到服务器，是否尝试重新连接？", 600));
			// The claim is not sent while the connection is down.
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_DRAW_TASK_AWARD));
			Assert.True(PlayerHost.Tap("button_OK"));
			// After OK, the game logs in again and the claim goes through, showing its award
			// count.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_awardOneGO/Award1/m_count") == "X200", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_DRAW_TASK_AWARD));
			Assert.True(CGameSystem.NetSys.IsConnected());
		}
	}
}
