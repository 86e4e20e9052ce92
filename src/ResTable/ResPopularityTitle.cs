/*
 * Decodes one popularity title row from a TDR binary buffer: two int32 values, a 32-byte C string
 * and a final int32. The byte-array load validates its input and delegates to the TdrReadBuf load,
 * which reads in declaration order and returns on the first failed read, so fields before the
 * failure are already updated.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResPopularityTitle:tsf4g_csharp_interface
    {
        public ResPopularityTitle()
        {
            // Sized to LENGTH_szTitle; load reallocates only when this array has been replaced by
            // a shorter one.
            szTitle = new byte[32];
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;

         public static readonly uint LENGTH_szTitle = 32;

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
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // A cutVer of 0 or above CURRVERSION is normalized to CURRVERSION.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             iRet = srcBuf.readInt32(ref this.iLv);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // iLv and iNeedScore occupy the first 8 bytes of the record.
             iRet = srcBuf.readInt32(ref this.iNeedScore);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // A title array shorter than 32 bytes, such as 20, is replaced by a new 32-byte array
             // before readCString is asked for the full 32.
             int szTitleActLen = 32;
             if(this.szTitle.GetLength(0) < szTitleActLen)
             {
                 this.szTitle = new byte[LENGTH_szTitle];
             }
             iRet = srcBuf.readCString(ref this.szTitle,szTitleActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // iColor is read last; a failure here leaves the level, score and title already
             // overwritten.
             iRet = srcBuf.readInt32(ref this.iColor);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iLv;
            public int iNeedScore;
            public byte[] szTitle;
            public int iColor;
    }
}
