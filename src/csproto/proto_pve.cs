/*
 * Serializes three rhythm-floor messages to and from TDR byte buffers: a start response, a finish
 * request and a finish response. Each class has two entry points. The byte[] overloads check the
 * array, wrap it in a TdrWriteBuf or TdrReadBuf, and pass it to the buffer-level overload. That
 * overload clamps cutVer, then writes or reads each field in a fixed order and returns the first
 * error it hits. The finish request also packs a nested CSStageNoteDataVerify and, from version 3,
 * an optional CSRoundFlow guarded by a flag byte. The field order in every pack must match its
 * unpack exactly.
 */
namespace csproto
{
	using tsf4g_tdr_csharp;
	
	
	/// <summary>
	/// Carries no nested types, so the writes in pack and the reads in unpack are a flat sequence:
	/// iResult as int32, then wFloorID, wMiss2Great, wGreat2Perfect and wComboLimit as uint16, then
	/// dwComboAdd as uint32.
	/// </summary>
	public class CSResStartRhythmFloor : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public int iResult;
		
		public ushort wFloorID;
		
		public ushort wMiss2Great;
		
		public ushort wGreat2Perfect;
		
		public ushort wComboLimit;
		
		public uint dwComboAdd;
		
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1. After the clamp in pack and unpack, cutVer is
		/// therefore always 1, and the too-small check cannot fire for this class.
		/// </summary>
		public static readonly uint BASEVERSION = ((uint)(1));
		
		public static readonly uint CURRVERSION = ((uint)(1));
		
		public CSResStartRhythmFloor()
		{
		}
		
		/// <summary>
		/// Returns success and resets no field, so an instance reused after construct keeps its old
		/// values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before anything is
		/// written. The caller's buffer and usedSize are only reassigned when packing succeeds; on
		/// any error usedSize keeps its previous value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, means "use the current layout". For
			// example, a cutVer of 5 becomes 1 here.
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Each write that fails returns at once, so destBuf may already hold the earlier
			// fields. Changing this order without making the same change in unpack breaks decoding
			// on the other side.
			iRet = destBuf.writeInt32(this.iResult);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wMiss2Great);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wGreat2Perfect);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wComboLimit);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt32(this.dwComboAdd);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
		
		/// <summary>
		/// Unlike pack, this sets usedSize even when unpacking fails, so it reports how many bytes
		/// were consumed before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Values are read straight into the fields. If a later read fails, the fields read
			// before it have already been overwritten.
			iRet = srcBuf.readInt32(ref this.iResult);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wMiss2Great);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wGreat2Perfect);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wComboLimit);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt32(ref this.dwComboAdd);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
	}
	
	
	/// <summary>
	/// Has a layout that depends on the version: the fields up to stNoteData exist from version 1,
	/// while chHasRoundFlow and stRoundFlow exist only when the effective cutVer is 3 or more.
	/// </summary>
	public class CSReqFinishRhythmFloor : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public ushort wFloorID;
		
		public int iSkillScore;
		
		public ushort wMiss;
		
		public ushort wGreat;
		
		public ushort wPerfect;
		
		public ushort wAmazing;
		
		public ushort wMaxCombo;
		
		public ushort wLeftHP;
		
		public ushort wGrade;
		
		/// <summary>
		/// Always packed and unpacked, whatever the version. It receives the same clamped cutVer,
		/// so the nested type applies its own version rules.
		/// </summary>
		public CSStageNoteDataVerify stNoteData;
		
		/// <summary>
		/// Only the exact value 1 causes stRoundFlow to follow on the wire. A value of 0 or any
		/// other value means the struct is omitted.
		/// </summary>
		public sbyte chHasRoundFlow;
		
		public CSRoundFlow stRoundFlow;
		
		public static readonly uint BASEVERSION = ((uint)(1));
		
		public static readonly uint CURRVERSION = ((uint)(3));
		
		/// <summary>
		/// Both version gates are 3, equal to CURRVERSION, so the default cutVer of 0 includes the
		/// flag byte.
		/// </summary>
		public static readonly uint VERSION_chHasRoundFlow = ((uint)(3));
		
		public static readonly uint VERSION_stRoundFlow = ((uint)(3));
		
		public CSReqFinishRhythmFloor()
		{
			// Allocates both nested objects up front, because pack and unpack call their methods
			// without a null check.
			stNoteData = new CSStageNoteDataVerify();
			stRoundFlow = new CSRoundFlow();
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// For example, cutVer 0 becomes 3, and cutVer 7 becomes 3. A cutVer of 2 is kept as it
			// is, which leaves out the flag byte and the round flow.
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeUInt16(this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iSkillScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wMiss);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wGreat);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wPerfect);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wAmazing);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wMaxCombo);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wLeftHP);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = this.stNoteData.pack(ref destBuf, cutVer);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			// The flag byte is written whenever the version allows it, including when it is 0.
			// This lets the reader tell whether a round flow follows.
			if ((VERSION_chHasRoundFlow <= cutVer))
			{
				iRet = destBuf.writeInt8(this.chHasRoundFlow);
				if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return iRet;
				}
			}
			// Both conditions must hold. With cutVer 3 and chHasRoundFlow 2, the flag is written
			// but stRoundFlow is not, and the reader skips it too.
			if (((VERSION_stRoundFlow <= cutVer) 
						&& (chHasRoundFlow == 1)))
			{
				iRet = this.stRoundFlow.pack(ref destBuf, cutVer);
				if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return iRet;
				}
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt16(ref this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iSkillScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wMiss);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wGreat);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wPerfect);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wAmazing);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wMaxCombo);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wLeftHP);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = this.stNoteData.unpack(ref srcBuf, cutVer);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			// The flag byte must be read before the round-flow decision below, since that decision
			// depends on its value.
			if ((VERSION_chHasRoundFlow <= cutVer))
			{
				iRet = srcBuf.readInt8(ref this.chHasRoundFlow);
				if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return iRet;
				}
			}
			else
			{
				// Below version 3 there is no flag on the wire, so it is forced to 0. This keeps
				// the round-flow branch from reading bytes that were never sent.
				this.chHasRoundFlow = 0;
			}
			if ((VERSION_stRoundFlow <= cutVer))
			{
				// When the flag is not 1, stRoundFlow is not touched and keeps whatever it held
				// from earlier use of this instance.
				if ((chHasRoundFlow == 1))
				{
					iRet = this.stRoundFlow.unpack(ref srcBuf, cutVer);
					if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
					{
						return iRet;
					}
				}
			}
			else
			{
				// Here chHasRoundFlow has just been forced to 0 above, so construct is not called,
				// and stRoundFlow keeps its earlier contents.
				if ((chHasRoundFlow == 1))
				{
					iRet = this.stRoundFlow.construct();
					if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
					{
						return iRet;
					}
				}
			}
			return iRet;
		}
	}
	
	
	/// <summary>
	/// Has a flat layout of int32, uint16 and uint8 fields in a fixed order. Both bChestType and
	/// bIsPass are single unsigned bytes, written with writeUInt8 and read with readUInt8.
	/// </summary>
	public class CSResFinishRhythmFloor : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public int iResult;
		
		public ushort wFloorID;
		
		public int iSkillScore;
		
		public int iCharmScore;
		
		public ushort wGrade;
		
		public int iRewardGold;
		
		public int iRewardExp;
		
		public int iTotalRankScore;
		
		public byte bChestType;
		
		public int iChestId;
		
		public int iChestCount;
		
		public byte bIsPass;
		
		public static readonly uint BASEVERSION = ((uint)(1));
		
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so after clamping every call uses layout version
		/// 1.
		/// </summary>
		public static readonly uint CURRVERSION = ((uint)(1));
		
		public CSResFinishRhythmFloor()
		{
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/// <summary>
		/// Uses the same buffer checks as the other messages. The caller's buffer and usedSize are
		/// updated only when every field has been packed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The order here is iResult, wFloorID, iSkillScore, iCharmScore, wGrade, the three
			// reward and score int32 values, bChestType, iChestId, iChestCount and bIsPass. Unpack
			// must read in this same order.
			iRet = destBuf.writeInt32(this.iResult);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iSkillScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iCharmScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iRewardGold);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iRewardExp);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iTotalRankScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8(this.bChestType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iChestId);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iChestCount);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8(this.bIsPass);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
		
		/// <summary>
		/// usedSize is assigned even on failure, so it reports the bytes consumed up to the failing
		/// read.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Each read writes into its field at once. If a read fails partway, the fields before
			// it are updated and the fields after it keep their old values.
			iRet = srcBuf.readInt32(ref this.iResult);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wFloorID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iSkillScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iCharmScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iRewardGold);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iRewardExp);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iTotalRankScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt8(ref this.bChestType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iChestId);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iChestCount);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt8(ref this.bIsPass);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
	}
}
