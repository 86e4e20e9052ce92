/*
 * Six record types turn their public fields into bytes and back through the tsf4g TDR buffer
 * classes. Each one writes and reads its fields in one fixed order, so one side's pack matches the
 * other side's unpack. Each type's byte[] overloads check the array, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and hand off to the buffer overloads, which handle one field at a time and stop at
 * the first error code. Nested records are packed into the same buffer with the already-clamped
 * cutVer, so their bytes follow the parent's fields directly. Every type here has BASEVERSION and
 * CURRVERSION of 1, and only CSRoomInfo has a variable-length part: a count byte followed by that
 * many 64-bit entries.
 */
namespace csproto
{
/// <summary>
/// Wire layout is an 8-byte ullPartyID, a 1-byte bActionId, then whatever stOperateInfo writes; the
/// length of that last part is decided by CSOperateSendGiftInfo's own pack.
/// </summary>
public class CSNotifyRoomSendGift : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public ulong ullPartyID;
	 public byte bActionId;
	 public CSOperateSendGiftInfo stOperateInfo;	
	 /// <summary>
	 /// stOperateInfo must exist before pack or unpack runs, because both call methods on it
	 /// directly; if it were null they would throw instead of returning an error code.
	 /// </summary>
	 public CSNotifyRoomSendGift ()
	 {
	 	stOperateInfo = new CSOperateSendGiftInfo();
	 }
	
	/// <summary>
	/// Bounds for cutVer: pack and unpack raise 0, and lower anything above CURRVERSION, to
	/// CURRVERSION, then refuse any value below BASEVERSION with TDR_ERR_CUTVER_TOO_SMALL.
	/// </summary>
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	/// <summary>
	/// Only reports TDR_NO_ERROR; it resets no fields, so a reused instance keeps its previous
	/// values until unpack overwrites them.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	/// <summary>
	/// Refuses a null or empty array, or a size larger than the array; a size smaller than the
	/// array is accepted and limits how far the writer may go. The buffer and usedSize are updated
	/// only when packing succeeds, so on an error the caller's usedSize keeps its old value.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The caller's ref variable is set to the array the writer reports as its start, and
			// usedSize to the number of bytes it wrote.
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// Worked values: cutVer 0 becomes 1, cutVer 3 becomes 1 (CURRVERSION), and 1 stays 1.
		// Nested records receive this clamped value, not the caller's original one.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Fields go out in declared order. The first failing write returns its error and later
		// fields are not written, so the buffer may already hold some bytes of this record.
		ret = destBuf.writeUInt64(ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt8(bActionId);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = stOperateInfo.pack(ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
	
	/// <summary>
	/// Uses the same array checks as pack, but usedSize is set even when unpacking fails, so it
	/// shows how many bytes the reader had consumed up to that point.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	/// <summary>
	/// Reads fields in exactly the order pack wrote them. If one read fails, fields read before it
	/// already hold new values and later ones keep their old values.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt64(ref ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt8(ref bActionId);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// stOperateInfo is filled in place from the bytes right after bActionId, using the same
		// reader position.
		ret = stOperateInfo.unpack(ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
}
/// <summary>
/// Wire layout is an 8-byte ullPartyID followed by the bytes of stOperateInfo, a PartnerInfo. Apart
/// from that, the record follows the same wrapper and version pattern as the send-gift record
/// above.
/// </summary>
public class CSNotifyRoomLogin : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public ulong ullPartyID;
	 public PartnerInfo stOperateInfo;	
	 /// <summary>
	 /// PartnerInfo is allocated up front because pack and unpack call its methods without a null
	 /// check.
	 /// </summary>
	 public CSNotifyRoomLogin ()
	 {
	 	stOperateInfo = new PartnerInfo();
	 }
	
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			// Only a successful pack gives the caller a new buffer reference and usedSize;
			// failures leave both as they were.
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeUInt64(ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// The nested record gets the same destBuf by ref, so its bytes follow ullPartyID and it
		// shares the write position the caller continues from.
		ret = stOperateInfo.pack(ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		// usedSize comes from the reader whether or not unpacking succeeded, so a caller must
		// check the returned code before trusting it as a full record length.
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt64(ref ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// PartnerInfo reads continue at the byte after the 8-byte party id; if the sender's layout
		// differed, every value read here would shift.
		ret = stOperateInfo.unpack(ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
}
/// <summary>
/// Fixed 16-byte layout: ullPartyID then ullLogoutId, both 64-bit. Swapping the write order or the
/// read order alone would swap the two ids on the receiving side.
/// </summary>
public class CSNotifyRoomLogout : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public ulong ullPartyID;
	 public ulong ullLogoutId;	
	 /// <summary>
	 /// No nested records, so the constructor has nothing to allocate and both ids start at 0.
	 /// </summary>
	 public CSNotifyRoomLogout ()
	 {
	 }
	
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeUInt64(ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// Second 64-bit write; on success the record has used exactly 16 bytes of the buffer.
		ret = destBuf.writeUInt64(ullLogoutId);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt64(ref ullPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// Read order mirrors pack: the first 8 bytes become ullPartyID, the next 8 ullLogoutId.
		ret = srcBuf.readUInt64(ref ullLogoutId);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
}
/// <summary>
/// Layout: ullOwnPartyID and ullJoinPartyID (8 bytes each), a 1-byte count bHistoryNum, then
/// bHistoryNum 8-byte entries from HistoryPID. For example, a count of 3 gives 8 + 8 + 1 + 3 * 8 =
/// 41 bytes, and a count of 0 gives 17.
/// </summary>
public class CSRoomInfo : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public ulong ullOwnPartyID;
	 public ulong ullJoinPartyID;
	 public byte bHistoryNum;
	 public ulong[] HistoryPID;	
	 public CSRoomInfo ()
	 {
	 	// 50 slots match the cap checked in pack and unpack, so a freshly constructed instance can
	 	// pack any count from 0 to 50 without an array-length error.
	 	HistoryPID = new ulong[50];
	 }
	
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeUInt64(ullOwnPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt64(ullJoinPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// The count is written before the entries because unpack reads it first to learn how many
		// 64-bit values follow.
		ret = destBuf.writeUInt8(bHistoryNum);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// A byte can hold up to 255, but counts from 51 to 255 are refused here with
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (50 < bHistoryNum)
		{
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// This applies after unpack, which shrinks the array. For example, unpacking a count of 3
		// leaves HistoryPID with length 3; setting bHistoryNum to 5 and packing then returns
		// TDR_ERR_VAR_ARRAY_CONFLICT instead of indexing past the end.
		if (HistoryPID.Length < bHistoryNum)
		{
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Only the first bHistoryNum entries are written. Slots beyond the count are ignored, and
		// a count of 0 writes nothing after the count byte.
		for (int i=0; i<bHistoryNum; ++i)
		{
			ret = destBuf.writeUInt64(HistoryPID[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return ret;
			}
		}		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt64(ref ullOwnPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt64(ref ullJoinPartyID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// The count has to be read before the loop because it decides how many 8-byte entries to
		// consume.
		ret = srcBuf.readUInt8(ref bHistoryNum);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// Same cap on the read side. A count above 50 stops unpacking before any entry is read,
		// and HistoryPID keeps its previous array while bHistoryNum already holds the out-of-range
		// count.
		if (50 < bHistoryNum)
		{
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// HistoryPID is replaced with an array sized exactly to the count, so after unpack its
		// Length equals bHistoryNum rather than 50, and a count of 0 leaves an empty array.
		HistoryPID = new ulong[bHistoryNum];
		for (int i=0; i<bHistoryNum; ++i)
		{
			// Each entry is read straight into its array slot. A failure partway through leaves
			// the later slots at 0 in the new array.
			ret = srcBuf.readUInt64(ref HistoryPID[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return ret;
			}
		}
		return ret;
	}
}
/// <summary>
/// Fixed 16-byte layout of four 32-bit values in this order: dwGameModel, dwSongLevel, dwSongResID,
/// dwSceneResID. There are no nested records, so the constructor is empty.
/// </summary>
public class CSRoomGameInfo : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public uint dwGameModel;
	 public uint dwSongLevel;
	 public uint dwSongResID;
	 public uint dwSceneResID;	
	 public CSRoomGameInfo ()
	 {
	 }
	
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The order of these four writes is the wire contract; changing it here without the same
		// change in unpack would put each value into a different field.
		ret = destBuf.writeUInt32(dwGameModel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt32(dwSongLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt32(dwSongResID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt32(dwSceneResID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Reads mirror the four writes in pack; a short buffer fails at the first 32-bit value
		// that does not fit, with earlier fields already updated.
		ret = srcBuf.readUInt32(ref dwGameModel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt32(ref dwSongLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt32(ref dwSongResID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt32(ref dwSceneResID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
}
/// <summary>
/// Layout: bIsClose (1 byte), ullAccountGid (8), bPlayerStat (1), bGender (1), wLevel (2) and
/// wVipLevel (2), for 15 fixed bytes, followed by the bytes of stWearEquipInfo.
/// </summary>
public class CSPositionInfo : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable ,  tsf4g_csharp_interface
{
	 public byte bIsClose;
	 public ulong ullAccountGid;
	 public byte bPlayerStat;
	 public byte bGender;
	 public ushort wLevel;
	 public ushort wVipLevel;
	 public CSWearEquipInfo stWearEquipInfo;	
	 /// <summary>
	 /// stWearEquipInfo is created here because pack and unpack call into it unconditionally.
	 /// </summary>
	 public CSPositionInfo ()
	 {
	 	stWearEquipInfo = new CSWearEquipInfo();
	 }
	
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack (ref srcBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = srcBuf.getBeginPtr ();
			usedSize = srcBuf.getUsedSize ();
		}
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeUInt8(bIsClose);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt64(ullAccountGid);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt8(bPlayerStat);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt8(bGender);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// The width of each write must match the read of the same field in unpack. Writing wLevel
		// as 32 bits while reading 16 would misread wVipLevel and every byte of stWearEquipInfo.
		ret = destBuf.writeUInt16(wLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = destBuf.writeUInt16(wVipLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// The nested equipment record is written last, starting right after wVipLevel, with the
		// clamped cutVer.
		ret = stWearEquipInfo.pack(ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
    	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize ();
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Reads follow the exact sequence of widths used by pack: 1, 8, 1, 1, 2 and 2 bytes, then
		// the nested record.
		ret = srcBuf.readUInt8(ref bIsClose);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt64(ref ullAccountGid);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt8(ref bPlayerStat);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt8(ref bGender);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt16(ref wLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		ret = srcBuf.readUInt16(ref wVipLevel);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		// stWearEquipInfo is filled in place from the reader position after those 15 bytes; its
		// own unpack decides how many more bytes it consumes.
		ret = stWearEquipInfo.unpack(ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		return ret;
	}
}
}
