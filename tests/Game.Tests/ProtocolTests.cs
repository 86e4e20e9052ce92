/*
 * Round-trips client–server messages through the TDR pack and unpack calls into a fixed byte
 * buffer and checks that the fields come back unchanged. Each test fills a head and the body
 * member chosen by the command ID, packs it, then unpacks the same bytes into a fresh message. One
 * test covers a login request. The other covers a login response with nested account info.
 */
using csproto;
using tsf4g_tdr_csharp;
using Xunit;

public class ProtocolTests
{
	[Fact]
	public void RequestHeadAndBodyUnpackToTheSameFields()
	{
		CSMsgRequest sent = new CSMsgRequest();
		// The request is constructed before its head is set. The received message is also
		// constructed before unpack, while the response test constructs only the selected body.
		sent.construct();
		sent.stHead.iCmdID = csprotoMacros.CS_REQ_ACCOUNT_LOGIN;
		sent.stHead.dwMsgSeq = 7;
		// select with the command ID gives the body member for that command. Cast to the login
		// request, it is the object filled below, so these values are the ones packed.
		CSReqAccountLogin login = (CSReqAccountLogin)sent.stBody.select(csprotoMacros.CS_REQ_ACCOUNT_LOGIN);
		login.construct();
		CUtility.StringToTdrBytes(login.szOpenID, "open-id-1");
		login.wScreenWidth = 1280;
		login.fDensity = 1.5f;

		byte[] buffer = new byte[4096];
		int used = 0;
		// pack writes at most buffer.Length bytes and reports in used how many it wrote. Unpack is
		// then bounded by that count, not by the whole buffer.
		Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, sent.pack(ref buffer, buffer.Length, ref used, 0));

		CSMsgRequest got = new CSMsgRequest();
		got.construct();
		int read = 0;
		Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, got.unpack(ref buffer, used, ref read, 0));
		// Unpacking must consume exactly the bytes pack wrote, no more and no fewer.
		Assert.Equal(used, read);
		Assert.Equal(csprotoMacros.CS_REQ_ACCOUNT_LOGIN, got.stHead.iCmdID);
		Assert.Equal(7u, got.stHead.dwMsgSeq);
		CSReqAccountLogin gotLogin = got.stBody.stAccLogin;
		Assert.Equal("open-id-1", CUtility.TdrBytesToString(gotLogin.szOpenID));
		Assert.Equal(1280, gotLogin.wScreenWidth);
		Assert.Equal(1.5f, gotLogin.fDensity);
	}

	[Fact]
	public void AccountLoginResponseUnpacksWithItsAccountInfo()
	{
		CSMsgResponse sent = new CSMsgResponse();
		sent.stHead.iCmdID = csprotoMacros.CS_RES_ACCOUNT_LOGIN;
		CSResAccountLogin login = (CSResAccountLogin)sent.stBody.select(csprotoMacros.CS_RES_ACCOUNT_LOGIN);
		login.construct();
		CSAccountInfo info = login.stDetail.stAccInfo;
		info.ullAccountGID = 123456789012UL;
		info.dwCltMsgSeq = 41;
		info.stBasic.iGold = 500;
		info.stBasic.iDiamond = 20;
		info.stBasic.wLevel = 3;
		info.wLeftFreeLikeSongNum = 2;

		byte[] buffer = new byte[65536];
		int used = 0;
		Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, sent.pack(ref buffer, buffer.Length, ref used, 8));

		CSMsgResponse got = new CSMsgResponse();
		int read = 0;
		Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, got.unpack(ref buffer, used, ref read, 8));
		CSAccountInfo gotInfo = got.stBody.stAccLogin.stDetail.stAccInfo;
		// dwResult is never assigned in this test, so it is expected to round-trip as zero.
		Assert.Equal(0u, got.stBody.stAccLogin.dwResult);
		Assert.Equal(123456789012UL, gotInfo.ullAccountGID);
		Assert.Equal(41u, gotInfo.dwCltMsgSeq);
		Assert.Equal(500, gotInfo.stBasic.iGold);
		Assert.Equal(20, gotInfo.stBasic.iDiamond);
		Assert.Equal(3, gotInfo.stBasic.wLevel);
		Assert.Equal(2, gotInfo.wLeftFreeLikeSongNum);
	}
}
