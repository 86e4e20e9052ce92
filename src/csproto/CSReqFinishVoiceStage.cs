/*
 * Serializes the result of a finished voice stage: a song resource id, a grade, a skill score,
 * four unsigned 16-bit judgment counters, then a nested CSStageNoteDataVerify record. The
 * constructor allocates the nested record and construct forwards to it. Pack and unpack write or
 * read the flat fields in declaration order, then hand the rest of the buffer to that record with
 * the normalized cutVer.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqFinishVoiceStage : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public int iSongResID;
		public ushort wGrade;
		public int iSkillScore;
		/// <summary>
		/// The four counters wAmazing, wPerfect, wGreat and wMiss are each unsigned 16-bit on the
		/// wire, so each holds 0 to 65535.
		/// </summary>
		public ushort wAmazing;
		public ushort wPerfect;
		public ushort wGreat;
		public ushort wMiss;
		public CSStageNoteDataVerify stNoteData;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSReqFinishVoiceStage()
		{
			// Created here so that construct, pack and unpack can use it without allocating.
			stNoteData = new CSStageNoteDataVerify();
		}

		public TdrError.ErrorType construct()
		{
			// construct succeeds only if the nested record's construct does, and that record's
			// error is returned as is.
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = stNoteData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// For example, cutVer 0 or 3 becomes 1; with BASEVERSION also at 1, the value passed
			// on to stNoteData is then 1.
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// The field order here must mirror unpack exactly. Swapping, say, wGrade and
			// iSkillScore would shift every later field on decode.
			iRet = destBuf.writeInt32(iSongResID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wGrade);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeInt32(iSkillScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wAmazing);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wPerfect);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wGreat);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wMiss);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The nested record is written last, so its bytes follow wMiss directly.
			iRet = stNoteData.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize reports the read position even after a failure partway through the fields.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readInt32(ref iSongResID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wGrade);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt32(ref iSkillScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wAmazing);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wPerfect);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wGreat);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wMiss);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The nested record reads from where wMiss ended.
			iRet = stNoteData.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
