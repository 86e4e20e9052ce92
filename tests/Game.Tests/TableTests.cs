/*
 * Starts a game run on the "existing" setup, waits for the login state, then looks up gift rows by
 * key and checks their fields, plus a key with no row.
 */
using ResTable;
using Xunit;

public class TableTests
{
	[Fact]
	public void TheGameLoadsItsTablesAndFindsRowsByKey()
	{
		using (new GameRun("existing"))
		{
			// Waits up to 900 frames for login; the test fails if that state never arrives.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.Login, 900));
			CRecordMgrSys records = CGameRoot.GetGameSystem<CRecordMgrSys>();
			ResGift first = records.GetRecord<ResGift>(CRecordMgrSys.cIdxGift, 1);
			ResGift second = records.GetRecord<ResGift>(CRecordMgrSys.cIdxGift, 2);
			Assert.Equal(10, first.iPrice);
			Assert.Equal("鲜花", CUtility.TdrBytesToString(first.szName));
			Assert.Equal(100, second.iPrice);
			// A key with no matching row is expected to return null rather than throw.
			Assert.Null(records.GetRecord<ResGift>(CRecordMgrSys.cIdxGift, 3));
		}
	}
}
