/*
 * Decodes one equipment shop row from a TDR binary buffer into ten int32 fields followed by two
 * uint64 fields. The byte-array load checks the buffer, wraps it in a TdrReadBuf, calls the buffer
 * load and then reports how many bytes were used; the buffer load can also be called directly to
 * read consecutive records from one TdrReadBuf. Reads happen in declaration order, and the first
 * failure ends the call with that error code.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResMartEquip:tsf4g_csharp_interface
    {
        public ResMartEquip()
        {
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;


         /// <summary>
         /// Returns TDR_NO_ERROR without touching any field.
         /// </summary>
         public tsf4g_tdr_csharp.TdrError.ErrorType construct()
         {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
             return iRet;
         }


         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize,uint cutVer)
         {
              // Only null, empty and a size larger than the array are refused; for a 56-byte
              // array, sizes up to 56 pass.
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              // usedSize is written on both success and failure, so it can be inspected after an
              // error.
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // Normalizes the cut version: 0 means current, and anything above CURRVERSION is
              // clamped to it, so 7 becomes 1.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             // Each read is followed by an error check that returns at once, so a truncated buffer
             // leaves the fields before the failing read updated and the ones after it untouched.
             iRet = srcBuf.readInt32(ref this.iSaleID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iItemID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsInShop);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iShopFirstType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iShopSecondType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsVip);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsSeven);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsSixty);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsForEver);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // iDiscount is read as a plain int32; no range is enforced here.
             iRet = srcBuf.readInt32(ref this.iDiscount);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The two discount bounds are uint64 values of eight bytes each; with the ten int32
             // fields before them, a full record is 56 bytes.
             iRet = srcBuf.readUInt64(ref this.tDiscountBegin);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // tDiscountEnd is not compared with tDiscountBegin; any pair of values is accepted.
             iRet = srcBuf.readUInt64(ref this.tDiscountEnd);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iSaleID;
            public int iItemID;
            public int iIsInShop;
            public int iShopFirstType;
            public int iShopSecondType;
            public int iIsVip;
            public int iIsSeven;
            public int iIsSixty;
            public int iIsForEver;
            public int iDiscount;
            public ulong tDiscountBegin;
            public ulong tDiscountEnd;
    }
}
