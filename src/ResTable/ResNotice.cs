/*
 * Decodes one notice row from a TDR binary buffer: an id and three int32 type codes, four C
 * strings, three more int32 fields, and two more C strings. The byte-array load validates its
 * input and delegates to the TdrReadBuf load, which reads every field in declaration order and
 * returns on the first error. Each string lives in a preallocated byte array whose length matches
 * a LENGTH_ constant; load reallocates an array only when a caller has swapped in a shorter one,
 * and it passes the fixed length to readCString each time.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

namespace ResTable
{
    public class ResNotice:tsf4g_csharp_interface
    {
        public ResNotice()
        {
            // Allocation sizes equal the LENGTH_ constants below; szNoticeText is 2048 bytes and
            // the other five are 64.
            szNoticeTitle = new byte[64];
            szNoticeText = new byte[2048];
            szDetailURL = new byte[64];
            szImgURL = new byte[64];
            szBeginTime = new byte[64];
            szEndTime = new byte[64];
        }

         public static readonly uint BASEVERSION = 1;
         public static readonly uint CURRVERSION = 1;

         /// <summary>
         /// load uses these as the sizes of replacement arrays.
         /// </summary>
         public static readonly uint LENGTH_szNoticeTitle = 64;
         public static readonly uint LENGTH_szNoticeText = 2048;
         public static readonly uint LENGTH_szDetailURL = 64;
         public static readonly uint LENGTH_szImgURL = 64;
         public static readonly uint LENGTH_szBeginTime = 64;
         public static readonly uint LENGTH_szEndTime = 64;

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
              // Any cutVer of 0 or above CURRVERSION becomes CURRVERSION, so the version check
              // below sees 1 for those inputs.
              if( 0 == cutVer || CURRVERSION < cutVer)
              {
                  cutVer = CURRVERSION;
              }

              
              if( BASEVERSION > cutVer)
              {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
              }

             // Four int32 fields, 16 bytes, come first, before the first string.
             iRet = srcBuf.readInt32(ref this.iID);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iNoticeType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iSystemType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iPlatformType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // If szNoticeTitle is shorter than 64 bytes, for example a 10-byte array assigned by
             // a caller, it is replaced by a new 64-byte array and the old contents are lost; an
             // array of 64 bytes or more is reused.
             int szNoticeTitleActLen = 64;
             if(this.szNoticeTitle.GetLength(0) < szNoticeTitleActLen)
             {
                 this.szNoticeTitle = new byte[LENGTH_szNoticeTitle];
             }
             iRet = srcBuf.readCString(ref this.szNoticeTitle,szNoticeTitleActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The text field is the largest at 2048 bytes, and the same replace-if-shorter rule
             // applies.
             int szNoticeTextActLen = 2048;
             if(this.szNoticeText.GetLength(0) < szNoticeTextActLen)
             {
                 this.szNoticeText = new byte[LENGTH_szNoticeText];
             }
             iRet = srcBuf.readCString(ref this.szNoticeText,szNoticeTextActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Strings are read strictly between the integer groups; reading szDetailURL before
             // szNoticeText would misalign every later field.
             int szDetailURLActLen = 64;
             if(this.szDetailURL.GetLength(0) < szDetailURLActLen)
             {
                 this.szDetailURL = new byte[LENGTH_szDetailURL];
             }
             iRet = srcBuf.readCString(ref this.szDetailURL,szDetailURLActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             int szImgURLActLen = 64;
             if(this.szImgURL.GetLength(0) < szImgURLActLen)
             {
                 this.szImgURL = new byte[LENGTH_szImgURL];
             }
             iRet = srcBuf.readCString(ref this.szImgURL,szImgURLActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // Three int32 fields sit between the image string and the two time strings.
             iRet = srcBuf.readInt32(ref this.iPopupType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iIsSetTop);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             iRet = srcBuf.readInt32(ref this.iPriorityType);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             // The begin and end times are stored as 64-byte strings, not numbers, so load does no
             // parsing or ordering check on them.
             int szBeginTimeActLen = 64;
             if(this.szBeginTime.GetLength(0) < szBeginTimeActLen)
             {
                 this.szBeginTime = new byte[LENGTH_szBeginTime];
             }
             iRet = srcBuf.readCString(ref this.szBeginTime,szBeginTimeActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }

             int szEndTimeActLen = 64;
             if(this.szEndTime.GetLength(0) < szEndTimeActLen)
             {
                 this.szEndTime = new byte[LENGTH_szEndTime];
             }
             // This is the last read; an error here returns with every other field already
             // overwritten by this call.
             iRet = srcBuf.readCString(ref this.szEndTime,szEndTimeActLen);
             if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet )
             {
                 return iRet;
             }              
             


             // Reaching this point means every read returned TDR_NO_ERROR, so iRet holds that
             // value.
             return iRet;
         }


            public int iID;
            public int iNoticeType;
            public int iSystemType;
            public int iPlatformType;
            public byte[] szNoticeTitle;
            public byte[] szNoticeText;
            public byte[] szDetailURL;
            public byte[] szImgURL;
            /// <summary>
            /// iIsSetTop stays an int32 as read; it is not converted to a bool.
            /// </summary>
            public int iPopupType;
            public int iIsSetTop;
            public int iPriorityType;
            public byte[] szBeginTime;
            public byte[] szEndTime;
    }
}
