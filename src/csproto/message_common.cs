/*
 * Message classes that each turn their public fields into bytes and back, through the TdrWriteBuf
 * and TdrReadBuf types of the tsf4g_tdr_csharp library. Every class has two pack and two unpack
 * overloads. The byte-array overload checks the array, wraps it in a buffer object and hands off
 * to the buffer overload, which clamps the requested version and then writes or reads each field
 * in declaration order, stopping at the first error code. Pack and unpack must handle fields in
 * the same order, because the wire carries no field tags. Nested message objects are passed the
 * same buffer and the same clamped version, so their bytes follow on directly.
 */
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;


namespace csproto
{
	/// <summary>
	/// Wire layout is a 32-bit iResult followed at once by whatever stNewCourse packs, so the total
	/// size is 4 bytes plus the nested message's size.
	/// </summary>
	public class CSResRefreshCourse : IPackable, IUnpackable , tsf4g_csharp_interface {
		public int iResult;	/* 刷新结果 */
		public CSResCourseData stNewCourse;	/* 如果刷新成功则返回新的数据 */
		/* 刷新结果 */
		/* 如果刷新成功则返回新的数据 */

		public CSResRefreshCourse() {
			// The nested object is created here because pack and unpack call its methods directly
			// without a null check, and unpack fills this existing instance rather than replacing
			// it.
			stNewCourse = new CSResCourseData();
		}

		/// <summary>
		/// Both bounds are 1, so the clamp in pack and unpack turns any requested cutVer into 1: 0
		/// becomes 1, 1 stays 1, and 7 is cut down to 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		/// <summary>
		/// Returns TDR_NO_ERROR without touching any field; defaults come from the constructor and
		/// field initial values.
		/// </summary>
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/// <summary>
		/// Rejects a null or zero-length array, or a size larger than the array, before any byte is
		/// written; size is the limit the write buffer may fill, not the number of bytes produced.
		/// </summary>
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			// The buffer object wraps the caller's array with the given size limit, and the buffer
			// overload of pack writes through it.
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			// buffer and usedSize are written back only on success, so after a failed pack
			// usedSize still holds whatever the caller passed in.
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Buffer overload used both by the wrapper above and by any enclosing message that embeds
		/// this one.
		/// </summary>
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 means "use the current version", and a request newer than this class
			// knows is lowered to CURRVERSION.
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			// After clamping, a cutVer still below BASEVERSION is refused with
			// TDR_ERR_CUTVER_TOO_SMALL before anything is written.
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iResult goes first as 4 bytes; unpack reads it first, so the two methods must keep
			// this order.
			iRet = destBuf.writeInt32( iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The nested message continues writing into the same destBuf at the current position,
			// with the already clamped cutVer.
			iRet = stNewCourse.pack(  ref destBuf,cutVer );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		/// <summary>
		/// Same argument checks as the byte-array pack; here size bounds how many bytes may be read
		/// from buffer.
		/// </summary>
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set whether or not unpack succeeded, so after a failure it tells how
			// many bytes were consumed before the error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Mirror of the buffer pack: same clamp, then fields read in the order they were written.
		/// </summary>
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fills iResult in place through ref; on a read error the method returns at once and
			// stNewCourse is left as it was.
			iRet = srcBuf.readInt32(ref iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The nested message reads from the same srcBuf, starting right after the 4 bytes of
			// iResult.
			iRet = stNewCourse.unpack( ref srcBuf, cutVer );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Wire layout is a single unsigned byte, so the packed message is 1 byte long.
	/// </summary>
	public class CSReqAdvancedAttr : IPackable, IUnpackable , tsf4g_csharp_interface {
		public byte bAttrResID;	/* 要升级的属性ID */
		/* 要升级的属性ID */

		public CSReqAdvancedAttr() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Written as an unsigned 8-bit value, so only IDs 0 to 255 can be sent.
			iRet = destBuf.writeUInt8( bAttrResID );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads exactly one byte; a source buffer with no bytes left yields the library's
			// error code, which is passed straight back.
			iRet = srcBuf.readUInt8(ref bAttrResID );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Same shape as CSResRefreshCourse: a 32-bit iResult followed by a nested message, here
	/// CSResSkillAttrData.
	/// </summary>
	public class CSResAdvancedAttr : IPackable, IUnpackable , tsf4g_csharp_interface {
		public int iResult;	/* 升级属性结果 */
		public CSResSkillAttrData stAttrChg;	/* 如果升级成功则返回属性的变化 */
		/* 升级属性结果 */
		/* 如果升级成功则返回属性的变化 */

		public CSResAdvancedAttr() {
			// Allocated up front for the same reason as in CSResRefreshCourse: pack and unpack
			// call into it without checking for null.
			stAttrChg = new CSResSkillAttrData();
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iResult is always written, even when the nested data carries nothing of use, so the
			// layout stays fixed.
			iRet = destBuf.writeInt32( iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Nested attribute data continues in the same destBuf with the same clamped cutVer.
			iRet = stAttrChg.pack(  ref destBuf,cutVer );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The result code is read before the nested data; reversing these reads would misread
			// the bytes written by pack.
			iRet = srcBuf.readInt32(ref iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// stAttrChg is filled in place from the bytes that follow iResult.
			iRet = stAttrChg.unpack( ref srcBuf, cutVer );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Wire layout is one byte, bReserve, which pack sends and unpack fills exactly like any other
	/// field.
	/// </summary>
	public class CSReqAddLearnTimes : IPackable, IUnpackable , tsf4g_csharp_interface {
		public byte bReserve;	/* 保留 */
		/* 保留 */

		public CSReqAddLearnTimes() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The reserved byte is written whatever its value, so a default-constructed request
			// packs as a single zero byte.
			iRet = destBuf.writeUInt8( bReserve );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt8(ref bReserve );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Wire layout is two 32-bit integers, iResult then iMaxTime, for 8 bytes in all.
	/// </summary>
	public class CSResAddLearnTimes : IPackable, IUnpackable , tsf4g_csharp_interface {
		public int iResult;	/* 增加学习次数的结果 */
		public int iMaxTime;	/* 每日可学习的最多次数，结果为CS_RES_NOT_ENOUGH_MONEY的时候有意义 */
		/* 增加学习次数的结果 */
		/* 每日可学习的最多次数，结果为CS_RES_NOT_ENOUGH_MONEY的时候有意义 */

		public CSResAddLearnTimes() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Both integers are always packed, so the message has the same 8-byte size whatever
			// the result code.
			iRet = destBuf.writeInt32( iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// iMaxTime is written even when it carries no meaning for the current result code.
			iRet = destBuf.writeInt32( iMaxTime );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Second 4-byte read; if only 4 bytes were available, iResult is already filled when
			// this read fails.
			iRet = srcBuf.readInt32(ref iMaxTime );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Wire layout is two single bytes, bIsRecharge then bIsGetRewards, 2 bytes in total.
	/// </summary>
	public class CSNotifyFirstRechargeInfo : IPackable, IUnpackable , tsf4g_csharp_interface {
		public byte bIsRecharge;	/* 是否已充值 */
		public byte bIsGetRewards;	/* 是否已领取奖励 */
		/* 是否已充值 */
		/* 是否已领取奖励 */

		public CSNotifyFirstRechargeInfo() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Each flag is a full byte; pack writes any value 0 to 255, not only 0 and 1.
			iRet = destBuf.writeUInt8( bIsRecharge );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8( bIsGetRewards );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Read order matches pack: bIsRecharge first, then bIsGetRewards.
			iRet = srcBuf.readUInt8(ref bIsRecharge );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = srcBuf.readUInt8(ref bIsGetRewards );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Same one-byte layout as CSReqAddLearnTimes: a reserved byte and nothing else.
	/// </summary>
	public class CSReqGetRechargeRewards : IPackable, IUnpackable , tsf4g_csharp_interface {
		public byte bReserve;	/* 保留 */
		/* 保留 */

		public CSReqGetRechargeRewards() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// One byte is always written, so even this request has a body.
			iRet = destBuf.writeUInt8( bReserve );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt8(ref bReserve );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Wire layout is the single byte bResult.
	/// </summary>
	public class CSResGetRechargeRewards : IPackable, IUnpackable , tsf4g_csharp_interface {
		public byte bResult;	/* 领取结果, 0:未充值过 1:已领取 2:成功 */
		/* 领取结果, 0:未充值过 1:已领取 2:成功 */

		public CSResGetRechargeRewards() {
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public ErrorType construct()
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf hsb = new TdrWriteBuf(ref buffer,size);
			ErrorType iRet =  pack( ref hsb, cutVer);
			if (ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hsb.getBeginPtr();
				usedSize = hsb.getUsedSize();
			}
			return iRet;
		}
		
		public ErrorType pack( ref TdrWriteBuf destBuf,  uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// pack does not check bResult against the listed codes; any byte value is written as
			// is.
			iRet = destBuf.writeUInt8( bResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		
		public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			ErrorType iRet = ErrorType.TDR_NO_ERROR;
			if (cutVer==0 || CURRVERSION<cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// unpack stores whatever byte arrives, so a value outside the listed codes reaches the
			// caller unchanged.
			iRet = srcBuf.readUInt8(ref bResult );
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			return iRet;
		}
	}
}
