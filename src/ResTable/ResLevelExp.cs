/*
 * Decodes one level row from a TDR binary buffer into public integer fields. A caller either
 * passes a raw byte array to the first load, which checks it, wraps it in a TdrReadBuf and
 * delegates, or passes an existing TdrReadBuf to the second load so several records can be read
 * back to back from one buffer. Fields are filled strictly in declaration order, and the first
 * failed read stops decoding and returns its error.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResLevelExp:tsf4g_csharp_interface
    {
        public ResLevelExp()
        {
            // Equip must hold at least three slots because load writes indexes 0 to 2 without
            // resizing; a shorter array would make the read loop throw.
            Equip = new int[3];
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
              // Rejects a null or empty array and a size past the array's end, for example size 40
              // on a 28-byte array.
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              // usedSize is reported even when decoding failed, so it reflects how far reading
              // got.
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // A cutVer of 0 or above CURRVERSION becomes CURRVERSION, so inputs of 0, 1 and 5
              // all end as 1.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             iRet = srcBuf.readInt32(ref this.iLevel);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iExp);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iDiamond);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iGold);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Reads exactly three int32 values; with the four int32 fields before it, a complete
             // record spans 28 bytes.
             for( int iIndex1 = 0; iIndex1 < 3; ++iIndex1 )
             {
                 iRet = srcBuf.readInt32(ref this.Equip[iIndex1]);
                 if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
                 {
                     return iRet;
                 }

             }              
             


             return iRet;
         }


            public int iLevel;
            public int iExp;
            public int iDiamond;
            public int iGold;
            public int []Equip;
    }
}
