/*
 * Serializes a location request and a neighbor entry with the TDR buffer classes, using the same
 * wrapper and field-order pattern as the rank messages. The location request also has a
 * variable-length string field. Pack writes a 4-byte length placeholder, then the string bytes and
 * a terminating zero, and finally backfills the placeholder with the number of bytes written after
 * it. Unpack reads that length back, bounds it by the remaining input and the 64-byte limit, and
 * checks that the only zero byte in the string is its last one.
 */
using tsf4g_tdr_csharp;

namespace csproto{
/// <summary>
/// Location request: two 32-bit coordinates and a zero-terminated city name of at most 63 bytes,
/// stored in a 64-byte array.
/// </summary>
public class CReqLbs : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public int iLat;
	public int iLot;
	/// <summary>
	/// Unpack replaces this array only when the received length exceeds its current size, and then
	/// with an array of exactly that length, which is at most 64.
	/// </summary>
	public byte[] szCityName;

	public CReqLbs() {
		szCityName = new byte[64];
	}


	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szCityName = 64;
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




		//打包宿主变量：iLat
		iRet = destBuf.writeInt32(iLat);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：iLot
		iRet = destBuf.writeInt32(iLot);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		
		////将当前使用size存入临时变量
		int oldUsedSize = destBuf.getUsedSize();

		// The position before these 4 reserved bytes is where the string length is written back
		// once it is known. The position after them is the start point for measuring the bytes
		// actually written.
		iRet = destBuf.reserve(4);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;;
		}

		//将使用的buf大小暂时存起来
		int szCitySavedUsedSize = destBuf.getUsedSize();
		

		//计算字符串长度
		int szCityStrLen = TdrTypeUtil.cstrlen(szCityName);
		
		//待打包的字符串长度检查
        	if ( szCityStrLen >= 64)
		{
		        //缓冲区超长，字符串长度设置不正确
		        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		// 打包字符串到结构体，WRITE_CSTR_TO_TLVBUFF(destBuf, szCityName, szCityStrLen)
		iRet = destBuf.writeCString(szCityName, szCityStrLen);
		// Writes only the measured string bytes; the terminator is appended separately next. The
		// earlier limit of at most 63 bytes keeps string plus terminator within the 64 bytes that
		// unpack accepts.
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
		        return iRet;
		}
		
		//对端C版本是按照\0结尾来计算字符串长度，为了兼容性，我们也打包一个\0
		iRet = destBuf.writeUInt8((byte)0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		
		////计算实际使用的buf大小
		int actualUsedSize = (int)(destBuf.getUsedSize() - szCitySavedUsedSize);
		
		//// 回填数据长度
		iRet = destBuf.writeUInt32((uint)actualUsedSize, oldUsedSize);
		// The prefix counts the string plus its terminating zero but not itself. A 5-byte name
		// writes prefix 6 and takes 4 + 6 = 10 bytes, so the whole message is 8 + 10 = 18 bytes.
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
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

	/// <summary>
	/// Reads in pack order. If the string checks fail, the coordinates have already been
	/// overwritten.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer ) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}




		//解包宿主变量：iLat
		iRet = srcBuf.readInt32(ref iLat);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：iLot
		iRet = srcBuf.readInt32(ref iLot);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		
		// This length includes the terminating zero, matching the value pack backfilled.
		uint szCityStrLen = 0;
		
		iRet = srcBuf.readUInt32(ref szCityStrLen);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;;
		}
		
		//使用的buf长度据剩余buf长度检查
		if (szCityStrLen>srcBuf.getLeftSize())
		{
		        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		
		//数组长度检查
		if (szCityStrLen > szCityName.GetLength(0)) {
			// A length larger than the current array is accepted only up to 64, and the array is
			// reallocated to exactly that size.
			if( szCityStrLen <= LENGTH_szCityName ) {
				szCityName = new byte[szCityStrLen];
			}else {
		        	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of 0 is rejected because even an empty name needs its terminating zero, and the
		// index szCityStrLen - 1 used below requires at least 1.
		if (1 > szCityStrLen) {
		        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		


		//读取字符串，
		iRet = srcBuf.readCString(ref szCityName, (int)szCityStrLen);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		        return iRet;
		}

		// Two checks follow: the last byte read must be zero, and cstrlen must place the first
		// zero at that same spot. For example, length 6 with bytes abcde plus a zero passes, while
		// ab, zero, de, zero fails the second check.
		if (szCityName[szCityStrLen - 1] != '\0')
		{
		        //第一个相等的字符是\0,但长度不等, 且字符串末尾不是\0
		        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		//检查字符串长度是否合法，计算出的\0的位置应该跟元数据长度相等
		int szCityActualLen = TdrTypeUtil.cstrlen(szCityName) + 1;//长度里要带着结尾的\0
		if (szCityStrLen != szCityActualLen)
		{
		        //第一个相等的字符是\0,但长度不等, 且字符串末尾不是\0
		        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}



		return iRet;
	}


};
/// <summary>
/// Neighbor entry with only fixed-width fields, packing to 11 bytes (8+2+1) in declaration order.
/// </summary>
public class CSNeighborInfo : IPackable, IUnpackable , tsf4g_csharp_interface
{
	public ulong ullAccGid;
	public ushort wDistance;
	public byte bGender;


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

		//打包宿主变量：wDistance
		iRet = destBuf.writeUInt16(wDistance);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//打包宿主变量：bGender
		iRet = destBuf.writeUInt8(bGender);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}


	/// <summary>
	/// usedSize is assigned whether or not unpacking succeeds, so it reports how far reading got
	/// before any error.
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




		//解包宿主变量：ullAccGid
		iRet = srcBuf.readUInt64(ref ullAccGid);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：wDistance
		iRet = srcBuf.readUInt16(ref wDistance);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}

		//解包宿主变量：bGender
		iRet = srcBuf.readUInt8(ref bGender);
		if( iRet != TdrError.ErrorType.TDR_NO_ERROR ) {
			return iRet;
		}



		return iRet;
	}


};
}
