/*
 * Decodes one log-configuration row from a TDR binary buffer, mixing int32, uint8, uint64 and
 * uint32 values with two fixed-length C strings held as byte arrays. The byte-array load checks
 * its arguments and delegates to the TdrReadBuf load, which reads every field in declaration order
 * and stops at the first error. The string arrays are allocated by the constructor and reallocated
 * during load only if a caller has replaced them with shorter ones, so readCString always receives
 * room for the full fixed length.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResLogCfg:tsf4g_csharp_interface
    {
        public ResLogCfg()
        {
            // These sizes match LENGTH_szOpenID and LENGTH_szLogTag, which load also uses when it
            // has to reallocate.
            szOpenID = new byte[64];
            szLogTag = new byte[32];
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;

         public static readonly uint LENGTH_szOpenID = 64;
         public static readonly uint LENGTH_szLogTag = 32;

         public tsf4g_tdr_csharp.TdrError.ErrorType construct()
         {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
             return iRet;
         }


         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize,uint cutVer)
         {
              // A size larger than the array, such as 100 for a 64-byte array, is refused before
              // any read buffer is built.
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             iRet = srcBuf.readInt32(ref this.iID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readUInt8(ref this.bVerison);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // If szOpenID was replaced by an array shorter than 64, say 16 bytes, a new 64-byte
             // array is allocated so readCString gets room for the full length; an array of 64
             // bytes or more is kept.
             int szOpenIDActLen = 64;
             if(this.szOpenID.GetLength(0) < szOpenIDActLen)
             {
                 this.szOpenID = new byte[LENGTH_szOpenID];
             }
             // readCString is asked for 64 bytes here regardless of how long the current array is.
             iRet = srcBuf.readCString(ref this.szOpenID,szOpenIDActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readUInt64(ref this.ullUID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iLogLevel);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Same guard for szLogTag with length 32: a shorter array is swapped for a fresh
             // LENGTH_szLogTag array and its old contents are dropped.
             int szLogTagActLen = 32;
             if(this.szLogTag.GetLength(0) < szLogTagActLen)
             {
                 this.szLogTag = new byte[LENGTH_szLogTag];
             }
             iRet = srcBuf.readCString(ref this.szLogTag,szLogTagActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iSubmitRate);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readUInt32(ref this.dwStartTime);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // dwStartTime and dwEndTime are read as raw uint32 values; no ordering between them
             // is checked.
             iRet = srcBuf.readUInt32(ref this.dwEndTime);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readUInt8(ref this.bNeedStack);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The last two fields are single bytes; an error here still leaves every earlier
             // field already overwritten by this call.
             iRet = srcBuf.readUInt8(ref this.bMaxSize);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iID;
            public byte bVerison;
            public byte[] szOpenID;
            public ulong ullUID;
            public int iLogLevel;
            public byte[] szLogTag;
            public int iSubmitRate;
            public uint dwStartTime;
            public uint dwEndTime;
            public byte bNeedStack;
            public byte bMaxSize;
    }
}
