/*
 * Decodes one item shop row from a TDR binary buffer: six int32 fields followed by two uint64
 * discount bounds. The byte-array load checks its arguments, wraps the array in a TdrReadBuf and
 * delegates, then reports the used size; the TdrReadBuf load reads the fields in declaration order
 * and stops at the first error.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResMartProps:tsf4g_csharp_interface
    {
        /// <summary>
        /// There are no arrays to allocate, so a new instance starts with every field at zero.
        /// </summary>
        public ResMartProps()
        {
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;


         public tsf4g_tdr_csharp.TdrError.ErrorType construct()
         {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
             return iRet;
         }


         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize,uint cutVer)
         {
              // A 40-byte buffer with size 40 passes; size 41 is refused with
              // TDR_ERR_INVALID_BUFFER_PARAMETER.
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              // Taken from srcBuf after the inner load, whatever its result.
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // A cutVer of 0 or greater than CURRVERSION is replaced by CURRVERSION before the
              // BASEVERSION check below.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             // The read order defines the record layout; inserting or moving a read shifts every
             // following field.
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

             // iIsInShop is stored as read; no value check is applied.
             iRet = srcBuf.readInt32(ref this.iIsInShop);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iDiscount);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Six int32 fields make 24 bytes; the two eight-byte uint64 values bring a complete
             // record to 40 bytes.
             iRet = srcBuf.readUInt64(ref this.tDiscountBegin);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // No check is made here that tDiscountEnd follows tDiscountBegin.
             iRet = srcBuf.readUInt64(ref this.tDiscountEnd);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iSaleID;
            public int iItemID;
            public int iMoneyType;
            public int iMoneyCount;
            public int iIsInShop;
            public int iDiscount;
            public ulong tDiscountBegin;
            public ulong tDiscountEnd;
    }
}
