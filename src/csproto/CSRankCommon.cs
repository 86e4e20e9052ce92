/*
 * Defines the wire messages for global rank requests and replies, and serializes each one with the
 * TDR buffer classes. Every class follows the same pattern. The byte[] overloads of pack and
 * unpack check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer
 * overloads. Those overloads write or read the fields in declaration order and return at the first
 * error code. The two reply classes carry a one-byte count followed by that many entries. Each
 * entry is packed or unpacked by the entry type's own methods on the same buffer, so entries sit
 * back to back with no separators or length prefixes.
 */
using tsf4g_tdr_csharp;

namespace csproto{
/// <summary>
/// Reply holding the caller's own rank and value plus up to 100 CSRankDataInfo entries; only the
/// first bDataNum entries of astRankList go on the wire.
/// </summary>
public class CSResGlobalRank : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public sbyte chType;
	public ushort wMyRank;
	public ulong ullMyValue;
	/// <summary>
	/// Number of valid entries in astRankList; pack requires it to be at most 100 and at most
	/// astRankList.Length.
	/// </summary>
	public byte bDataNum;
	public CSRankDataInfo[] astRankList;

	/// <summary>
	/// Preallocates all 100 entry objects, so a caller can fill astRankList[i] and set bDataNum
	/// without allocating; unpack later replaces this array with one sized to the received count.
	/// </summary>
	public CSResGlobalRank() {
		astRankList = new CSRankDataInfo[100];
		for( int i=0; i<100; i++) {
			astRankList[i] = new CSRankDataInfo();
		}
	}


	/// <summary>
	/// Both versions are 1, so after the cutVer normalization in pack and unpack every accepted
	/// call is handled as version 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public 	TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Packs into the first size bytes of buffer. buffer and usedSize are updated only on success,
	/// so after an error usedSize keeps the caller's value even though some bytes may already have
	/// been written.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if( iRet == TdrError.ErrorType.TDR_NO_ERROR ) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;

	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// Normalizes the requested version: 0 means current, and anything newer than CURRVERSION
		// is clamped, so cutVer 0 and cutVer 7 both become 1.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//打包宿主变量：chType
		iRet = destBuf.writeInt8(chType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：wMyRank
		iRet = destBuf.writeUInt16(wMyRank);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：ullMyValue
		iRet = destBuf.writeUInt64(ullMyValue);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：bDataNum
		iRet = destBuf.writeUInt8(bDataNum);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		// The count byte is already in the buffer when these limits are checked, so a count from
		// 101 to 255 fails only after partial output.
		if (100 < bDataNum)
		{
		        // 变长数组引用计数超过限制
		        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After unpack, the array length equals the count just read. Raising bDataNum above that
		// before packing therefore fails here instead of indexing past the array.
		if (astRankList.Length < bDataNum)
		{
		        //元数据已变更
		        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		// Entries follow the 12-byte header (1+2+8+1) back to back, and the first failing entry
		// aborts the remaining ones.
		for (int i = 0; i < bDataNum; i++)
		{
			iRet = (astRankList[i]).pack(ref destBuf, cutVer);
			if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) 
			{
				return iRet;
			}
		}



		return iRet;
	}


	/// <summary>
	/// Unlike pack, this sets usedSize even when unpacking fails, giving the number of bytes
	/// consumed before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}


		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//解包宿主变量：chType
		iRet = srcBuf.readInt8(ref chType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：wMyRank
		iRet = srcBuf.readUInt16(ref wMyRank);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：ullMyValue
		iRet = srcBuf.readUInt64(ref ullMyValue);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：bDataNum
		iRet = srcBuf.readUInt8(ref bDataNum);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		// Counts from 101 to 255 fit in the byte but are rejected before any array is allocated.
		if (100 < bDataNum)
		{
		        // 变长数组引用计数超过限制
		        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		
		// Replaces the array with one sized exactly to the count, so a count of 0 yields an empty
		// array. If a later entry fails, the header fields and this new array have already
		// replaced the old state.
		astRankList = new CSRankDataInfo[bDataNum];
		for( int i=0; i<bDataNum; i++) {
			astRankList[i] = new CSRankDataInfo();
		}
		

		for (int i = 0; i < bDataNum; i++)
		{
			iRet = (astRankList[i]).unpack(ref srcBuf, cutVer);
			if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) 
			{
				return iRet;
			}
		}



		return iRet;
	}


};
/// <summary>
/// Request naming a rank by type and ID; it packs to 8 bytes, two 32-bit values in declaration
/// order.
/// </summary>
public class CSReqGlobalRankNew : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public uint dwRankType;
	public uint dwRankID;


	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public 	TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if( iRet == TdrError.ErrorType.TDR_NO_ERROR ) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;

	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//打包宿主变量：dwRankType
		iRet = destBuf.writeUInt32(dwRankType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：dwRankID
		iRet = destBuf.writeUInt32(dwRankID);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}


		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//解包宿主变量：dwRankType
		iRet = srcBuf.readUInt32(ref dwRankType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：dwRankID
		iRet = srcBuf.readUInt32(ref dwRankID);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}


};
/// <summary>
/// One rank row with only fixed-width fields, so each entry packs to 29 bytes (8+2+2+1+8+8). That
/// fixed size is what lets the reply class place rows back to back with nothing between them.
/// </summary>
public class CSCommonRankData : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public ulong ullAccGid;
	public ushort wLevel;
	public ushort wVipLevel;
	public sbyte chGender;
	public ulong ullValue;
	public ulong ullReserved1;


	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public 	TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if( iRet == TdrError.ErrorType.TDR_NO_ERROR ) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;

	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//打包宿主变量：ullAccGid
		iRet = destBuf.writeUInt64(ullAccGid);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：wLevel
		iRet = destBuf.writeUInt16(wLevel);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：wVipLevel
		iRet = destBuf.writeUInt16(wVipLevel);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：chGender
		iRet = destBuf.writeInt8(chGender);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：ullValue
		iRet = destBuf.writeUInt64(ullValue);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：ullReserved1
		iRet = destBuf.writeUInt64(ullReserved1);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}


		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//解包宿主变量：ullAccGid
		iRet = srcBuf.readUInt64(ref ullAccGid);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：wLevel
		iRet = srcBuf.readUInt16(ref wLevel);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：wVipLevel
		iRet = srcBuf.readUInt16(ref wVipLevel);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：chGender
		iRet = srcBuf.readInt8(ref chGender);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：ullValue
		iRet = srcBuf.readUInt64(ref ullValue);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：ullReserved1
		iRet = srcBuf.readUInt64(ref ullReserved1);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}
	

};
/// <summary>
/// Reply carrying a result code, a rank type and ID as 32-bit values, then a count and up to 100
/// CSCommonRankData rows.
/// </summary>
public class CSResGlobalRankNew : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public int iResult;
	public uint dwRankType;
	public uint dwRankID;
	public byte bDataNum;
	public CSCommonRankData[] astRankList;

	/// <summary>
	/// Preallocates all 100 row objects for filling before pack; unpack replaces the array with one
	/// of exactly the received count.
	/// </summary>
	public CSResGlobalRankNew() {
		astRankList = new CSCommonRankData[100];
		for( int i=0; i<100; i++) {
			astRankList[i] = new CSCommonRankData();
		}
	}


	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public 	TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if( iRet == TdrError.ErrorType.TDR_NO_ERROR ) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;

	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//打包宿主变量：iResult
		iRet = destBuf.writeInt32(iResult);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：dwRankType
		iRet = destBuf.writeUInt32(dwRankType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：dwRankID
		iRet = destBuf.writeUInt32(dwRankID);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：bDataNum
		iRet = destBuf.writeUInt8(bDataNum);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		// As in CSResGlobalRank, the count byte is written before this limit is checked, so a
		// rejected count leaves partial output in the buffer.
		if (100 < bDataNum)
		{
		        // 变长数组引用计数超过限制
		        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (astRankList.Length < bDataNum)
		{
		        //元数据已变更
		        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		// The header is 13 bytes (4+4+4+1) and each row is 29 bytes, so three rows pack to 13 + 87
		// = 100 bytes.
		for (int i = 0; i < bDataNum; i++)
		{
			iRet = (astRankList[i]).pack(ref destBuf, cutVer);
			if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) 
			{
				return iRet;
			}
		}



		return iRet;
	}


	/// <summary>
	/// usedSize is assigned whether or not unpacking succeeds.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) ) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}


		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//解包宿主变量：iResult
		iRet = srcBuf.readInt32(ref iResult);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：dwRankType
		iRet = srcBuf.readUInt32(ref dwRankType);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：dwRankID
		iRet = srcBuf.readUInt32(ref dwRankID);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：bDataNum
		iRet = srcBuf.readUInt8(ref bDataNum);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		if (100 < bDataNum)
		{
		        // 变长数组引用计数超过限制
		        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		
		// The array is resized to the count before any row is read. A failure partway leaves the
		// remaining rows default-constructed and the header fields already overwritten.
		astRankList = new CSCommonRankData[bDataNum];
		for( int i=0; i<bDataNum; i++) {
			astRankList[i] = new CSCommonRankData();
		}
		

		for (int i = 0; i < bDataNum; i++)
		{
			iRet = (astRankList[i]).unpack(ref srcBuf, cutVer);
			if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) 
			{
				return iRet;
			}
		}



		return iRet;
	}


};
}
