/*
 * Pairs a 16-bit node type with node data whose layout that type selects. The type is always
 * written or read before the data, because the data's pack, unpack and load use it as their
 * selector. construct builds the data member for whatever wNodeType holds at that moment, so set
 * the type first. load is unpack with disableEndian called on the buffer first. Versions run from
 * 1 to 7.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs
{
	public class TreeNodeEntry
	{
		public ushort wNodeType;
		public TreeNodeData stNodeData;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 7;

		public TreeNodeEntry()
		{
			// Only the wrapper is created here, and its category or leaf member is made later by
			// the selector.
			stNodeData = new TreeNodeData();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = stNodeData.construct((long)wNodeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeUInt16(wNodeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stNodeData.pack((long)wNodeType, ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// The type just read picks whether a category, a leaf, or nothing follows.
			iRet = srcBuf.readUInt16(ref wNodeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stNodeData.unpack((long)wNodeType, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian runs before the version check and before any field is read.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt16(ref wNodeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stNodeData.load((long)wNodeType, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[wNodeType]", "{0:d}", wNodeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stNodeData]", true);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The same wNodeType selects which member is printed, and a missing member prints
			// nothing.
			iRet = stNodeData.visualize((long)wNodeType, ref destBuf, 0 > indent ? indent : indent + 1, separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
