/*
 * Decodes one newbie-reward row from a TDR binary buffer into nine int32 fields: an id and two
 * groups of four values, one group prefixed Enter and one prefixed Ignore. The byte-array load
 * checks the input and delegates to the TdrReadBuf load, which normalizes the cut version and
 * reads the fields in declaration order, returning at the first failed read. A complete record is
 * 36 bytes, nine fields of four bytes each.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResNewbie:tsf4g_csharp_interface
    {
        public ResNewbie()
        {
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;


         /// <summary>
         /// Returns TDR_NO_ERROR and leaves the fields as they are; it does not reset them.
         /// </summary>
         public tsf4g_tdr_csharp.TdrError.ErrorType construct()
         {
             TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
             return iRet;
         }


         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize,uint cutVer)
         {
              // Null, a zero-length array, or a size beyond the array's end, such as 37 for a
              // 36-byte array, are refused before any reading.
              if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
              {        
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;       
              }
              
              tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
              
              tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
              // usedSize is set from the read buffer even when the inner load failed.
              usedSize = srcBuf.getUsedSize();
              
              return iRet;     
         }

         public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
         {    
              srcBuf.disableEndian();

              tsf4g_tdr_csharp.TdrError.ErrorType iRet= tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;           
              // cutVer 0 and any cutVer above CURRVERSION are both treated as CURRVERSION.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             // A failure while reading iIgnore_AwardType returns with iID and the four Enter
             // fields already replaced and the last three Ignore fields unchanged from before the
             // call.
             iRet = srcBuf.readInt32(ref this.iID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iEnter_AwardType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iEnter_MaleAwardID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iEnter_FemaleAwardID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The Enter group ends here; the Ignore group that follows has the same four-field
             // layout.
             iRet = srcBuf.readInt32(ref this.iEnter_AwardNum);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIgnore_AwardType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIgnore_MaleAwardID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIgnore_FemaleAwardID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIgnore_AwardNum);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             return iRet;
         }


            public int iID;
            public int iEnter_AwardType;
            public int iEnter_MaleAwardID;
            public int iEnter_FemaleAwardID;
            public int iEnter_AwardNum;
            public int iIgnore_AwardType;
            public int iIgnore_MaleAwardID;
            public int iIgnore_FemaleAwardID;
            public int iIgnore_AwardNum;
    }
}
