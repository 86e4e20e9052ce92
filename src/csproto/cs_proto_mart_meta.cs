/*
 * Each class converts its public fields to a binary stream and back through TdrWriteBuf and
 * TdrReadBuf, writing fields in declaration order and reading them in the same order. The byte[]
 * overloads of pack and unpack check the buffer, wrap it in a TDR buffer and hand off to the
 * buffer overloads. Those overloads normalize the version, then write or read each field and stop
 * at the first error code. Nested structures and array entries call their own pack or unpack on
 * the same buffer, so one read or write position moves through the whole message. Each variable
 * array is preceded by a count that may not exceed 15.
 */
using tsf4g_tdr_csharp;
namespace csproto
{
using System;

/// <summary>
/// Request that carries a counted list of up to 15 CSMartEquipInfo entries after a count field.
/// </summary>
[System.SerializableAttribute()]
public class CSReqMartBuyEquip : IPackable, IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Fills all 15 slots with fresh objects, so pack can index any entry up to the cap without
	/// null checks. A successful unpack replaces this array with one sized to the decoded count.
	/// </summary>
	public CSReqMartBuyEquip()
	{
		this.astSaleEquip = new CSMartEquipInfo[ 15 ];
		for (int i=0;i<15; i++)
		{
			this.astSaleEquip[i] = new CSMartEquipInfo();
		}
	}
	/// <summary>
	/// Both versions are 1, so the normalization in pack and unpack always leaves cutVer at 1, and
	/// the too-small check cannot fire unless BASEVERSION is raised.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Number of leading astSaleEquip entries that are encoded. Pack and unpack both reject values
	/// over 15.
	/// </summary>
	public ushort wSaleCount;
	public CSMartEquipInfo[] astSaleEquip;

	/// <summary>
	/// Does no initialization and always reports TDR_NO_ERROR. Fields keep whatever the constructor
	/// or caller set.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	/// <summary>
	/// Rejects a null or empty buffer, or a size larger than the array, before any writing. Size
	/// limits how many bytes the writer may use. On success, buffer is reassigned to the writer's
	/// start buffer and usedSize gets the bytes written. On any error, both ref arguments keep the
	/// values the caller passed.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION. For example, 0 becomes 1
		// and 5 becomes 1, while 1 is kept.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is written before it is range-checked. A count over 15 therefore returns an
		// error after its bytes are already in destBuf.
		terr = destBuf.writeUInt16(this.wSaleCount);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		if (15 < this.wSaleCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Guards against a caller who replaced astSaleEquip with a shorter array. For example, 2
		// elements with wSaleCount 3 would otherwise throw at index 2.
		if (this.astSaleEquip.Length < this.wSaleCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}


		// Only the first wSaleCount entries are written, back to back after the count. For
		// example, a count of 3 writes entries 0 to 2 and ignores slots 3 to 14.
		for (int i = 0; i < this.wSaleCount; i++)
		{
			terr = this.astSaleEquip[i].pack(ref destBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}

		return terr;
	}

	/// <summary>
	/// Unlike pack, usedSize is set even when decoding fails, so it shows how many bytes the reader
	/// got through before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is read first because it decides how many entries follow in the stream.
		terr = srcBuf.readUInt16(ref this.wSaleCount);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// A count above 15 is rejected before any allocation, so a bad count cannot grow the array
		// past 15.
		if (15 < this.wSaleCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		//动态数组预留内存申请
		this.astSaleEquip = new CSMartEquipInfo[(int)this.wSaleCount];
		// After this allocation, astSaleEquip.Length equals wSaleCount, so packing the same object
		// later passes the length check. A count of 0 leaves an empty array and reads nothing
		// more.
		for(int i = 0;i< (int)this.wSaleCount;i++)
		{
			this.astSaleEquip[i] = new CSMartEquipInfo();
		}

		for (int i = 0; i < this.wSaleCount; i++)
		{
			// Each entry decodes from where the previous one stopped. If one fails, the entries
			// already decoded stay filled and the rest stay default-constructed.
			terr = this.astSaleEquip[i].unpack(ref srcBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}

		return terr;
	}


} // end of class CSReqMartBuyEquip


/// <summary>
/// 商店买装备的响应
/// </summary>
[System.SerializableAttribute()]
public class CSResMartBuyEquip : IPackable, IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Preallocates the full 15 slots, as the request does, so pack can work on a freshly built
	/// response.
	/// </summary>
	public CSResMartBuyEquip()
	{
		this.astEquip = new CSEquipBrief[ 15 ];
		for (int i=0;i<15; i++)
		{
			this.astEquip[i] = new CSEquipBrief();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Result code, encoded ahead of the count and the entries.
	/// </summary>
	public int iResult;
	public ushort wCount;
	public CSEquipBrief[] astEquip;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Wire order is iResult, then wCount, then the entries. Unpack reads in the same order, so
		// changing either side alone misaligns every later field.
		terr = destBuf.writeInt32(this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = destBuf.writeUInt16(this.wCount);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// Same cap of 15 as the request. It is checked only after the count is already written.
		if (15 < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Protects against an astEquip array shorter than wCount, which would otherwise cause an
		// index exception in the loop.
		if (this.astEquip.Length < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}


		for (int i = 0; i < this.wCount; i++)
		{
			terr = this.astEquip[i].pack(ref destBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		// usedSize is reported whether or not decoding succeeded.
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = srcBuf.readUInt16(ref this.wCount);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// A count over 15 stops decoding after iResult and wCount have already been stored on this
		// object.
		if (15 < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		//动态数组预留内存申请
		this.astEquip = new CSEquipBrief[(int)this.wCount];
		// Sizes astEquip to exactly wCount entries, dropping the 15 preallocated ones.
		for(int i = 0;i< (int)this.wCount;i++)
		{
			this.astEquip[i] = new CSEquipBrief();
		}

		for (int i = 0; i < this.wCount; i++)
		{
			// Each CSEquipBrief reads from the shared reader in turn, so entry i starts where
			// entry i-1 ended.
			terr = this.astEquip[i].unpack(ref srcBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}

		return terr;
	}


} // end of class CSResMartBuyEquip


/// <summary>
/// Request with a single int field and no nested objects, so its constructor has nothing to
/// allocate.
/// </summary>
[System.SerializableAttribute()]
public class CSReqMartBuyMoney : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSReqMartBuyMoney()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iMartSaleID;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	/// <summary>
	/// Same buffer checks as the other byte[] overloads. buffer and usedSize change only on
	/// success.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The single field is the whole payload, so the bytes written are just this one int.
		terr = destBuf.writeInt32(this.iMartSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// Decoding stops after the one int. Any bytes left over within size are not read, and
		// usedSize reports only what was consumed.
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iMartSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


} // end of class CSReqMartBuyMoney


/// <summary>
/// Response with two int fields: the result code first, then the ID echoed in the request.
/// </summary>
[System.SerializableAttribute()]
public class CSResMartBuyMoney : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSResMartBuyMoney()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iResult;
	public int iMartSaleID;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// iResult precedes iMartSaleID on the wire, and unpack relies on that order.
		terr = destBuf.writeInt32(this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = destBuf.writeInt32(this.iMartSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// Runs only if iResult was read successfully. A short buffer can leave iResult updated
		// while iMartSaleID keeps its old value.
		terr = srcBuf.readInt32(ref this.iMartSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


} // end of class CSResMartBuyMoney


/// <summary>
/// Request made of an int followed by one CSMartEquipInfo encoded inline, with no count or length
/// between them.
/// </summary>
[System.SerializableAttribute()]
public class CSReqMartRechargeEquip : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSReqMartRechargeEquip()
	{
		// stSaleEquip must be non-null for pack and unpack, which call into it directly. Unpack
		// decodes into this same instance instead of creating a new one.
		this.stSaleEquip = new CSMartEquipInfo();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// 充值寄售装备的ID
	/// </summary>
	public int iEquipID;
	/// <summary>
	/// 寄售信息
	/// </summary>
	public CSMartEquipInfo stSaleEquip;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	/// <summary>
	/// Writes iEquipID, then hands the same destBuf to the nested object, passing on the already
	/// normalized cutVer.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeInt32(this.iEquipID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// The nested structure's bytes follow the int directly. Its size is whatever
		// CSMartEquipInfo.pack writes.
		terr = this.stSaleEquip.pack(ref destBuf,cutVer);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iEquipID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// Decodes into the existing stSaleEquip. Fields it does not read keep their previous
		// values.
		terr = this.stSaleEquip.unpack(ref srcBuf,cutVer);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


} // end of class CSReqMartRechargeEquip


/// <summary>
/// 充值寄售装备的响应
/// </summary>
[System.SerializableAttribute()]
public class CSResMartRechargeEquip : IPackable, IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Response with only a result code, so pack and unpack each handle one int.
	/// </summary>
	public CSResMartRechargeEquip()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iResult;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The result code is the entire payload.
		terr = destBuf.writeInt32(this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iResult);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


} // end of class CSResMartRechargeEquip


/// <summary>
/// Four int fields encoded in declaration order: sale ID, equipment ID, remaining time, price.
/// </summary>
[System.SerializableAttribute()]
public class CSMartBuyEquipInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSMartBuyEquipInfo()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// 寄售ID
	/// </summary>
	public int iSaleID;
	/// <summary>
	/// 寄售装备ID
	/// </summary>
	public int iEquipID;
	/// <summary>
	/// 寄售剩余时间
	/// </summary>
	public int iDurTime;
	/// <summary>
	/// 寄售价格
	/// </summary>
	public int iMoney;

	/// <summary>
	/// No-op like the other construct methods. The four ints start at zero.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);

		if ( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	/// <summary>
	/// Writes the four ints in order, stopping at the first writer error. Ints written before the
	/// failure stay in destBuf.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The sale ID goes first. Reordering these writes without the matching reads in unpack
		// would swap field values on decode.
		terr = destBuf.writeInt32(this.iSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = destBuf.writeInt32(this.iEquipID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = destBuf.writeInt32(this.iDurTime);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = destBuf.writeInt32(this.iMoney);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	/// <summary>
	/// Reads the four ints back in write order. A failure partway leaves earlier fields updated and
	/// later ones unchanged.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iSaleID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref this.iEquipID);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref this.iDurTime);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// The last field. If it reads successfully, the whole structure has been consumed from
		// srcBuf.
		terr = srcBuf.readInt32(ref this.iMoney);
		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


} // end of class CSMartBuyEquipInfo



} // end of namespace
