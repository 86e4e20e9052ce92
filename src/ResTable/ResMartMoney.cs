/*
 * Decodes one currency shop row from a TDR binary buffer: five int32 fields and then a product
 * identifier held as a 128-byte C string. The byte-array load validates its input and delegates to
 * the TdrReadBuf load, which normalizes the cut version, reads the fields in declaration order and
 * returns the first error it meets.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResMartMoney:tsf4g_csharp_interface
    {
        public ResMartMoney()
        {
            // Sized to LENGTH_szProductIDString; load reuses this array as long as it is at least
            // 128 bytes long.
            szProductIDString = new byte[128];
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;

         public static readonly uint LENGTH_szProductIDString = 128;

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
              
              // The inner load's error code is returned unchanged; this wrapper adds only the
              // argument checks and the used-size report.
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // Zero selects CURRVERSION, as does any value above it.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             iRet = srcBuf.readInt32(ref this.iSaleID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iMoneyType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iMoneyCount);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iPrice);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Five int32 reads precede the string, so the string starts 20 bytes into the record.
             iRet = srcBuf.readInt32(ref this.iDiscount);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The length passed to readCString is fixed at 128; if the field was replaced with a
             // shorter array, for instance 32 bytes, a fresh 128-byte array takes its place first.
             int szProductIDStringActLen = 128;
             if(this.szProductIDString.GetLength(0) < szProductIDStringActLen)
             {
                 this.szProductIDString = new byte[LENGTH_szProductIDString];
             }
             // A failure here is the last possible error; the five integers before it are already
             // overwritten.
             iRet = srcBuf.readCString(ref this.szProductIDString,szProductIDStringActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iSaleID;
            public int iMoneyType;
            public int iMoneyCount;
            public int iPrice;
            public int iDiscount;
            public byte[] szProductIDString;
    }
}
