/*
 * Decodes one notification text row from a TDR binary buffer: an int32 id followed by a 256-byte C
 * string. The byte-array load checks its input, wraps it in a TdrReadBuf and delegates; the
 * TdrReadBuf load normalizes the cut version, reads the two fields in order and returns the first
 * error.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResNotifyTxt:tsf4g_csharp_interface
    {
        public ResNotifyTxt()
        {
            // Matches LENGTH_szContent, so load can reuse this array without reallocating.
            szContent = new byte[256];
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;

         public static readonly uint LENGTH_szContent = 256;

         public tsf4g_tdr_csharp.TdrError.ErrorType construct()
         {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
             return iRet;
         }


         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize,uint cutVer)
         {
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              // usedSize is set even if the inner load failed.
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

             // The id is read first; if that read fails, szContent keeps whatever it held before.
             iRet = srcBuf.readInt32(ref this.iID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // An array shorter than 256, for example 100 bytes, is replaced with a new 256-byte
             // array before reading; readCString is always given length 256.
             int szContentActLen = 256;
             if(this.szContent.GetLength(0) < szContentActLen)
             {
                 this.szContent = new byte[LENGTH_szContent];
             }
             iRet = srcBuf.readCString(ref this.szContent,szContentActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             // Holds TDR_NO_ERROR here, since every failure returned earlier.
             return iRet;
         }


            public int iID;
            public byte[] szContent;
    }
}
