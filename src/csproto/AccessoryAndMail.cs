/*
 * Converts mail records to and from the TDR binary format. Each struct class writes its fields in
 * declaration order into a TdrWriteBuf and reads them back in the same order from a TdrReadBuf,
 * stopping at the first non-zero error code. CSAccessoryInfo and CSResGetMailTips each carry a
 * type byte that, widened to long, selects which member of the CSUnionAccessory union is encoded
 * next. CSMailData nests one CSAccessoryInfo plus two length-prefixed, zero-terminated strings,
 * and CSResGetMailList holds up to 99 CSMailData entries preceded by a count byte. Every level
 * clamps the requested cut version to its own range, so nested members may be encoded at a lower
 * version than their container.
 */
using tsf4g_tdr_csharp;


namespace csproto
{
    // union
    public  class CSUnionAccessory
    {
        // 构造函数
        public  CSUnionAccessory()
        {
        }


        /// <summary>
        /// Version range for the union. Both values are 1, so any cut version passed to pack or
        /// unpack becomes 1 after the clamp.
        /// </summary>
        public static readonly uint BASEVERSION=1;
        public static readonly uint CURRVERSION=1;
        // var
        public int iGold;
        /// <summary>
        /// Only the three struct-typed members are created lazily by select. The int members sit
        /// alongside them, so switching the selector leaves earlier values in place rather than
        /// clearing them.
        /// </summary>
        public CSAccItem stItem = null;
       public CSAccPresent stPresent = null;
       public CSAccEquip stEquip = null;
       public int iEnergy;
       public int iLovePoint;
       public int iPresentScore;
       public int iDiamond;
        // select
        public tsf4g_csharp_interface select(long selector)
        {
            // Selectors 1 to 3 map to struct members, which are allocated on first use and
            // returned. Every other selector, including the ones for int members, yields null, so
            // callers fall back to their own int handling.
            switch (selector)
            {
                case 1:
                    if (stItem == null) {stItem = new CSAccItem();};
                    return stItem;
                case 2:
                    if (stPresent == null) {stPresent = new CSAccPresent();};
                    return stPresent;
                case 3:
                    if (stEquip == null) {stEquip = new CSAccEquip();};
                    return stEquip;
            }
            return null;
        }

        /// <summary>
        /// Resets the chosen member. Struct members delegate to their own construct, and int
        /// members 0 and 4 to 7 are zeroed. Any other selector changes nothing and still reports
        /// success.
        /// </summary>
        public  TdrError.ErrorType construct(long selector)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface csPkg = select(selector);
            if (csPkg != null)
            {
                return csPkg.construct();
            }
            // unkown selector no error
            {
                // These selector numbers must stay in step with the branches in pack and unpack,
                // since all three map the same numbers to the same int fields.
                if(selector == 0){
                iGold=0;
                }else if(selector == 4){
                iEnergy=0;
                }else if(selector == 5){
                iLovePoint=0;
                }else if(selector == 6){
                iPresentScore=0;
                }else if(selector == 7){
                iDiamond=0;
                }
            }
             
            return ret;
        }
        // pack
        public  TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            // Rejects an empty array, or a requested size larger than the array, before any bytes
            // are written.
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret= pack(selector, ref destBuf,cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The writer may hand back a different array than the one passed in. The caller's
                // reference and used size are therefore updated only when packing succeeded; on
                // failure both are left untouched.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
            
        }
        public  TdrError.ErrorType pack(long selector,ref TdrWriteBuf destBuf,uint cutVer)
        {
            // Clamps the cut version. A value of 0, or anything above CURRVERSION, means the
            // latest layout; for example, cutVer 5 becomes 1 here.
            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            // After the clamp above, cutVer is always 1 in this class, so this check never returns
            // an error for the union.
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface csPkg = select(selector);



            // Struct members encode themselves and the union writes no tag of its own, so the
            // enclosing type must write the selector before calling this.
            if (csPkg != null)
            {
                return csPkg.pack(ref destBuf,cutVer);
            }

            // unkown selector no error
            {
                // An int member takes exactly four bytes. A selector outside 0 to 7 writes nothing
                // and returns success, so the encoded union is empty for unknown types.
                if(selector == 0){
                ret = destBuf.writeInt32(iGold);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 4){
                ret = destBuf.writeInt32(iEnergy);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 5){
                ret = destBuf.writeInt32(iLovePoint);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 6){
                ret = destBuf.writeInt32(iPresentScore);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 7){
                ret = destBuf.writeInt32(iDiamond);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }
            }
             
            return ret;
        }
        //unpack
           public  TdrError.ErrorType unpack(long selector,ref byte[]buffer,int size,ref int  usedSize,uint cutVer)
        {
              // Same buffer checks as pack. The array is only read, even though it is passed by
              // reference.
              if ( buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret =  unpack(selector, ref srcBuf,cutVer);
            // usedSize is set even when unpack fails, telling the caller how far decoding got
            // before the error.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Must be called with the same selector that was used for packing. The byte stream carries
        /// no union tag, so the selector alone decides how many bytes are consumed.
        /// </summary>
        public  TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf,uint cutVer)
        {
            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;


            tsf4g_csharp_interface csPkg = select(selector);
            if (csPkg != null)
            {
                return csPkg.unpack(ref srcBuf,cutVer);
            }
            // unkown selector no error
            {
                // An unknown selector consumes no bytes, so decoding of the enclosing struct
                // continues straight after the type byte.
                if(selector == 0){
                ret = srcBuf.readInt32(ref iGold);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 4){
                ret = srcBuf.readInt32(ref iEnergy);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 5){
                ret = srcBuf.readInt32(ref iLovePoint);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 6){
                ret = srcBuf.readInt32(ref iPresentScore);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }else if(selector == 7){
                ret = srcBuf.readInt32(ref iDiamond);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                }
            }
             
            
            return ret;
        }

    }

    // struct
    public  class CSAccessoryInfo : IPackable , IUnpackable , tsf4g_csharp_interface
    {
        // 构造函数
        public  CSAccessoryInfo()
        {
           // The union object is created once here and reused. Its struct members appear only when
           // select first touches them.
           stUAccessory = new CSUnionAccessory();
        }

        public static readonly uint BASEVERSION=1;
        public static readonly uint CURRVERSION=1;
        // var
        public  sbyte chUsetype  ;
        /// <summary>
        /// chType is a field in its own right and also the selector for stUAccessory, so it must
        /// match the union member that holds the data.
        /// </summary>
        public  sbyte chType  ;
        public CSUnionAccessory stUAccessory;
                               
        // construct
        public  TdrError.ErrorType construct()
        {
            // Only reports success. Neither the sbyte fields nor the union are reset here.
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             
            return ret;
        }

        // pack
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
           
            // Validates the caller's array: a null or empty array, or a size beyond its length,
            // gives an invalid-parameter error before any write.
            if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf,cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The output array and used size are replaced only on success.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
            
        }

        /// <summary>
        /// Wire layout is one byte chUsetype, one byte chType, then the union member chosen by
        /// chType. For example, chType 4 yields 1+1+4 = 6 bytes, the last four holding iEnergy.
        /// </summary>
        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0, or any value above 1, becomes 1, which is then passed down to the union.
            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }                  
            ret = destBuf.writeInt8( chUsetype);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeInt8( chType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // union
            {
            // The signed byte widens to long, so a negative chType becomes a negative selector.
            // That selector matches no union member and adds no bytes.
            long selector = chType;
            ret = stUAccessory.pack(selector,ref destBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }
            
            return ret;
        }

        //unpack
        public  TdrError.ErrorType unpack(ref byte[]buffer,int size,ref int  usedSize,uint cutVer)
        {
              // Same parameter checks as the packing wrapper.
              if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret =  unpack(ref srcBuf,cutVer);
            // Reports the bytes consumed even if decoding stopped partway.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads in the exact order pack wrote: chUsetype, chType, then the union. chType must be
        /// read before the union because it selects what follows.
        /// </summary>
        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

           if(cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if(BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }                     
            ret = srcBuf.readInt8( ref chUsetype);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readInt8( ref chType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // union
            {
            // The selector comes from the value just decoded, so a different type byte changes how
            // many bytes the union reads.
            long selector = chType;
            ret = stUAccessory.unpack(selector, ref srcBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }       
            
            return ret;
        }

    }

    public  class CSMailData : IPackable , IUnpackable , tsf4g_csharp_interface
    {
        // 构造函数
        public  CSMailData()
        {
                                       
           // Fixed capacities matching LENGTH_szMailFromName and LENGTH_szContent. pack treats
           // both arrays as zero-terminated strings.
           szMailFromName =new byte[32];
           stAccessory = new CSAccessoryInfo();
           szContent =new byte[1024];
        }

        public static readonly uint BASEVERSION=1;
        /// <summary>
        /// CURRVERSION is 2 because szContent joins the layout at version 2; every other field
        /// belongs to version 1.
        /// </summary>
        public static readonly uint CURRVERSION=2;
        /// <summary>
        /// Version at which szContent joins the layout. Packing or unpacking with a cut version of
        /// 1 leaves it out entirely.
        /// </summary>
        public static readonly uint VERSION_szContent=2;
        /// <summary>
        /// Upper bounds in bytes, terminator included, that unpack allows when it grows the two
        /// string arrays.
        /// </summary>
        public static readonly uint LENGTH_szMailFromName=32;
        public static readonly uint LENGTH_szContent=1024;
        // var
        public  byte bDeviceType  ;
        public  sbyte chMailType  ;
        public  sbyte chMailSubType  ;
        public byte[] szMailFromName;
        public  ulong ullMailFrom  ;
        public  uint dwMailSendTime  ;
        public  uint dwMailRetainTime  ;
        /// <summary>
        /// Created in the constructor; pack and unpack call into it directly.
        /// </summary>
        public CSAccessoryInfo stAccessory;
        public  int iMailIndex  ;
        public byte[] szContent;
                                                      
        // construct
        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             
            return ret;
        }

        // pack
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
           
            if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf,cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
            
        }

        /// <summary>
        /// Field order on the wire is bDeviceType, chMailType, chMailSubType, the name string,
        /// ullMailFrom, the two uint times, the accessory, iMailIndex, and, from version 2, the
        /// content string. unpack must mirror this order exactly.
        /// </summary>
        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0, or any value above 2, becomes 2, so szContent is included by default.
            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }                  
            ret = destBuf.writeUInt8( bDeviceType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeInt8( chMailType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeInt8( chMailSubType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 

            // string
            {
            // Strings are written as a 4-byte length, then the bytes, then a zero. The length is
            // not known yet, so its position is remembered and four bytes are reserved to be
            // filled in afterwards.
            int lenPos = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Position just after the reserved prefix. The length field counts only the bytes
            // written from here on.
            int curPos = destBuf.getUsedSize();
            int len = TdrTypeUtil.cstrlen(szMailFromName);
            // Length before the zero terminator as computed by TdrTypeUtil.cstrlen. The largest
            // accepted value is 31, leaving room for the terminator within the 32-byte limit.
            if(len >= 32)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // Writes only the len content bytes, so anything after the first zero in the array is
            // not sent.
            ret = destBuf.writeCString(szMailFromName,len);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // write 0 as string end
            ret = destBuf.writeUInt8((byte)0);
            if(ret !=  TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // Back-fills the prefix with the number of bytes written since curPos. For the name
            // "Tom", cstrlen gives 3; three bytes plus the terminator are written, so the stored
            // length is 4.
            len = destBuf.getUsedSize() - curPos;
            ret = destBuf.writeUInt32((uint)len,lenPos);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }

            ret = destBuf.writeUInt64( ullMailFrom);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeUInt32( dwMailSendTime);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeUInt32( dwMailRetainTime);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            // The accessory receives this method's cutVer, possibly 2, and clamps it to its own
            // CURRVERSION of 1.
            ret = stAccessory.pack(ref destBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt32( iMailIndex);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 

            // string
            if(VERSION_szContent <= cutVer)
            {
            // Same length-prefixed layout as the name, but written only when cutVer is at least 2.
            int lenPos = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            int curPos = destBuf.getUsedSize();
            int len = TdrTypeUtil.cstrlen(szContent);
            // Content is limited to 1023 bytes before the terminator, so the encoded length never
            // exceeds 1024.
            if(len >= 1024)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szContent,len);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // write 0 as string end
            ret = destBuf.writeUInt8((byte)0);
            if(ret !=  TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            len = destBuf.getUsedSize() - curPos;
            ret = destBuf.writeUInt32((uint)len,lenPos);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }
            return ret;
        }

        //unpack
        public  TdrError.ErrorType unpack(ref byte[]buffer,int size,ref int  usedSize,uint cutVer)
        {
              if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret =  unpack(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Decodes in pack's order. With cutVer 1 the content string is not read, so szContent
        /// keeps whatever it held before.
        /// </summary>
        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

           // Same clamp as pack: 0 or anything above 2 becomes 2, so the reader expects szContent
           // unless asked for version 1.
           if(cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if(BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }                     
            ret = srcBuf.readUInt8( ref bDeviceType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readInt8( ref chMailType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readInt8( ref chMailSubType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 

            // string
            {
            // Reads the 4-byte prefix that pack back-filled; its value includes the terminator.
            uint strLen = 0;
            ret = srcBuf.readUInt32( ref strLen);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // A prefix larger than the bytes left in the buffer fails before any allocation or
            // copy.
            if((long)strLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // from length to array size if need
            if((int)strLen >  szMailFromName.GetLength(0))
            {
                // The array is replaced only when the incoming string is longer than its current
                // capacity and still within 32 bytes. A shorter string reuses the existing array,
                // so bytes beyond the new terminator keep their old contents.
                if((int)strLen <= LENGTH_szMailFromName)
                {
                    szMailFromName =new byte[strLen];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 cannot hold even the terminator, so it is rejected. This also keeps
            // the unsigned strLen-1 below from wrapping around.
            if(1 > strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szMailFromName,(int)strLen);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The last byte counted by the prefix must be the zero terminator.
            if(szMailFromName[strLen-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The first zero must be exactly that last byte. A prefix of 4 over "Tom\0" passes,
            // while "T\0m\0" gives cstrlen 1, so 1+1 = 2 differs from 4 and decoding fails.
            int realLeng = TdrTypeUtil.cstrlen(szMailFromName) + 1;
            if(strLen != realLeng)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            }

            ret = srcBuf.readUInt64( ref ullMailFrom);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readUInt32( ref dwMailSendTime);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readUInt32( ref dwMailRetainTime);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            // Passes on the cutVer, possibly 2; the accessory clamps it to 1 on its side.
            ret = stAccessory.unpack(ref srcBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt32( ref iMailIndex);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 

            // string
            if(VERSION_szContent <= cutVer)
            {
            // Same sequence of checks as for the name string, but against the 1024-byte content
            // limit.
            uint strLen = 0;
            ret = srcBuf.readUInt32( ref strLen);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if((long)strLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // from length to array size if need
            if((int)strLen >  szContent.GetLength(0))
            {
                // Grows szContent only up to LENGTH_szContent. A longer prefix is an error even if
                // the buffer holds enough bytes.
                if((int)strLen <= LENGTH_szContent)
                {
                    szContent =new byte[strLen];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if(1 > strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szContent,(int)strLen);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if(szContent[strLen-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Rejects content with a zero before its final byte, in the same way as the name
            // check.
            int realLeng = TdrTypeUtil.cstrlen(szContent) + 1;
            if(strLen != realLeng)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            }
            
            return ret;
        }

    }




    /// <summary>
    /// Same layout as CSAccessoryInfo (two header bytes, then the union), except that the first
    /// byte is chMailType. chType again selects the union member.
    /// </summary>
    public  class CSResGetMailTips : IPackable , IUnpackable , tsf4g_csharp_interface
    {
        // 构造函数
        public  CSResGetMailTips()
        {
           stUAccessory = new CSUnionAccessory();
        }

        public static readonly uint BASEVERSION=1;
        public static readonly uint CURRVERSION=1;
        // var
        public  sbyte chMailType  ;
        public  sbyte chType  ;
        /// <summary>
        /// Allocated in the constructor and reused across unpack calls, so members filled by an
        /// earlier message stay in the object.
        /// </summary>
        public CSUnionAccessory stUAccessory;
                               
        // construct
        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             
            return ret;
        }

        // pack
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
           
            if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf,cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
            
        }

        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }                  
            ret = destBuf.writeInt8( chMailType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeInt8( chType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // union
            {
            // The type byte chooses the union member. A selector with no matching member leaves
            // the message at two bytes.
            long selector = chType;
            ret = stUAccessory.pack(selector,ref destBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }
            
            return ret;
        }

        //unpack
        public  TdrError.ErrorType unpack(ref byte[]buffer,int size,ref int  usedSize,uint cutVer)
        {
              if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret =  unpack(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

           if(cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if(BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }                     
            ret = srcBuf.readInt8( ref chMailType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readInt8( ref chType);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // union
            {
            // Must read with the type byte just decoded so that the byte counts line up with what
            // pack produced.
            long selector = chType;
            ret = stUAccessory.unpack(selector, ref srcBuf,cutVer);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            }       
            
            return ret;
        }

    }


    public  class CSResGetMailList : IPackable , IUnpackable , tsf4g_csharp_interface
    {
        // 构造函数
        public  CSResGetMailList()
        {
                         
           // Preallocates all 99 entries so pack can index up to any valid count. unpack replaces
           // this array.
           astMailList =new CSMailData[99];
for (int i=0; i<99;i++){ 
           astMailList[i] =new CSMailData();
}
        }

        /// <summary>
        /// Version 2 is passed through to each CSMailData, so the list's default cut version
        /// includes each mail's content string.
        /// </summary>
        public static readonly uint BASEVERSION=1;
        public static readonly uint CURRVERSION=2;
        // var
        public  ushort wTotalNum  ;
        public  ushort wOffset  ;
        /// <summary>
        /// Number of astMailList entries actually encoded. It must be between 0 and 99 and must not
        /// exceed the array length.
        /// </summary>
        public  sbyte chMailCount  ;
        public CSMailData[] astMailList;
                                   
        // construct
        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             
            return ret;
        }

        // pack
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
           
            if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf,cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
            
        }

        /// <summary>
        /// Layout is wTotalNum, wOffset, the count byte, then chMailCount CSMailData records back
        /// to back, with no per-entry length.
        /// </summary>
        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

            if(cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }                  
            ret = destBuf.writeUInt16( wTotalNum);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeUInt16( wOffset);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = destBuf.writeInt8( chMailCount);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            // These range checks run after the count byte has been written, so a rejected count
            // still leaves that byte in the buffer.
            if(0 > chMailCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(99 < chMailCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // After an unpack the array is exactly chMailCount long, so packing a larger count
            // later needs a larger array first.
            if(astMailList.Length < chMailCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Entries beyond chMailCount are ignored; for example, chMailCount 3 packs entries 0
            // to 2 only.
            for(int i=0; i<(int)chMailCount;++i)
            {
                ret = astMailList[i].pack(ref destBuf,cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        //unpack
        public  TdrError.ErrorType unpack(ref byte[]buffer,int size,ref int  usedSize,uint cutVer)
        {
              if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret =  unpack(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Mirrors pack and validates the count before allocating, so at most 99 mail objects are
        /// built per message.
        /// </summary>
        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

           if(cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if(BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }                     
            ret = srcBuf.readUInt16( ref wTotalNum);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readUInt16( ref wOffset);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            ret = srcBuf.readInt8( ref chMailCount);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            } 
            if(0 > chMailCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(99 < chMailCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the list with a fresh array sized to the count, dropping the previous
            // entries and the 99-slot capacity from the constructor. A count of 0 gives an empty
            // array.
            astMailList =new CSMailData[chMailCount];
            for (int i=0; i<chMailCount;i++){ 
           astMailList[i] =new CSMailData();
}
            for(int i=0; i<(int)chMailCount;++i)
            {
                // If an entry fails, the earlier entries stay decoded and the remaining ones stay
                // freshly constructed.
                ret = astMailList[i].unpack(ref srcBuf,cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

    }
}
