/*
 * Defines wire messages for a room protocol. Each message has a pack/unpack pair that serializes
 * its public fields in declaration order through TDR write and read buffers. The byte[]-based
 * overloads check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the
 * buffer-based overload. That overload normalizes cutVer, then writes or reads each field in turn
 * and returns the first non-zero error. cutVer picks the schema version to encode: a field tagged
 * with a VERSION_ constant above cutVer is skipped on pack and defaulted on unpack. Nested
 * structures and array elements are serialized by calling their own buffer-based pack or unpack
 * with the same cutVer, so one buffer position runs through the whole message.
 */
namespace csproto {
/// <summary>
/// Score report for the end of a game. The first seven fields belong to every layout from
/// BASEVERSION on, while chHasRoundFlow and stRoundFlow only go on the wire when cutVer is at least
/// 3.
/// </summary>
public class CSReqReportRoomGameEndScore: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public int iScore;
	public short nPerfect;
	public short nGreat;
	public short nGood;
	public short nMiss;
	public ushort wGrade;
	public ushort wMaxCombo;
	public sbyte chHasRoundFlow;
	/// <summary>
	/// Allocated in the constructor so unpack can fill it in place. It is serialized only when
	/// chHasRoundFlow equals exactly 1, so a flag of 2 or -1 sends no flow.
	/// </summary>
	public CSRoundFlow stRoundFlow;
	/// <summary>
	/// BASEVERSION is the lowest cutVer accepted, and CURRVERSION is used when the caller passes 0
	/// or anything higher. The VERSION_ constants below give the version at which each optional
	/// field joined the layout.
	/// </summary>
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=3;
	public static readonly uint VERSION_chHasRoundFlow=3;
	public static readonly uint VERSION_stRoundFlow=3;
	public CSReqReportRoomGameEndScore()
	{
		stRoundFlow = new CSRoundFlow();
	}


	/// <summary>
	/// Does no work and reports no error. unpack calls the same-named method on stRoundFlow in its
	/// branch for layouts without the flow field.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	/// <summary>
	/// Before touching buffer, returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null array, an empty
	/// array, or a size larger than the array. size may be smaller than the array and is handed to
	/// the writer as its bound.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		// buffer and usedSize are written back only on a zero result. A caller that gets an error
		// sees usedSize unchanged, even though some bytes may already sit in the array.
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// Normalizes the target version: cutVer 0 or, say, 7 becomes CURRVERSION 3, while 2 stays
		// 2 and selects the shorter layout without the flag byte.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		// Rejects versions older than the first layout this type knows.
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// Fields are written in a fixed order that unpack reads back in the same order.
			// Reordering or retyping one here without the same change in unpack shifts every later
			// field.
			_error = destBuf.writeInt32(iScore);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeInt16(nPerfect);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeInt16(nGreat);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeInt16(nGood);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeInt16(nMiss);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeUInt16(wGrade);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = destBuf.writeUInt16(wMaxCombo);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		// With cutVer 2 the message ends after wMaxCombo; with cutVer 3 one signed flag byte
		// follows.
		if (VERSION_chHasRoundFlow <= cutVer)
		{
			_error = destBuf.writeInt8(chHasRoundFlow);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		if (VERSION_stRoundFlow <= cutVer)
		{
			// Presence is decided by the flag value alone, so callers must set chHasRoundFlow to 1
			// and fill stRoundFlow together.
			if (chHasRoundFlow == 1)
			{
				_error = stRoundFlow.pack(ref destBuf, cutVer);
				if (_error != 0)
				{
					return _error;
				}
			}
		}
		
		// Every failure above returns early, so reaching here means _error still holds the
		// no-error value.
		return _error;
	}
	
	
	
	/// <summary>
	/// Uses the same buffer checks as pack. Unlike pack, it copies usedSize from the reader even
	/// when unpack fails, so the value shows how far decoding got before the error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// Uses the same normalization as pack. This method reads no version from the buffer, so
		// the sender and receiver must agree on cutVer.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// Reads proceed in exactly the order pack writes, each one advancing the shared
			// reader.
			_error = srcBuf.readInt32(ref iScore);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readInt16(ref nPerfect);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readInt16(ref nGreat);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readInt16(ref nGood);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readInt16(ref nMiss);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readUInt16(ref wGrade);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		{
			_error = srcBuf.readUInt16(ref wMaxCombo);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		// Below version 3 there is no flag byte on the wire, so the flag is forced to 0 rather
		// than left at a value from an earlier unpack into this object.
		if (VERSION_chHasRoundFlow <= cutVer)
		{
			_error = srcBuf.readInt8(ref chHasRoundFlow);
			if (_error != 0)
			{
				return _error;
			}
		}
		else
		{
			this.chHasRoundFlow = 0;
		}
		
		if (VERSION_stRoundFlow <= cutVer)
		{
			// When the flag is not 1, stRoundFlow is left untouched and keeps whatever it held
			// before, so readers should check chHasRoundFlow first.
			if (chHasRoundFlow == 1)
			{
				_error = stRoundFlow.unpack(ref srcBuf, cutVer);
				if (_error != 0)
				{
					return _error;
				}
			}
		}
		else
		{
			// Branch for layouts without the flow field: a flag of 1 here calls construct on the
			// existing stRoundFlow instead of reading it.
			if (chHasRoundFlow == 1)
			{
				_error = stRoundFlow.construct();
				if (_error != 0)
				{
					return _error;
				}
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Reply to the score report, carrying only a 32-bit iResult. CURRVERSION equals BASEVERSION, so
/// any cutVer, including 0 or 5, normalizes to 1.
/// </summary>
public class CSResReportRoomGameEndScore: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public int iResult;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSResReportRoomGameEndScore()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	/// <summary>
	/// Byte-array entry point with the same validation and success-only write-back as the score
	/// request's pack.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// The whole payload is one Int32, read back symmetrically by unpack below.
			_error = destBuf.writeInt32(iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	/// <summary>
	/// usedSize reflects the reader position even after a failed read, for example when size leaves
	/// fewer bytes than an Int32 needs.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = srcBuf.readInt32(ref iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Broadcast of per-player end-of-game scores: a one-byte count followed by that many
/// CSPlayerRoomGameEndScore entries, capped at 4.
/// </summary>
public class CSNotifyRoomGameEndScore: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public byte bCount;
	/// <summary>
	/// Length is 4 after construction but exactly bCount after an unpack. A decoded object reused
	/// for packing therefore holds only as many entries as it last received.
	/// </summary>
	public CSPlayerRoomGameEndScore[] astRoomGameEndScore;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=3;
	public CSNotifyRoomGameEndScore()
	{
		// Pre-fills all four slots so a freshly built message can be packed with any bCount up to
		// 4 without null entries.
		astRoomGameEndScore = new CSPlayerRoomGameEndScore[4];
		for(int i=0; i<4; i++)
		{
			astRoomGameEndScore[i] = new CSPlayerRoomGameEndScore();
		}
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// The count goes out before it is range-checked, so on either error below destBuf
			// already holds this byte. The byte[] overload then leaves buffer and usedSize
			// unchanged.
			_error = destBuf.writeUInt8(bCount);
			if (_error != 0)
			{
				return _error;
			}
		}
		
			// The limit of 4 matches the slots made in the constructor. For example, bCount 5
			// returns TDR_ERR_REFER_SURPASS_COUNT.
			if (4< bCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Catches an array shorter than the count. An object unpacked with bCount 2 and then
			// packed with bCount 3 returns TDR_ERR_VAR_ARRAY_CONFLICT here instead of indexing
			// past the end.
			if(astRoomGameEndScore.Length < bCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			// Only the first bCount entries are serialized and later slots are ignored. Each entry
			// receives the normalized cutVer.
			for( int i = 0; i < bCount; i++)
			{
				_error = astRoomGameEndScore[i].pack(ref destBuf, cutVer);
				if (_error != 0)
				{
					return _error;
				}
			}
		
		return _error;
	}
	
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// The count is read first and drives everything after it. bCount 0 yields an empty
			// array, and nothing more is read.
			_error = srcBuf.readUInt8(ref bCount);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		// A count above 4 is rejected before any allocation, so a stray byte such as 200 never
		// creates a 200-element array.
		if (4< bCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Replaces the array instead of reusing the constructor's slots. From here on the length
		// matches bCount, and the previously held entries are dropped.
		astRoomGameEndScore = new CSPlayerRoomGameEndScore[bCount];
		for(int i=0; i<bCount; i++)
		{
			astRoomGameEndScore[i] = new CSPlayerRoomGameEndScore();
		}
		// All slots are allocated first, then decoded in order from the shared reader. If entry i
		// fails, the method returns at once and entries after i remain fresh default objects.
		for( int i = 0; i < bCount; i++)
		{
			_error = astRoomGameEndScore[i].unpack(ref srcBuf, cutVer);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Request carrying a single 64-bit player GUID. With a single version, any cutVer normalizes to 1.
/// </summary>
public class CSReqNewKickRoom: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public ulong ullPlayerGuid;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSReqNewKickRoom()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// Written as an unsigned 64-bit value, paired with readUInt64 in unpack. A signed or
			// narrower read there would misplace the GUID bits.
			_error = destBuf.writeUInt64(ullPlayerGuid);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	/// <summary>
	/// On failure usedSize still reports the reader position, as with the other unpack wrappers
	/// here.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = srcBuf.readUInt64(ref ullPlayerGuid);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Reply to the kick request, holding only a 32-bit iResult under one layout version.
/// </summary>
public class CSResNewKickRoom: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public int iResult;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSResNewKickRoom()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// A single Int32 is the whole message, so usedSize after a successful pack covers just
			// this value.
			_error = destBuf.writeInt32(iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = srcBuf.readInt32(ref iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Request carrying a player GUID with the same single-field, single-version layout as
/// CSReqNewKickRoom. For equal GUIDs the two encode to the same bytes, so a buffer alone does not
/// show which type it holds.
/// </summary>
public class CSReqNewChgRoomOwner: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public ulong ullPlayerGuid;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSReqNewChgRoomOwner()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// Same unsigned 64-bit encoding as the kick request, paired with readUInt64 below.
			_error = destBuf.writeUInt64(ullPlayerGuid);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = srcBuf.readUInt64(ref ullPlayerGuid);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Reply holding only a 32-bit iResult, encoded like the other single-result replies above.
/// </summary>
public class CSResNewChgRoomOwner: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public int iResult;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSResNewChgRoomOwner()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = destBuf.writeInt32(iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	/// <summary>
	/// Validates the array and reports the reader position through usedSize whether or not decoding
	/// succeeded.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			_error = srcBuf.readInt32(ref iResult);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}

namespace csproto {
/// <summary>
/// Request whose only field is the unsigned byte bType. No range check is made, so every value from
/// 0 to 255 round-trips unchanged.
/// </summary>
public class CSReqNewGetRoomList: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public byte bType;
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public CSReqNewGetRoomList()
	{
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
				
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == 0)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// One unsigned byte makes up the whole payload at every cutVer.
			_error = destBuf.writeUInt8(bType);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		{
			// Read as an unsigned byte to match writeUInt8 in pack. A buffer with zero usable
			// bytes fails here and leaves bType at its prior value only if the reader does not
			// write on error.
			_error = srcBuf.readUInt8(ref bType);
			if (_error != 0)
			{
				return _error;
			}
		}
		
		return _error;
	}
	
}
}
