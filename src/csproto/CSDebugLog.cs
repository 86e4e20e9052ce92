/*
 * Converts one log record between its fields and the TDR byte format. The byte-array pack and
 * unpack wrap the caller's array in a TdrWriteBuf or TdrReadBuf and pass it to the stream
 * overloads. Other messages can call the stream overloads directly to nest this record. The stream
 * pack writes the level byte and the 32-bit time. It then writes each of the two strings as a
 * 4-byte length slot, the string bytes and a zero byte, and fills the slot once the size is known.
 * Unpack reads the same fields in the same order and checks each length against the bytes it gets.
 */
using System;

namespace csproto
{
	public class CSDebugLog : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public	byte	bLogLevel;
		public	UInt32	dwLogTime;
		/// <summary>
		/// Holds a zero-terminated tag, 32 bytes at first. Unpack replaces the array only when an
		/// incoming length is larger than the current array and no larger than LENGTH_szLogTag.
		/// </summary>
		public	byte[]	szLogTag;
		public	byte[]	szLogContent;
		public	CSDebugLog()
		{
			szLogTag=new byte[32];
			szLogContent=new byte[1024];
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szLogTag = 32;
		public static readonly uint LENGTH_szLogContent = 1024;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer,int size,
		                                           ref int usedSize, uint cutVer) {
			// Fails on a null or empty array or on a size larger than the array. Size, not the
			// array length, bounds what may be written.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }
		
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
				// The buffer reference and usedSize change only on success. After a failure,
				// usedSize keeps the caller's value.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
		
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			// A cutVer of 0, or any value above CURRVERSION, becomes CURRVERSION. With both
			// versions at 1, every call packs version 1.
			if (0==cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt8(bLogLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
					
			ret = destBuf.writeUInt32(dwLogTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}

			// Remembers where the 4-byte length slot starts, so the tag's byte count can be
			// written there after the tag itself is written.
			int saveUsedSize1 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)ret) {	return ret;}
			int blobUsedSize1 = destBuf.getUsedSize();
							
			int szLogTagLen1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogTag);
			// The tag must leave room for its terminator within 32 bytes. A cstrlen of 31 passes,
			// and 32 fails with TDR_ERR_STR_LEN_TOO_BIG.
			if ((UInt32)(szLogTagLen1) >= LENGTH_szLogTag) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
				
			ret = destBuf.writeCString(szLogTag, (int)szLogTagLen1);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
					
			ret = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
				
			// Counts from just after the slot, so the trailing zero is included. A 3-byte tag
			// gives blobSize1 = 4, which is stored at offset saveUsedSize1.
			int blobSize1 = destBuf.getUsedSize() - blobUsedSize1;
			ret = destBuf.writeUInt32((UInt32)blobSize1, saveUsedSize1);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)ret) {	return ret;}

			int saveUsedSize2 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)ret) {	return ret;}
			int blobUsedSize2 = destBuf.getUsedSize();
							
			int szLogContentLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogContent);
			// The content follows the same slot-then-bytes layout as the tag, with 1024 as the
			// limit, so at most 1023 bytes plus the zero.
			if ((UInt32)(szLogContentLen2) >= LENGTH_szLogContent) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
				
			ret = destBuf.writeCString(szLogContent, (int)szLogContentLen2);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
					
			ret = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
				
			int blobSize2 = destBuf.getUsedSize() - blobUsedSize2;
			ret = destBuf.writeUInt32((UInt32)blobSize2, saveUsedSize2);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)ret) {	return ret;}

					
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer,int size, 
		                                           ref int usedSize, uint cutVer){
			if (null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0)) { return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }
		
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpack fails, and reports how far the read buffer
			// advanced.
			usedSize = srcBuf.getUsedSize();
		
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,  uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			// Applies the same version clamp as pack, so the layout read matches the layout
			// written.
			if (0==cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readUInt8(ref bLogLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}

			ret = srcBuf.readUInt32(ref dwLogTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}

			uint szLogTagLen1=0;
			ret = srcBuf.readUInt32(ref szLogTagLen1);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			// A declared length larger than the unread bytes fails before any allocation or copy.
			if ((int)szLogTagLen1 > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szLogTagLen1 > szLogTag.GetLength(0)){
				if ((int)szLogTagLen1 <= LENGTH_szLogTag) {
					szLogTag = new byte[szLogTagLen1];
				}else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 cannot hold the terminating zero that pack writes, so it is rejected
			// with TDR_ERR_STR_LEN_TOO_SMALL.
			if (1 > szLogTagLen1) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szLogTag, (int)szLogTagLen1);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			// The last declared byte must be zero.
			if (0 != szLogTag[szLogTagLen1-1]) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
				
			// The declared length must equal cstrlen plus one. For example, a declared 4 with
			// cstrlen reporting 2 gives 3, which is a TDR_ERR_STR_LEN_CONFLICT.
			int szLogTagInfactLen1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogTag) + 1;
			if (szLogTagLen1 != szLogTagInfactLen1) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			uint szLogContentLen2=0;
			ret = srcBuf.readUInt32(ref szLogContentLen2);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			// The content is checked in the same steps as the tag, with LENGTH_szLogContent as the
			// cap for any new array.
			if ((int)szLogContentLen2 > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szLogContentLen2 > szLogContent.GetLength(0)){
				if ((int)szLogContentLen2 <= LENGTH_szLogContent) {
					szLogContent = new byte[szLogContentLen2];
				}else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szLogContentLen2) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szLogContent, (int)szLogContentLen2);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {	return ret;}
			if (0 != szLogContent[szLogContentLen2-1]) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
				
			int szLogContentInfactLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogContent) + 1;
			if (szLogContentLen2 != szLogContentInfactLen2) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return ret;	
		}

	}
}
