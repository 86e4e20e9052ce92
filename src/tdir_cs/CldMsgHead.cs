/*
 * Holds a message head made of a base part and an extension part, where the extension's layout is
 * chosen by the base part's bCmd. Every operation handles stBase before stExt, because stExt is
 * packed, read or printed by the selector taken from stBase. load works like unpack, except that
 * it first calls disableEndian on the read buffer. Versions go from 1 to 5, and a cutVer of 0 or
 * above 5 is treated as 5.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs
{
	public class CldMsgHead
	{
		public TPDUBase stBase;
		public TPDUExt stExt;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 5;

		public CldMsgHead()
		{
			stBase = new TPDUBase();
			stExt = new TPDUExt();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = stBase.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// stBase is constructed first so that stExt is built for the bCmd that stBase holds
			// after construction.
			iRet = stExt.construct((long)stBase.bCmd);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = stBase.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stExt.pack((long)stBase.bCmd, ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = stBase.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// bCmd has just been read from the buffer, so the extension is read in the form that
			// the incoming command names.
			iRet = stExt.unpack((long)stBase.bCmd, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian runs before the version check, so the read buffer stays switched even
			// when CUTVER_TOO_SMALL is returned.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = stBase.load(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stExt.load((long)stBase.bCmd, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stBase]", true);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// A negative indent is passed through unchanged. Otherwise nested fields print one
			// level deeper.
			iRet = stBase.visualize(ref destBuf, 0 > indent ? indent : indent + 1, separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stExt]", true);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = stExt.visualize((long)stBase.bCmd, ref destBuf, 0 > indent ? indent : indent + 1, separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
