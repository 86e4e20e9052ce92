/*
 * Decodes one like-song row of five int32 fields from a TDR binary buffer. The byte-array load
 * validates its input, builds a TdrReadBuf and hands it to the buffer load, which normalizes the
 * cut version and then reads the fields in declaration order. Any failed read returns immediately,
 * leaving earlier fields updated and later ones holding their previous values.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResLikeSong:tsf4g_csharp_interface
    {
        public ResLikeSong()
        {
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;


         /// <summary>
         /// construct resets nothing and always returns TDR_NO_ERROR, so a reused instance keeps
         /// the values from its previous load until a new load overwrites them.
         /// </summary>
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
              // Set from the read buffer after delegation, whatever the result; a full record
              // consumes 20 bytes, five int32 fields of four bytes each.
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

             // The read order is the wire layout; moving or inserting a read shifts every later
             // field and misreads the record.
             iRet = srcBuf.readInt32(ref this.iID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iPropID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iCost);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iAddLikeNum);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iAddWealthNum);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iID;
            public int iPropID;
            public int iCost;
            public int iAddLikeNum;
            public int iAddWealthNum;
    }
}
