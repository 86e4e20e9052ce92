/*
 * Holds a response that carries one null-terminated byte string of at most 160 bytes, terminator
 * included. Packing reserves a UInt32 slot, writes the string bytes and a zero terminator, then
 * fills the slot with the number of bytes written after it. Unpacking reads that length and checks
 * it against the remaining input and the 160-byte limit. It then reads the bytes and requires that
 * the first zero is the final byte.
 */
using System;

namespace csproto
{
    public class CSResUpdateSelfIntroduction: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Allocated at 160 bytes in the constructor. unpack swaps in a new array of exactly the
        /// incoming length only when the current array is shorter than that length and the length
        /// is still within LENGTH_szIntroduction.
        /// </summary>
        public byte[] szIntroduction;
        public CSResUpdateSelfIntroduction()
        {
            szIntroduction = new Byte [160];
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szIntroduction = 160;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        /// <summary>
        /// usedSize reported on success includes the four-byte length prefix written before the
        /// string.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) ||(0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
        
            // Saves where the length slot starts so it can be filled in once the string's size is
            // known.
            int usedSizePosTopUsedSize = destBuf.getUsedSize();
            //Reserved the place for TopUsedSize for pack
            ret = destBuf.reserve((int)sizeof(uint));
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            int usedSizeResevedTopUsedSize = destBuf.getUsedSize();
            // A cstrlen result of 160 or more is rejected, so at most 159 content bytes plus the
            // terminator fit the 160-byte limit.
            int cstrLenszIntroduction = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szIntroduction);
            if (cstrLenszIntroduction >= sizeof(byte)*160)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szIntroduction, cstrLenszIntroduction);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeUInt8(0);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // Counts the bytes written after the reserved slot. For content abc, cstrlen gives 3,
            // plus 1 terminator makes 4, and 4 is stored at the saved position.
            int usedNowTopUsedSize = destBuf.getUsedSize() - usedSizeResevedTopUsedSize;
            ret = destBuf.writeUInt32((uint)usedNowTopUsedSize, usedSizePosTopUsedSize);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) ||  (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        
            usedSize = srcBuf.getUsedSize();
        
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
        
            uint nLength3 = 0;
            ret = srcBuf.readUInt32(ref nLength3);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // A length larger than what is left in srcBuf is rejected before any allocation or
            // copy.
            if (nLength3 > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            if(nLength3 > szIntroduction.GetLength(0))
            {
                 if(nLength3 <= LENGTH_szIntroduction)
                 {
                     szIntroduction = new byte[nLength3];
                 }
                 else
                 {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                 }
            }
        
            // A length of zero leaves no room for the terminator, so it fails as too small.
            if (1 > nLength3)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            
            ret = srcBuf.readCString(ref szIntroduction, (int)nLength3);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Example: length 4 with bytes a, b, c, 0 passes both checks, because the last byte is
            // 0 and cstrlen gives 3, plus 1 is 4. Bytes a, 0, c, 0 pass this check but give 2 in
            // the next, so they fail there.
            if (0 != szIntroduction[nLength3 - 1])
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
            int nLength1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szIntroduction) + 1;
            if (nLength3 != nLength1)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
            return ret;
        }
    }
}
