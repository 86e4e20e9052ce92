using csproto;
using Xunit;

// Money and mail from the main page: buying diamonds (billing), gold and energy (diamonds), the first
// recharge, the month card, the noble page, mail and notices.
public class MoneyMailTests
{
	[Fact]
	public void BuyDiamondsAsksBillingForKindOneAtThePlayersLevelAndGrantsNothing()
	{
		using (new GameRun("existing"))
		{
			GameRun.ToMainPage();
			// Logged waits up to 600 frames after the steps for a billing line, so a payment
			// logged late is still caught. Kind 1 at level 7 names the payment kind and the level
			// the login gave.
			string log = GameRun.Logged("billing:", () =>
			{
				Assert.True(PlayerHost.Tap("token_Diamond/button_AddToken"));
				PlayerHost.Frames(30);
			});
			Assert.Contains("billing: asked to pay kind 1 at level 7", log);
			// Billing pays nothing here, so diamonds stay at the login's 88 and no money purchase
			// reaches the server.
			Assert.Equal("88", GameRun.Label("token_Diamond/label_Token"));
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_MONEY));
		}
	}

	[Fact]
	public void BuyGoldListsThePacksConfirmsThenShowsTheBoughtGoldAndTheNewMoney()
	{
		using (new GameRun("buy-gold"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("token_Gold/button_AddToken"));
			// The gold list must open within 30 frames, its pack giving 1000 gold for 10 diamonds.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("BuyTokenItem(Clone)/label_Amount") == "x 1000", 30));
			Assert.Equal("10", GameRun.Label("BuyTokenItem(Clone)/label_Price"));
			Assert.True(PlayerHost.Tap("BuyTokenItem(Clone)/eventListener_Item"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "确认购买金币 x 1000吗？", 30));
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "成功购买1000金币", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_MONEY));
			// 1777 and 78 are 777 + 1000 and 88 − 10: the pack's gold is added and its price is
			// taken off the login's money.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Gold/label_Token") == "1777", 30));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Diamond/label_Token") == "78", 30));
		}
	}

	[Fact]
	public void BuyGoldWithTooFewDiamondsOffersDiamondsAndBuysNoGold()
	{
		using (new GameRun("buy-poor"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("token_Gold/button_AddToken"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("BuyTokenItem(Clone)/eventListener_Item"), 30));
			// With too few diamonds the confirm dialog becomes an offer to buy diamonds, and
			// confirming it goes to billing.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "你的钻石不足,是否购买", 30));
			string log = GameRun.Logged("billing:", () =>
			{
				Assert.True(PlayerHost.Tap("button_OK"));
				PlayerHost.Frames(30);
			});
			Assert.Contains("billing: asked to pay kind 1 at level 7", log);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_MONEY));
			// Gold stays at the login's 777.
			Assert.Equal("777", GameRun.Label("token_Gold/label_Token"));
		}
	}

	[Fact]
	public void FirstRechargeClaimSendsTheRequestAndShowsTheFourAwardsAndTheNewDiamonds()
	{
		using (new GameRun("first-charge"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_FirstCharge"));
			// The caption reads 领取奖励 when the reply marks the first recharge as paid. The unpaid
			// run sees 前往充值 instead.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("FirstSaleTipsUI(Clone)/m_BtnCaption") == "领取奖励", 30));
			Assert.True(PlayerHost.Tap("FirstSaleTipsUI(Clone)/m_BtnClick"));
			// The fourth award's name is awaited as the sign the claim's reply is shown.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_ItemInfo3/name") == "粉红诱惑", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_RECHARGE_REWARDS));
			Assert.Equal(new[] { "钻石", "点赞鲜花", "为你倾心礼物" }, new[] { GameRun.Label("m_ItemInfo0/name"), GameRun.Label("m_ItemInfo1/name"), GameRun.Label("m_ItemInfo2/name") });
			Assert.Equal("120", GameRun.Label("m_ItemInfo0/num"));
			// 208 = 88 + 120, the diamond award added. The first-recharge button then leaves the
			// main page.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Diamond/label_Token") == "208", 30));
			Assert.Null(PlayerHost.FindActive("button_FirstCharge"));
		}
	}

	[Fact]
	public void MonthCardShowsTheDaysAndDiamondsLeftAndClaimsTheDaysDiamonds()
	{
		using (new GameRun("month-card"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_SuperAward"), 30));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_BtnCaption") == "领取钻石", 30));
			// The 880 diamonds left are 10 days × 88, the daily amount claimed below.
			Assert.Equal("超级月卡生效中，剩余[72ff00]10天[-]，你还可以领取[ffe013]880钻[-]", GameRun.Label("m_Tips"));
			Assert.True(PlayerHost.Tap("m_BtnBuyClick"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "月卡今日奖励88钻已经到账", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_MONTH_REBATE));
			// 176 = 88 + 88 once the day's diamonds arrive.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("token_Diamond/label_Token") == "176", 30));
		}
	}

	[Fact]
	public void UnpaidBillingForTheFirstRechargeAndTheMonthCardGrantsNothing()
	{
		using (new GameRun("unpaid"))
		{
			GameRun.ToMainPage();
			// Both pages are opened inside one Logged call, so both payments' lines are collected.
			// All the steps and 60 frames run before Logged waits for its first line.
			string log = GameRun.Logged("billing:", () =>
			{
				Assert.True(PlayerHost.Tap("button_FirstCharge"));
				Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("FirstSaleTipsUI(Clone)/m_BtnCaption") == "前往充值", 30));
				Assert.True(PlayerHost.Tap("FirstSaleTipsUI(Clone)/m_BtnClick"));
				Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_SuperAward"), 30));
				Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_BtnCaption") == "立刻购买", 30));
				Assert.True(PlayerHost.Tap("m_BtnBuyClick"));
				PlayerHost.Frames(60);
			});
			Assert.Contains("billing: asked to pay kind 1 at level 7", log);
			Assert.Contains("billing: asked to pay kind 2 at level 7", log);
			Assert.Equal("88", GameRun.Label("token_Diamond/label_Token"));
			// Nothing is granted and no dialog is left open. Diamonds stay 88, and the
			// first-recharge button stays.
			Assert.Null(PlayerHost.FindActive("label_Content"));
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_RECHARGE_REWARDS));
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_MONTH_REBATE));
			Assert.NotNull(PlayerHost.FindActive("button_FirstCharge"));
		}
	}

	[Fact]
	public void NobleShowsTheVipPagePagesThroughTheLevelsAndShowsALevelUpWithItsGifts()
	{
		using (new GameRun("noble"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_TopUp"));
			// The page opens on the player's level, 3, with 400 of 500 toward level 4. The 100
			// diamonds shown are what is left: 500 − 400.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_Title") == "贵族3特权", 60));
			Assert.Equal("400/500", GameRun.Label("m_Lab_Progress"));
			Assert.Equal("100", GameRun.Label("m_Lab_Diamond_Num"));
			Assert.Equal("贵族4", GameRun.Label("m_Lab_NextLevelName"));
			Assert.StartsWith("特权1: 每日免费鲜花数+3\n\n特权2: 单局游戏经验加成15%", GameRun.Label("m_Lab_Content"));
			int pages = 0;
			while (PlayerHost.Tap("m_Btn_Right")) pages++;
			Assert.Equal(9, pages);
			Assert.Equal("黄金贵族3特权", GameRun.Label("m_Lab_Title"));
			Assert.Equal("x6000", GameRun.Label("m_Tab_Gift/m_Spr_GiftNode0/m_Lab_GiftText"));

			// The heartbeat's reply brings a recharge total and a VIP level-up.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_EL_TipConfirm") != null, 900));
			// The page follows the new level with no tap: its title and progress change to level 4
			// with 600 of 1000.
			Assert.NotNull(PlayerHost.FindActive("m_Spt_Tip/m_Spt_Num3"));
			Assert.Equal("贵族4特权", GameRun.Label("m_Lab_Title"));
			Assert.Equal("600/1000", GameRun.Label("m_Lab_Progress"));
			// Confirming the tip opens the level's gifts. Confirming those and returning goes back
			// to the main page.
			Assert.True(PlayerHost.Tap("m_EL_TipConfirm"));
			Assert.Equal("贵族4特权", GameRun.Label("m_Lab_GiftTitle"));
			Assert.Equal("x2000", GameRun.Label("m_Spt_Gift/m_Spr_GiftNode0/m_Lab_GiftText"));
			Assert.Equal("x40", GameRun.Label("m_Spt_Gift/m_Spr_GiftNode1/m_Lab_GiftText"));
			Assert.True(PlayerHost.Tap("m_EL_GiftConfirm"));
			Assert.True(PlayerHost.Tap("m_Btn_Return"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 60));
		}
	}

	[Fact]
	public void MailListsARowPerMailClaimsAnAttachmentAndGoesBack()
	{
		using (new GameRun("mail"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Mail"));
			// Row 0_2 in the second content table is awaited as the sign the list is filled.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_Content2/m_Table/0_2") != null, 60));
			Assert.Equal("送给您200个金币", GameRun.Label("0_2/m_DisPlayText"));
			Assert.Equal("送给您50个钻石", GameRun.Label("0_1/m_DisPlayText"));
			Assert.Equal("小明", GameRun.Label("m_Content1/m_Table/1_3/m_PlayerName"));
			Assert.NotNull(PlayerHost.FindActive("m_Content1/m_Table/5_4"));
			// Each red point shows 2, and claiming one leaves 1 on the second.
			Assert.Equal("2", GameRun.Label("m_RedPoints0/Label"));
			Assert.Equal("2", GameRun.Label("m_RedPoints1/Label"));
			Assert.True(PlayerHost.Tap("0_2"));
			// The claimed row disappears once the reply is handled.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("0_2") == null, 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_MAILACCESSORY));
			Assert.Equal("1", GameRun.Label("m_RedPoints1/Label"));
			Assert.True(PlayerHost.Tap("MailMainUI(Clone)/button_Back"));
			// Gold is awaited at 977 on the main page: 777 plus the mail's 200.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage && GameRun.Label("token_Gold/label_Token") == "977", 60));
		}
	}

	[Fact]
	public void MailListsTheNewestFirstAcrossAYearEnd()
	{
		using (new GameRun("mail", "mail-newyear"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Mail"));
			// The later folder's replies add row 0_6, and the rows come newest first, so its
			// 300-gold mail leads the earlier two.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_Content2/m_Table/0_6") != null, 60));
			Assert.Equal(new[] { "送给您300个金币", "送给您200个金币", "送给您50个钻石" }, GameRun.Rows("m_Content2/m_Table", "m_DisPlayText"));
		}
	}

	[Fact]
	public void MailOverTheLovePointCapAsksNothingAndARefusedClaimKeepsTheRow()
	{
		using (new GameRun("mail", "mail-refused"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Mail"));
			// 5_4 carries love points over the cap, so tapping it only warns and asks nothing of
			// the server.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("5_4"), 60));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "当前爱心积分已达到上限，无法继续领取，快去开启一些爱心幸运心吧！", 30));
			Assert.True(PlayerHost.Tap("button_Cancel"));
			PlayerHost.Frames(30);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_MAILACCESSORY));
			// The refused claim's request is sent, yet the row stays, the count stays 2 and the
			// mail page stays open.
			Assert.True(PlayerHost.Tap("0_2"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_GET_MAILACCESSORY), 300));
			PlayerHost.Frames(30);
			Assert.NotNull(PlayerHost.FindActive("0_2"));
			Assert.Equal("2", GameRun.Label("m_RedPoints1/Label"));
			Assert.Equal(EStateType.MainMail, CGameRoot.CurState);
		}
	}

	[Fact]
	public void LoginNoticesShowInPriorityOrderAndAMailNoticeOpensItsEnvelope()
	{
		using (new GameRun("existing"))
		{
			// Notices show at the login screen before login, highest priority first: 活动, then 维护.
			// Closing the last one closes the envelope.
			GameRun.ReachLoginScreen();
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelTitle") == "活动", 300));
			Assert.Equal("周末双倍金币活动开启！", GameRun.Label("m_labelText"));
			Assert.True(PlayerHost.Tap("m_BtnClick"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelTitle") == "维护", 30));
			Assert.True(PlayerHost.Tap("m_BtnClick"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("MailNoticeEnvelopeUI(Clone)") == null, 30));

			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Mail"));
			// A notice in the mail's first tab opens in the same envelope and hides the mail page
			// until it is closed.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_Content0/m_Table/1"), 60));
			Assert.Equal("欢迎", GameRun.Label("m_labelTitle"));
			Assert.Equal("欢迎来到游戏，祝你玩得开心！", GameRun.Label("m_labelText"));
			Assert.Null(PlayerHost.FindActive("MailMainUI(Clone)"));
			Assert.True(PlayerHost.Tap("m_BtnClick"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("MailMainUI(Clone)") != null, 30));
			Assert.Null(PlayerHost.FindActive("MailNoticeEnvelopeUI(Clone)"));
		}
	}
}
