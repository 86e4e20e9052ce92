/*
 * Defines message classes that write their public fields, in a fixed order, into a TdrWriteBuf and
 * read them back in the same order from a TdrReadBuf, returning a TdrError code and stopping at
 * the first failing step. Each class has a byte-array overload of pack and unpack that checks the
 * array, wraps it, and calls the buffer overload. CSResMediaUploadInfo writes iResult and then
 * passes it as the selector to CSMediaUploadInfoRes, which packs or unpacks a nested
 * CSMediaUploadInfo only when the selector is 0. Every pack and unpack first normalizes cutVer
 * against the class's version constants.
 */
using System;using System.Collections;using System.Collections.Generic;using System.IO;using System.Text;using tsf4g_tdr_csharp;
namespace csproto 
{
    /// <summary>
    /// Wire layout: a 4-byte length, the name bytes and one zero byte, a 4-byte port, 512 raw
    /// bytes, 64 raw bytes, one flag byte and an 8-byte id. If cstrlen reports 3 for szServerName,
    /// the body takes 4 + 4 + 4 + 512 + 64 + 1 + 8 = 597 bytes.
    /// </summary>
    public class CSMediaUploadInfo: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// The array sizes matter because pack and unpack index szCheckKey up to 511 and szPathKey
        /// up to 63. Assigning shorter arrays makes those loops throw IndexOutOfRangeException.
        /// </summary>
        public CSMediaUploadInfo()
        {
             szServerName= new byte[32];
             szCheckKey= new byte[512];
             szPathKey= new byte[64];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// unpack uses this as the largest length prefix it accepts for the name, terminator
        /// included.
        /// </summary>
        public static readonly uint LENGTH_szServerName = 32;

        /// <summary>
        /// Treated as a zero-terminated string: pack sends only the bytes before the end that
        /// cstrlen finds, plus one zero byte.
        /// </summary>
        public byte[] szServerName;
        public int iPort;
        public byte[] szCheckKey;
        public byte[] szPathKey;
        public byte bFileExist;
        public ulong ullFileGID;

        /// <summary>
        /// Leaves every field as it is and reports success.
        /// </summary>
        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array and a size larger than the array. On success the caller's
        /// reference is replaced with destBuf.getBeginPtr() and usedSize is set; on failure
        /// usedSize is left unchanged.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Normalizes the requested version: 0, or anything above CURRVERSION, becomes
            // CURRVERSION. For example, cutVer 0 becomes 1.
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Records where the length field starts, so that it can be filled in once the string
            // has been written.
            int usedByteOfInfoLen = destBuf.getUsedSize();
            // Holds 4 bytes for the name's length, which is not known until the name and its
            // terminator are written.
            iRet = destBuf.reserve( 4 );
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                 return iRet;
            }

            // The used size after the reserved slot is the base from which the string's length is
            // measured.
            int iplusinfoBaseUsed = destBuf.getUsedSize();

            
              int usedszServerName = TdrTypeUtil.cstrlen(szServerName);
            

            // The name plus its terminator must fit in 32 bytes, which is the limit unpack
            // enforces. A 31-byte name gives a prefix of 32 and passes; a 32-byte name is rejected
            // here, before anything further is written.
            if( usedszServerName >= 32)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
            }

            iRet = destBuf.writeCString(szServerName, usedszServerName);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            
              // The terminator is written as its own byte, so the output ends in zero even though
              // only the counted bytes of the array are sent.
              byte cszServerName = 0;
            
            iRet = destBuf.writeUInt8(cszServerName);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // Counts everything written after the slot: the name bytes plus the terminator. A
            // 3-byte name gives 4.
            uint usedInfoLen = (uint)(destBuf.getUsedSize() - iplusinfoBaseUsed);

            // Uses the position overload to fill the slot reserved at usedByteOfInfoLen.
            iRet = destBuf.writeUInt32(usedInfoLen, usedByteOfInfoLen);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iPort);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

          // Both key blocks are sent at full size, with no length prefix, whatever their contents.
          // The reader therefore consumes exactly 512 and then 64 bytes.
          for( int i = 0; i < 512;i++)
          {
             iRet = destBuf.writeUInt8(szCheckKey[i]);
             if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }
          }

          for( int i = 0; i < 64;i++)
          {
             iRet = destBuf.writeUInt8(szPathKey[i]);
             if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }
          }

            iRet = destBuf.writeUInt8(bFileExist);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeUInt64(ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set even when unpack fails. It then shows how far reading got, not the
        /// length of a complete message.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Applies the same version rule as pack, so both sides settle on the same cutVer.
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The prefix gives the name's size on the wire, terminator included.
            uint info_len = 0;
            iRet = srcBuf.readUInt32(ref info_len);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // A prefix larger than the bytes left in the buffer is refused before anything is read
            // into the name array.
            if((long)info_len > srcBuf.getLeftSize() )
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; 
            }

            // The array is only replaced when the prefix exceeds its current length, and only up
            // to LENGTH_szServerName. A prefix of 33 returns TDR_ERR_STR_LEN_TOO_BIG. An array
            // that is already long enough is reused and never shrunk.
            if((int)info_len > szServerName.GetLength(0))
            {
                if((int)info_len <= (long)LENGTH_szServerName)
                    szServerName = new byte[info_len];
                else
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
            }

            // A zero prefix cannot hold a terminator. It would also make info_len-1 below wrap
            // around as an unsigned value, so it is rejected first.
            if(1 > info_len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
            }
            // Only the first info_len bytes are overwritten. Any bytes after them keep earlier
            // contents, which is why the terminator checks below matter.
            iRet = srcBuf.readCString(ref szServerName, (int)info_len);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }


            // The last byte read must be the terminator; otherwise cstrlen could run past the
            // received bytes.
            if( szServerName[info_len-1] != 0 )
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
            }

            // Rejects an embedded zero. For bytes 'a',0,'b',0 with a prefix of 4, cstrlen gives 1,
            // so 1 + 1 = 2 does not equal 4, and the result is TDR_ERR_STR_LEN_CONFLICT.
            int iStrSzServerNameLen = TdrTypeUtil.cstrlen(szServerName) + 1;
            if( info_len != iStrSzServerNameLen ) 
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
            }
            // The remaining fields are read in the order pack wrote them. A read that fails part
            // way leaves the earlier fields already updated.
            iRet = srcBuf.readInt32(ref this.iPort);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

          // Bytes are stored into the existing arrays by index, so their length must be at least
          // 512 and 64.
          for( int i = 0; i < 512;i++)
          {
             iRet = srcBuf.readUInt8(ref this.szCheckKey[i]);
             if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }
          }

          for( int i = 0; i < 64;i++)
          {
             iRet = srcBuf.readUInt8(ref this.szPathKey[i]);
             if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }
          }

            iRet = srcBuf.readUInt8(ref this.bFileExist);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = srcBuf.readUInt64(ref this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }

    /// <summary>
    /// Holds the union of possible bodies. It does not write its selector itself, so the caller
    /// must send the selector separately and pass the same value to pack and unpack.
    /// </summary>
    public class CSMediaUploadInfoRes
    {
        public CSMediaUploadInfoRes()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;



           public CSErrorMsg stErrString;
           /// <summary>
           /// Stays null until select(0) is called.
           /// </summary>
           public CSMediaUploadInfo stUploadInfo = null;




                /// <summary>
                /// Selector 0 returns stUploadInfo and creates it on first use. Repeated unpacks
                /// then fill the same instance. Any other selector returns null.
                /// </summary>
                public tsf4g_csharp_interface select( long selector)
                    {
                        long caseValue;
                        caseValue = selector;
                        if(0==caseValue)
                        {
                            if(stUploadInfo==null)
                            {
                               stUploadInfo = new CSMediaUploadInfo();
                            }
                               return stUploadInfo;
                        }
                        return null;
                    }

                /// <summary>
                /// Runs construct only on the chosen member. A selector with no member reports
                /// success.
                /// </summary>
                public TdrError.ErrorType construct(long selector)
                {
                    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                    tsf4g_csharp_interface cs = select(selector);
                    if (cs != null)
                    {
                        return cs.construct();
                    }
                    return iRet;
                }

        /// <summary>
        /// Checks the array and wraps it like the single-message classes. On success the array
        /// reference and usedSize are updated.
        /// </summary>
        public TdrError.ErrorType pack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( selector, ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// When select returns null, nothing is written and no error is returned. With selector 5,
        /// the body takes zero bytes.
        /// </summary>
        public TdrError.ErrorType pack( long selector, ref TdrWriteBuf destBuf, uint cutVer  )
        {
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface cs = select(selector);
            if (cs != null)
            {
               return cs.pack( ref destBuf, cutVer ); 
            }
            return iRet;
        }

        public TdrError.ErrorType unpack( long selector,  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);            
            TdrError.ErrorType iRet = this.unpack( selector, ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Mirrors pack: a selector with no member consumes no bytes, so the reader stays
        /// positioned right after the selector.
        /// </summary>
        public TdrError.ErrorType unpack( long selector, ref TdrReadBuf srcBuf, uint cutVer )
        {
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface cs = select(selector);
            if (cs != null)
            {
               return cs.unpack( ref srcBuf, cutVer ); 
            }
            return iRet;
        }
    }


    /// <summary>
    /// Layout: a 4-byte iResult followed by the union body that iResult selects.
    /// </summary>
    public class CSResMediaUploadInfo: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public CSResMediaUploadInfo()
        {
             // The union holder is created up front because pack and unpack call it without a null
             // check.
             this.stResInfo= new CSMediaUploadInfoRes();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iResult;
        public CSMediaUploadInfoRes stResInfo;

        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iResult is written before the body, so the reader has the selector before it reaches
            // the union.
            iRet = destBuf.writeInt32(iResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // iResult becomes the selector. With 0, a CSMediaUploadInfo body follows (597 bytes
            // for a 3-byte name). With -1, the message is only the 4 bytes of iResult.
            long selector = iResult;
            iRet = this.stResInfo.pack( selector, ref destBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet  )
            {  
               return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // iResult is stored even if unpacking the body fails afterwards.
            iRet = srcBuf.readInt32(ref this.iResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            long selector = this.iResult;
            // The same value that was read selects the body, matching what pack did.
            iRet = this.stResInfo.unpack( selector, ref srcBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }

    /// <summary>
    /// Layout: an 8-byte id, two 4-byte ints, iPartnerNum 8-byte ids, and then two more 4-byte
    /// ints. The ids array is variable length, with at most 2 entries.
    /// </summary>
    public class CSReqMediaCheckComplete: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public CSReqMediaCheckComplete()
        {
             // Two entries match the largest count pack and unpack allow.
             this.PartnerGID= new ulong[2];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullFileGID;
        public int iSongResID;
        public int iPartnerNum;
        public ulong[] PartnerGID;
        public int iGrade;
        public int iScore;

        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt64(this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iSongResID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // The count is written before it is checked. If a check below fails, those bytes are
            // already in destBuf, and the array overload leaves usedSize unchanged.
            iRet = destBuf.writeInt32(iPartnerNum);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // The count must lie in 0..2 and must not exceed the array. Those checks return
            // MINUS_REFER_VALUE, REFER_SURPASS_COUNT and VAR_ARRAY_CONFLICT in that order.
            int refIPartnerNum = iPartnerNum;

            if(0 > refIPartnerNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(2 < refIPartnerNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // For example, a count of 2 with a PartnerGID array of length 1 fails here.
            if (PartnerGID.Length < refIPartnerNum )
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iPartnerNum entries are sent. With a count of 1, the message is 8 + 4
            // + 4 + 8 + 4 + 4 = 32 bytes.
            for(int PartnerGID_i=0;PartnerGID_i<refIPartnerNum;  PartnerGID_i ++)
            {
                iRet = destBuf.writeUInt64(PartnerGID[PartnerGID_i]);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                {
                    return iRet;
                }

            }

            iRet = destBuf.writeInt32(iGrade);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iScore);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the fields in pack's order. The count read from the buffer decides how many ids
        /// follow.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSongResID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            // The count is stored into iPartnerNum before its range is checked, so a rejected
            // message still leaves that value in the field.
            iRet = srcBuf.readInt32(ref this.iPartnerNum);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            int refIPartnerNum = iPartnerNum;

            // A count outside 0..2 stops the read before any array is allocated.
            if(0 > refIPartnerNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(2 < refIPartnerNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is replaced with one of exactly the received count, so its old contents
            // are discarded. A count of 0 gives an empty array, and the next pack then needs a
            // count of at most its new length.
            this.PartnerGID = new ulong[refIPartnerNum];

            for(int PartnerGID_i=0;PartnerGID_i<refIPartnerNum;  PartnerGID_i ++)
            {
                iRet = srcBuf.readUInt64(ref this.PartnerGID[PartnerGID_i]);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                {
                    return iRet;
                }

            }

            iRet = srcBuf.readInt32(ref this.iGrade);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iScore);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }

    /// <summary>
    /// Layout: an 8-byte id and a 1-byte result, 9 bytes in all.
    /// </summary>
    public class CSResMediaCheckComplete: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public CSResMediaCheckComplete()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullFileGID;
        public byte bResult;

        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        /// <summary>
        /// Same array checks and success-only update of the reference and usedSize as the other
        /// classes.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt64(this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(this.bResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set even on failure. A 5-byte buffer, for instance, fails on the 8-byte id
        /// read.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }

    /// <summary>
    /// Layout: a single 8-byte id, so a successful pack reports a usedSize of 8.
    /// </summary>
    public class CSReqDelFile: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public CSReqDelFile()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullFileGID;

        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        /// <summary>
        /// Rejects a null, empty or too-short array before wrapping it. On failure usedSize keeps
        /// its old value.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt64(this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads back the single 8-byte id. A buffer with fewer than 8 bytes left fails at this
        /// read.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }

    /// <summary>
    /// Same 9-byte layout as CSResMediaCheckComplete: an 8-byte id followed by a 1-byte result.
    /// </summary>
    public class CSResDelFile: IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public CSResDelFile()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullFileGID;
        public byte bResult;

        public TdrError.ErrorType construct()
        {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

             return iRet;
        }

        /// <summary>
        /// Wraps the caller's array. On success the array reference and usedSize are updated, which
        /// for this class is 9.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf =  new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {  
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer  )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt64(this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(this.bResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the id and then the result byte. If the second read fails, ullFileGID has already
        /// been overwritten.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullFileGID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bResult);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;
            }

            return iRet;
        }

    }
}
