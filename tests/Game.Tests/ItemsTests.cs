using csproto;
using UnityEngine;
using Xunit;

public class ItemsTests
{
	// Taps the row of a list whose m_name label reads name.
	static bool TapRow(string list, string name)
	{
		// Only the first row whose label matches is tapped, and the result is that tap's. A list
		// that isn't shown, or a row without m_name, throws a NullReferenceException rather than
		// returning false.
		foreach (Transform row in PlayerHost.FindActive(list).transform)
			if (row.Find("m_name").GetComponent<UILabel>().text == name) return UICamera.Tap(row.gameObject);
		// No matching row gives false, which the callers' Assert.True turns into a failure.
		return false;
	}

	[Fact]
	public void ShopListsTheMartRowsBuysATriedOnOutfitAndReportsARefusedPropBoughtInACount()
	{
		using (new GameRun("shop"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Shop"));
			// The last row's name is awaited because the list fills after the shop opens. The rows
			// then follow the list's child order.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Item2/m_Lab_Name") == "礼包", 300));
			Assert.Equal(new[] { "白衬衫", "大喇叭", "礼包" }, GameRun.Rows("m_InfinitList/table", "m_Lab_Name"));
			Assert.Equal(new[] { "100", "100", "10" }, GameRun.Rows("m_InfinitList/table", "m_Lab_Num"));
			// The cart count stays hidden until an outfit is tried on.
			Assert.Null(PlayerHost.FindActive("m_Lab_ShopCartCount_Text"));

			// Tapping the row tries the outfit on, which puts it in the cart (count 1) and shows
			// its charm.
			Assert.True(PlayerHost.Tap("Item0"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_ShopCartCount_Text") == "1", 300));
			Assert.Equal("10", GameRun.Label("UI_store(Clone)/m_Lab_Charm"));
			Assert.True(PlayerHost.Tap("Item0/m_EL_Buy"));
			Assert.Equal("白衬衫", GameRun.Label("m_Spt_BuyOneFrame/m_SpriteCloseName"));
			Assert.Equal("100", GameRun.Label("m_Spt_BuyOneFrame/m_MoneyLabel"));
			Assert.True(PlayerHost.Tap("eventListener_Button_Buy"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "购买成功", 300));
			// The request is checked only after the success text is awaited, so the reply has come
			// back by then.
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_EQUIP));

			Assert.True(PlayerHost.Tap("button_Sure"));
			Assert.True(PlayerHost.Tap("Item1/m_EL_Buy"));
			// Adding once raises the count from 1 to 2, and the total follows the unit price: 2 ×
			// 100 = 200, the price the row showed.
			Assert.True(PlayerHost.Tap("m_Spt_Frame/m_EL_Add"));
			Assert.Equal("2个", GameRun.Label("m_Spt_Frame/m_Lab_Count"));
			Assert.Equal("200", GameRun.Label("m_Spt_Frame/m_Lab_Money"));
			Assert.True(PlayerHost.Tap("m_Spt_Frame/m_EL_Buy"));
			// The request is sent but the reply refuses it, so the failure text shows instead of
			// the success one.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "购买失败", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_PROPS));
		}
	}

	[Fact]
	public void TooLittleGoldShowsTheShortfallAndSendsNoPurchase()
	{
		using (new GameRun("poor"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Shop"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Item0/m_EL_Buy"), 300));
			Assert.True(PlayerHost.Tap("eventListener_Button_Buy"));
			// The shortfall dialog must show on the frame of the tap, as no frames run before the
			// label is read.
			Assert.Equal("你的金币不足，还差50个金币，是否购买", GameRun.Label("label_Content"));
			PlayerHost.Frames(30);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_EQUIP));
			// The buy frame stays open under the dialog.
			Assert.NotNull(PlayerHost.FindActive("m_Spt_BuyOneFrame"));
		}
	}

	[Fact]
	public void BagShowsOutfitsAndPropsWearsOneDeletesAPropAndSavesTheOutfitOnBack()
	{
		using (new GameRun("bag"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.Tap("button_Bag"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Item1/m_Lab_Name") == "白衬衫", 300));
			// Count texts differ by kind: a permanent outfit reads 永久 x1, and a timed one shows
			// the time left.
			Assert.Equal(new[] { "永久 x1", "2天3小时" }, GameRun.Rows("m_InfinitList/table", "m_Lab_CountText"));
			// Capacity reads used / limit, here for outfits. The props tab shows its own limit of
			// 80.
			Assert.Equal("2 / 450", GameRun.Label("m_Lab_Capacity"));

			// Tapping an outfit row wears it, which the row marks with m_Spt_Wearing.
			Assert.True(PlayerHost.Tap("Item1"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Item1/m_Spt_Wearing") != null, 300));

			Assert.True(PlayerHost.Tap("m_EL_PropFilter"));
			Assert.Equal(new[] { "大喇叭", "礼包" }, GameRun.Rows("m_InfinitList/table", "m_Lab_Name"));
			Assert.Equal(new[] { "x3", "x2" }, GameRun.Rows("m_InfinitList/table", "m_Lab_CountText"));
			Assert.Equal("2 / 80", GameRun.Label("m_Lab_Capacity"));
			// The first tap turns on delete mode and shows each row's delete button. The row's
			// button then asks for confirmation.
			Assert.True(PlayerHost.Tap("Bag(Clone)/m_EL_Del"));
			Assert.True(PlayerHost.Tap("Item0/m_Spt_Del/m_EL_Del"));
			Assert.Equal("物品删除后不可撤销，是否确定删除？", GameRun.Label("label_Content"));
			Assert.True(PlayerHost.Tap("button_OK"));
			// 2 / 80 drops to 1 / 80 once the delete's reply is handled, and only the gift row is
			// left.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_Capacity") == "1 / 80", 300));
			Assert.Equal(new[] { "礼包" }, GameRun.Rows("m_InfinitList/table", "m_Lab_Name"));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_DELETE_BAG_PROP));

			// The worn outfit is saved on leaving the bag. After the return, the wear list holds
			// 101040001 and the update request has been sent.
			Assert.True(PlayerHost.Tap("button_Back"));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage, 300));
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.GetGameSystem<CShopSys>().m_listWearClothing.Exists(e => e.iResID == 101040001), 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_UPDATE_WEAR_EQUIP));
		}
	}

	[Fact]
	public void MusicBoxBuysTheMissingKeyThenDrawsAndShowsTheAwardTheReplyNames()
	{
		using (new GameRun("musicbox"))
		{
			GameRun.ToMainPage();
			// Tap is retried each frame for up to 100 frames, since the button may not take taps
			// at first.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Gacha"), 100));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_limitValueLabel") == "7", 300));
			Assert.Equal("秀场抽奖", GameRun.Label("TabItem(Clone)/m_typeLabel"));
			Assert.Equal(new[] { "白衬衫", "金币" }, GameRun.Rows("m_awardTable", "m_awardName"));
			Assert.Equal(new[] { "7天", "X100" }, GameRun.Rows("m_awardTable", "m_count"));

			// A single draw with no key first buys a card with the props purchase, then sends the
			// lottery request.
			Assert.True(PlayerHost.Tap("m_buttonOne"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_awardShowPanel") != null, 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MART_BUY_PROPS));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_LOTTERY));
			// The award panel is tapped twice, on separate frames, before the single award shows.
			Assert.True(PlayerHost.Tap("m_awardShowPanel"));
			PlayerHost.Frames(1);
			Assert.True(PlayerHost.Tap("m_awardShowPanel"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_awardOneGO/Award1/m_awardName") == "白衬衫", 600));
			Assert.Equal("7天", GameRun.Label("m_awardOneGO/Award1/m_count"));
			// The tip reports the key bought on the way: 10 diamonds for 1 card.
			Assert.Equal("已使用10钻石购买了1张星运卡!", GameRun.Label("m_buyPropTips"));
		}
	}

	[Fact]
	public void GodArmorLevelsUpWithAMaterialAndAdvancesToTheLevelsTheRepliesName()
	{
		using (new GameRun("godarmor"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_MagicHouse"), 100));
			// Gold 777 is awaited first, as the sign the page has filled, and diamonds 88 are then
			// read at once.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_goldCountLabel") == "777", 300));
			Assert.Equal("88", GameRun.Label("m_diamondCountLabel"));

			// Each material slot opens the item list. TapRow chooses the item by name, and
			// m_okClick puts it in the slot.
			Assert.True(PlayerHost.Tap("m_upgradeGrid/MaterialPrefab(Clone)"));
			Assert.True(TapRow("m_itemScrollView/m_table", "白衬衫"));
			Assert.True(PlayerHost.Tap("m_okClick"));
			// Level 1 of 10 with 40 of 100 experience. The second material then shows +10
			// experience.
			Assert.Equal("1/10", GameRun.Label("m_equipLevel"));
			Assert.Equal("40/100", GameRun.Label("m_currentExp"));
			Assert.True(PlayerHost.Tap("m_itemGrid1/MaterialPrefab(Clone)"));
			Assert.True(TapRow("m_itemScrollView/m_table", "短发"));
			Assert.True(PlayerHost.Tap("m_okClick"));
			Assert.Equal("+10", GameRun.Label("m_addExp"));
			Assert.True(PlayerHost.Tap("m_equipUpgeadeButtonClickEL"));
			// The new level 2/10 comes from the level-up reply.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_equipLevel") == "2/10", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_EQUIP_LEVEL_UP));

			Assert.True(PlayerHost.Tap("m_abvancePageButtonClickEL"));
			Assert.True(PlayerHost.Tap("m_advanceGrid/MaterialPrefab(Clone)"));
			Assert.True(TapRow("m_itemScrollView/m_table", "帆布鞋"));
			Assert.True(PlayerHost.Tap("m_okClick"));
			// Advancing raises the level cap from 10 to 20 for 50 diamonds. 11/20 after the reply
			// is the level the reply names, not one worked out from the page.
			Assert.Equal("10/10", GameRun.Label("m_currentMaxLevel"));
			Assert.Equal("10/20", GameRun.Label("m_nextCurrentMaxLevel"));
			Assert.Equal("50", GameRun.Label("m_advanceDiamondCount"));
			Assert.True(PlayerHost.Tap("m_equipAdvanceButtonClickEL"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_currentMaxLevel") == "11/20", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_EQUIP_STEP_UP));
		}
	}

	[Fact]
	public void IdolShowsAttributesThenTrainsOneAndShowsTheRankUpWindow()
	{
		using (new GameRun("idol"))
		{
			GameRun.ToMainPage();
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_Idol"), 100));
			// Popularity 1200 is awaited as the sign the page has filled. The other attributes and
			// the grid rows are read at once.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("mLabelRenQi") == "1200", 300));
			Assert.Equal("300", GameRun.Label("mLabelCaiFu"));
			Assert.Equal("45", GameRun.Label("mLabelMeiLi"));
			Assert.Equal(new[] { "唱功", "舞艺" }, GameRun.Rows("mItemGrid", "mName"));
			Assert.Equal(new[] { "LV40", "LV1" }, GameRun.Rows("mItemGrid", "mLevel"));

			Assert.True(PlayerHost.Tap("button_Training"));
			// Opening training shows today's count as 0 of 3, the first course's cost of 100 and
			// its gain of +30.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("AttrTraining(Clone)/mLabelTodayCnt") == "今日学习次数： 0/3", 300));
			Assert.Equal("初级声乐课", GameRun.Label("ClassItem0/mLabelName"));
			Assert.Equal("100", GameRun.Label("AttrTraining(Clone)/mLabelTrainCost"));
			Assert.Equal("+30", GameRun.Label("AddAttr0/Label"));
			Assert.True(PlayerHost.Tap("ClassItem0"));
			Assert.True(PlayerHost.Tap("mBtnLearn"));
			// The rank-up window may take many frames, hence the wait of 900. Its type sprite must
			// be L1.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("AttrLevelUp(Clone)/mType") != null, 900));
			Assert.Equal("L1", PlayerHost.FindActive("AttrLevelUp(Clone)/mType").GetComponent<UISprite>().spriteName);
			// Afterwards today's count is 1 of 3, and the trained attribute goes from LV40 to LV41
			// while the other stays LV1.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("AttrTraining(Clone)/mLabelTodayCnt") == "今日学习次数： 1/3", 900));
			Assert.Equal(new[] { "LV41", "LV1" }, GameRun.Rows("mAttrItemGrid", "mLabelLv"));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_LEARN_COURSE));
		}
	}
}
