using System.Collections.Generic;
using csproto;
using UnityEngine;
using Xunit;

// The jobs started from the main page: task list and tasks, login bonus, guides, activity rewards,
// settings and logout.
public class MainPageTests
{
	/// <summary>
	/// Task rows under the task list's table, in hierarchy order, which is the order the tests
	/// compare. The table must be active: if FindActive returns null, the call on it throws a
	/// NullReferenceException.
	/// </summary>
	static TaskItemUICtrl[] Rows()
	{
		return PlayerHost.FindActive("taskListController/scrollView/table").GetComponentsInChildren<TaskItemUICtrl>();
	}

	[Fact]
	public void TheTaskListShowsARowPerPushedTaskAndALockedButtonSaysItsLevel()
	{
		using (new GameRun("tasks"))
		{
			GameRun.ToMainPage();
			// The rows come from the "tasks" replies after the main page is shown, so the test
			// waits up to 100 frames for both rows instead of reading them at once.
			Assert.True(PlayerHost.FramesUntil(() => Rows().Length == 2, 100));
			TaskItemUICtrl[] rows = Rows();
			// The rows show task 2 before task 1. The sprites and types are matched to rows by
			// position, so the first row carries the finish mark and the second the new mark.
			Assert.Equal(new[] { 2, 1 }, System.Array.ConvertAll(rows, r => r.taskID));
			Assert.Equal(new[] { "Icon_Task_Finish", "Icon_Task_New" }, System.Array.ConvertAll(rows, r => r.sprite_Mark.spriteName));
			Assert.Equal("日常", rows[0].label_Type.text);

			// Tapping the disabled button opens no feature. It only shows a notice in
			// label_Content that names the level required.
			Assert.True(PlayerHost.Tap("button_Idol_Disable"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "角色等级达到8级时可以使用此功能", 100));
		}
	}

	[Fact]
	public void ATaskOpensWithItsProgressAndItsClaimShowsTheAward()
	{
		using (new GameRun("tasks"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => Rows().Length == 2, 100));
			// Opening a task asks the server for that one task's data. The window's labels are
			// filled only from the reply, so the wait is on the NPC name and the other labels are
			// read afterwards.
			Assert.True(PlayerHost.Tap("button_Task"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mTaskNpcName") == "节奏达人", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_SINGLE_TASK_DATA));
			Assert.Equal("跳一支舞吧", GameRun.Label("mTaskDesc"));
			Assert.Equal("进度：1 / 1", GameRun.Label("mTaskTargetDesc2"));
			Assert.Equal("X200", GameRun.Label("mLabelAward1"));

			// Claiming sends the draw request, shows the award panel with the reply's amount, and
			// removes the claimed task from the list, so the rows drop from 2 to 1.
			Assert.True(PlayerHost.Tap("mButtonSum"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_awardOneGO/Award1/m_count") == "X200", 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_DRAW_TASK_AWARD));
			Assert.Equal("金币", GameRun.Label("m_awardOneGO/Award1/m_awardName"));
			Assert.True(PlayerHost.FramesUntil(() => Rows().Length == 1, 100));

			// Tapping the award panel closes the whole task window. No level-up window may follow,
			// because this award raises no level.
			Assert.True(PlayerHost.Tap("m_awardOneGO"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Task2(Clone)") == null, 100));
			Assert.Null(PlayerHost.FindActive("LevelUpUI(Clone)"));
		}
	}

	[Fact]
	public void AnotherTaskOpenedOverAnOpenOneTakesItsPlaceAndCloses()
	{
		using (new GameRun("tasks"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => Rows().Length == 2, 100));
			Assert.True(PlayerHost.Tap("button_Task"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mTaskNpcName") == "节奏达人", 100));
			GameObject first = PlayerHost.FindActive("Task2(Clone)");

			// The second argument to Tap reaches another task button while the first window is
			// still open. The wait relies on the captured first window comparing equal to null
			// once it is gone, and FindActive with 2 shows that no second window was left beside
			// the new one.
			Assert.True(PlayerHost.Tap("button_Task", 2));
			Assert.True(PlayerHost.FramesUntil(() => first == null && GameRun.Label("mTaskNpcName") == "节奏达人", 100));
			Assert.Null(PlayerHost.FindActive("Task2(Clone)", 2));
			Assert.True(PlayerHost.Tap("mButtonClose"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Task2(Clone)") == null, 100));
		}
	}

	[Fact]
	public void ATaskLeftForTheShopBeforeItsOutfitIconLoadsGoesThere()
	{
		using (new GameRun("task-outfit"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => Rows().Length == 1, 100));
			Assert.True(PlayerHost.Tap("button_Task"));
			// The go button is retried with Tap inside FramesUntil until the tap succeeds. The
			// task window must close before the state turns to Shop, and the shop may take up to
			// 300 frames to load.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("mTaskGo"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Task2(Clone)") == null, 100));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.Shop, 300));
		}
	}

	[Fact]
	public void TheLoginBonusShowsThePushedDaysAndSendsTheFourteenDayClaim()
	{
		using (new GameRun("loginbonus"))
		{
			GameRun.ToMainPage();
			// Both login bonus panels, the 7-day and the 14-day, are pushed at login. The wait
			// holds until both receive buttons exist, and the marks then show which days are
			// received, active or out of reach.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_Receive14") != null && PlayerHost.FindActive("button_Receive") != null, 100));
			Assert.Equal("100", GameRun.Label("LoginBonusUIPrefab(Clone)/m_item1/m_labelPrice"));
			Assert.NotNull(PlayerHost.FindActive("LoginBonusUIPrefab(Clone)/m_item1/m_spriteReceive"));
			Assert.NotNull(PlayerHost.FindActive("LoginBonusUIPrefab(Clone)/m_item3/m_spriteBgActive"));
			Assert.Equal("x20", GameRun.Label("LoginBonus14DayUIPrefab(Clone)/m_item2/m_labelPrice"));
			Assert.Equal("x140", GameRun.Label("LoginBonus14DayUIPrefab(Clone)/m_item14/m_labelPrice"));
			Assert.NotNull(PlayerHost.FindActive("LoginBonus14DayUIPrefab(Clone)/m_item5/m_spriteBgActive"));
			Assert.NotNull(PlayerHost.FindActive("LoginBonus14DayUIPrefab(Clone)/m_item14/m_spriteBgBlack"));

			// Only the 14-day claim is sent, so only its button goes away while the 7-day button
			// stays.
			Assert.True(PlayerHost.Tap("button_Receive14"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_CONT_LOGIN_AWARD), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_Receive14") == null, 300));
			Assert.NotNull(PlayerHost.FindActive("button_Receive"));
		}
	}

	[Fact]
	public void ARefusedClaimSaysWhy()
	{
		// "refused-claim" is copied after "tasks", so its replies replace the same requests'
		// replies. Both the login bonus claim and the task award claim are refused: each shows a
		// notice, and neither shows a reward.
		using (new GameRun("tasks", "refused-claim"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Receive"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelContent") == "不能领取！", 100));
			Assert.Null(PlayerHost.FindActive("button_Receive"));

			Assert.True(PlayerHost.Tap("button_Task"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("mButtonSum"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "error:150004", 100));
			Assert.Null(PlayerHost.FindActive("m_awardShowPanel"));
		}
	}

	[Fact]
	public void GuidesListedAtLoginShowOneAtATimeAndTheReplyToATapClosesOne()
	{
		using (new GameRun("guides"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("MainPage_GuiderUICtrl(Clone)/m_panelFinish") != null, 100));
			// Five extra frames give a second guide time to appear. It must not, as guides show
			// one at a time.
			PlayerHost.Frames(5);
			Assert.Null(PlayerHost.FindActive("Charm_GuiderUICtrl(Clone)"));

			// The guide closes on the server's reply to the choose request, not on the tap itself.
			// Its enable flag is cleared before the next guide in the list opens.
			Assert.True(PlayerHost.Tap("m_panelFinish"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("MainPage_GuiderUICtrl(Clone)") == null, 100));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_NEWBIE_TEACH_CHOOSE));
			Assert.False(CGameRoot.GetGameSystem<GuiderSys>().m_bIsEnable[(int)EGuiderType.EMainPageGuider]);
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Charm_GuiderUICtrl(Clone)/m_dialogPanel1") != null, 100));
		}
	}

	[Fact]
	public void APushedActivityRewardOpensItsBoxListsTheRewardsAndCloses()
	{
		using (new GameRun("award"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("GameAwardUIPrefab(Clone)/m_title") == "开服庆典", 100));
			Assert.Null(PlayerHost.FindActive("m_scrollView"));

			// The box starts closed without its scroll view. The first tap on the prefab opens it,
			// and the second tap closes and destroys it.
			Assert.True(PlayerHost.Tap("GameAwardUIPrefab(Clone)"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_scrollView") != null, 200));
			GameObject table = PlayerHost.FindActive("m_scrollView/table");
			Assert.Equal(new[] { "X300", "X20" }, System.Array.ConvertAll(table.GetComponentsInChildren<AwardItemCtrl>(), a => a.m_count.text));
			Assert.Equal(new[] { "金币", "钻石" }, System.Array.ConvertAll(table.GetComponentsInChildren<AwardItemCtrl>(), a => a.m_awardName.text));

			Assert.True(PlayerHost.Tap("GameAwardUIPrefab(Clone)"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("GameAwardUIPrefab(Clone)") == null, 100));
		}
	}

	[Fact]
	public void SettingsShowThePlatformVersionAndQualityAndSwitchMusicAndSound()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Setting"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_platformInfoLabelTxt") == "已登录手Q", 100));
			Assert.Equal(EStateType.GameSetting, CGameRoot.CurState);
			Assert.Equal("QQ", PlayerHost.FindActive("m_QQorWeixinIcon").GetComponent<UISprite>().spriteName);
			Assert.Equal("版本号：1.0.0", GameRun.Label("m_labelVersion"));
			SettingSys settings = CGameRoot.GetGameSystem<SettingSys>();

			// Picking low quality takes effect in the same frame, so no wait is needed. Only the
			// low mark stays active, and the setting value changes with it.
			Assert.True(PlayerHost.Tap("m_LowClick"));
			Assert.NotNull(PlayerHost.FindActive("m_LowSprite"));
			Assert.Null(PlayerHost.FindActive("m_NormalSprite"));
			Assert.Null(PlayerHost.FindActive("m_HighSprite"));
			Assert.Equal(SettingSys.EnumDisplayMode.DisplayModeLow, settings.m_settingValue.m_displayMode);

			Assert.True(PlayerHost.Tap("m_panelMusicOn"));
			Assert.NotNull(PlayerHost.FindActive("m_panelMusicOff"));
			Assert.False(settings.m_settingValue.m_isMusicOn);
			Assert.True(PlayerHost.Tap("m_panelSoundEffectOn"));
			Assert.NotNull(PlayerHost.FindActive("m_panelSoundEffectOff"));
			Assert.False(CGameRoot.GetGameSystem<SoundTriggerSys>().enabled);

			Assert.True(PlayerHost.Tap("button_Back"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 100));
			// After going back, the settings and help buttons are retried each frame, because they
			// may not be tappable until the state change completes.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Setting"), 100));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Help"), 100));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.GuiderScene, 100));
		}
	}

	[Fact]
	public void LogoutGoesToLoginOnceAndAnotherAccountLogsIn()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Setting"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_LogOut") != null, 100));
			// The handler is added only after settings open, so it records just the changes that
			// follow the logout. The extra 20 frames would catch a second change, and the test
			// expects exactly one move to Login.
			List<EStateType> states = new List<EStateType>();
			CGameRoot.OnPostStateChange += (newState, oldState) => states.Add(newState);
			Assert.True(PlayerHost.Tap("button_LogOut"));
			GameRun.ReachLoginScreen();
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_ACCOUNT_LOGOUT));
			PlayerHost.Frames(20);
			Assert.Equal(new[] { EStateType.Login }, states.ToArray());

			Assert.True(PlayerHost.Tap("button_LoginWX"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 600));
			Assert.True(CGameRoot.GetGameSystem<CLoginSys>().IsWeiXin);
		}
	}
}
