/*
 * Carries a count, iCount, and up to 20 CSDebugLog entries, and converts them to and from TDR
 * bytes. Pack writes the count and then packs the first iCount entries one after another through
 * each entry's stream pack. Unpack reads the count, replaces astDebugLog with exactly iCount new
 * entries, and unpacks each in turn from the same read buffer. The count and the array length must
 * agree, and unpack sets the length itself.
 */
namespace csproto
{
	public class CSReqWriteDebugLog : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public	int	iCount;
		/// <summary>
		/// Starts with 20 entries, but after unpack its length equals the iCount that was read.
		/// </summary>
		public	CSDebugLog[]	astDebugLog;
		public	CSReqWriteDebugLog()
		{
			astDebugLog=new CSDebugLog[20];
			for (int i = 0; i < 20; ++i) {
				astDebugLog[i]=new CSDebugLog();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer,int size,
		                                           ref int usedSize, uint cutVer) {
			// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size
			// beyond its length.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }
		
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
		
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			// 0, or any value above CURRVERSION, becomes CURRVERSION. The clamped value is passed
			// on to each entry.
			if (0==cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32(iCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
					
			// The count must be between 0 and 20. For example, 21 gives
			// TDR_ERR_REFER_SURPASS_COUNT.
			if (0 > iCount) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (20 < iCount) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array must hold at least iCount entries. After an unpack of 3 entries, packing
			// with iCount set to 5 returns TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astDebugLog.Length < iCount) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first iCount entries are packed, and any later entries are ignored.
			for (int iCount1=0; iCount1<iCount; ++iCount1){
				ret = astDebugLog[iCount1].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			}
					
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer,int size, 
		                                           ref int usedSize, uint cutVer){
			if (null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0)) { return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }
		
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// usedSize is assigned even on failure.
			usedSize = srcBuf.getUsedSize();
		
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,  uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0==cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readInt32(ref iCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}

			// Applies the same 0 to 20 range as pack, checked before any allocation.
			if (0 > iCount) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (20 < iCount) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Discards the previous entries and allocates exactly iCount new ones. A count of 0
			// leaves an empty array.
			astDebugLog=new CSDebugLog [iCount];
			for (int i = 0; i < iCount; ++i) {
				astDebugLog[i]=new CSDebugLog();
			}
			for (int iCount1=0; iCount1<iCount; ++iCount1){
				// Stops at the first entry that fails. Entries already read keep their values, and
				// later ones stay freshly constructed.
				ret = astDebugLog[iCount1].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			}
					
			return ret;	
		}

	}
}
