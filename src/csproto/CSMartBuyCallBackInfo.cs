/*
 * Converts a record of gold and diamond costs, plus two variable-length lists of
 * CSMartBuyEquipInfo entries, to and from TDR buffers. The byte-array overloads of pack and unpack
 * check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer
 * overloads. Those overloads handle fields in a fixed order: iNeedGold, iNeedDiamond, the two
 * UInt16 counts, all gold entries, then all diamond entries. Each count may be at most 15. unpack
 * replaces both arrays with arrays sized exactly to the decoded counts, so their lengths can
 * differ from the 15 slots the constructor creates.
 */
using System;
using tsf4g_tdr_csharp; 

namespace csproto
{


public class CSMartBuyCallBackInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSMartBuyCallBackInfo ()
	{
		// Fills all 15 slots of each list so that pack can index any count up to the limit without
		// meeting a null entry.
		astGoldBuyEquip = new CSMartBuyEquipInfo[15];
		for (Int32 i = 0; i < 15; ++i)
		{
			 astGoldBuyEquip[i] = new CSMartBuyEquipInfo();
		}
		astDiamondBuyEquip = new CSMartBuyEquipInfo[15];
		for (Int32 i = 0; i < 15; ++i)
		{
			 astDiamondBuyEquip[i] = new CSMartBuyEquipInfo();
		}
	}
	public static readonly UInt32  BASEVERSION = 1;
	public static readonly UInt32  CURRVERSION = 1;
	public Int32  iNeedGold;
	public Int32  iNeedDiamond;
	/// <summary>
	/// Only the first wGoldBuyCount entries of astGoldBuyEquip are packed. Later slots are ignored.
	/// </summary>
	public UInt16  wGoldBuyCount;
	public UInt16  wDiamondBuyCount;
	public CSMartBuyEquipInfo[]  astGoldBuyEquip ;
	public CSMartBuyEquipInfo[]  astDiamondBuyEquip ;
	/// <summary>
	/// Does no work and always returns TDR_NO_ERROR. Fields keep whatever values they already hold.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
		return terror;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// Rejects a null or empty array, and a size larger than the array, before anything is
		// written.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terror = pack(ref destBuf, cutVer);
	
		if (terror == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize change only on success. On any error, usedSize keeps the
			// caller's value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return terror;  
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		// Clamps a zero or too-new version to CURRVERSION, so a cutVer of 5 becomes 1. Because
		// both constants are 1, the BASEVERSION check below cannot fail with the current values.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		terror = destBuf.writeInt32(iNeedGold);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeInt32(iNeedDiamond);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeUInt16(wGoldBuyCount);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeUInt16(wDiamondBuyCount);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
	
		// The counts have already been written at this point, so an out-of-range count leaves
		// header bytes in the buffer. For example, a count of 16 fails and a count of 15 passes.
		if (15 < wGoldBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Matters after unpack has shrunk the array. If 3 entries were decoded and the count is
		// then set to 5, pack returns TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astGoldBuyEquip.Length < wGoldBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (Int32 i = 0;i < wGoldBuyCount; ++i)
		{
			terror = astGoldBuyEquip[i].pack(ref destBuf, cutVer);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
		}
	
		if (15 < wDiamondBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (this.astDiamondBuyEquip.Length < wDiamondBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (Int32 i = 0;i < wDiamondBuyCount; ++i)
		{
			terror = astDiamondBuyEquip[i].pack(ref destBuf, cutVer);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
		}
	
		return terror;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	
		TdrError.ErrorType terror = unpack(ref srcBuf, cutVer);
	
		// usedSize is set even when unpacking fails, showing how many bytes were consumed before
		// the error.
		usedSize = srcBuf.getUsedSize();
	
		return terror;   
	}
	
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		terror = srcBuf.readInt32(ref iNeedGold);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readInt32(ref iNeedDiamond);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readUInt16(ref wGoldBuyCount);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readUInt16(ref wDiamondBuyCount);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
	
		// Both counts are read before either list. The limit is checked before any array is
		// allocated.
		if (15 < wGoldBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Allocates exactly wGoldBuyCount entries, so a count of 0 leaves an empty array instead
		// of the constructor's 15 slots.
		astGoldBuyEquip = new CSMartBuyEquipInfo[wGoldBuyCount];
		for (Int32 i = 0; i < wGoldBuyCount; ++i)
		{
			astGoldBuyEquip[i] = new CSMartBuyEquipInfo();
		}
		for (Int32 i = 0;i < wGoldBuyCount; ++i)
		{
			terror = astGoldBuyEquip[i].unpack(ref srcBuf, cutVer);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
		}
	
		if (15 < wDiamondBuyCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The diamond list follows the same steps as the gold list. Its bytes start right after
		// the last gold entry.
		astDiamondBuyEquip = new CSMartBuyEquipInfo[wDiamondBuyCount];
		for (Int32 i = 0; i < wDiamondBuyCount; ++i)
		{
			astDiamondBuyEquip[i] = new CSMartBuyEquipInfo();
		}
		for (Int32 i = 0;i < wDiamondBuyCount; ++i)
		{
			terror = astDiamondBuyEquip[i].unpack(ref srcBuf, cutVer);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
		}
	
		return terror;
	}
}

}
