/*
 * Carries a directory tree response: a node count, a pack flag, a data length and up to 64000
 * signed bytes of node data. Only the first wDataLen bytes of szNodeData go on the wire. Pack
 * writes the count, the flag and the length, then that many bytes. unpack and load read the same
 * order, and load first calls disableEndian on the buffer. wNodeCount and chPackFlag are copied as
 * they are and never checked against the data. With wDataLen 3, a record takes 2 + 1 + 2 + 3 = 8
 * bytes.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs
{
	public class GetDirTreeRsp
	{
		public ushort wNodeCount;
		public sbyte chPackFlag;
		public ushort wDataLen;
		public sbyte[] szNodeData;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public GetDirTreeRsp()
		{
			// Allocated at the 64000-byte cap, so any length accepted when reading fits.
			szNodeData = new sbyte[64000];
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeUInt16(wNodeCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeInt8(chPackFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wDataLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The length is checked only after it is written, so on this error the length field is
			// already in the buffer.
			if (64000 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Catches a szNodeData replaced by an array shorter than wDataLen.
			if (szNodeData.Length < wDataLen) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < wDataLen; i++)
			{
				iRet = destBuf.writeInt8(szNodeData[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt16(ref wNodeCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt8(ref chPackFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wDataLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (64000 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Bytes past wDataLen are not cleared and keep whatever an earlier read left there.
			for (int i = 0; i < wDataLen; i++)
			{
				iRet = srcBuf.readInt8(ref szNodeData[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt16(ref wNodeCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt8(ref chPackFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wDataLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (64000 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			for (int i = 0; i < wDataLen; i++)
			{
				iRet = srcBuf.readInt8(ref szNodeData[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[wNodeCount]", "{0:d}", wNodeCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The flag is printed as two hex digits.
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPackFlag]", "0x{0:x2}", chPackFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[wDataLen]", "{0:d}", wDataLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The same cap is applied before printing, so an oversized length prints no data at
			// all.
			if (64000 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szNodeData]", wDataLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			for (int i = 0; i < wDataLen; i++)
			{
				iRet = destBuf.sprintf("0x{0:x2}", szNodeData[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			// The separator written after the bytes ends the array's line.
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
