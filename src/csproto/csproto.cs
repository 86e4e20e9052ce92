/*
 * Converts a set of message records to and from a byte stream through the TDR write and read
 * buffer types. The records are an attribute bonus notice, a monthly card and a list of them, a
 * monthly rebate request and its response, and an activity reward item. Each class has a
 * byte-array pack and unpack pair that checks the array, wraps it in TdrWriteBuf or TdrReadBuf and
 * calls the stream overload. That overload clamps the cut version, then writes or reads the fields
 * in a fixed order and returns the first error code it meets. Names travel as a 4-byte length,
 * then the name bytes and one terminating zero; pack fills in the length after the bytes are
 * written. CSNotifyMonthRebateInfo nests up to two CSMonthRebateCard records and
 * CSNotifyAttrAdvanced nests a CSResSkillAttrData, so the outer type drives the inner ones through
 * the same buffer.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto {
// 新属性加成描述
    public class CSNotifyAttrAdvanced : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Creates the nested attribute record up front so pack and unpack can call into it without
        /// a null check; unpack fills this existing instance instead of replacing it.
        /// </summary>
        public CSNotifyAttrAdvanced()
        {
            stNewAttrInfo = new CSResSkillAttrData();
        }
        /// <summary>
        /// Returns success without touching any field, because the constructor has already built
        /// everything the record needs; the other classes' construct methods behave the same way.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        /// <summary>
        /// Byte-array entry point. A null or empty array, or a size larger than the array, returns
        /// TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written. Otherwise it packs through
        /// a TdrWriteBuf limited to size bytes.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                // The caller's buffer and usedSize are updated only on full success, so after a
                // failed pack usedSize keeps whatever value the caller passed in.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// Stream entry point, called directly when this record is nested inside another message;
        /// writing starts at the buffer's current position.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means the newest layout, and a value above CURRVERSION is lowered to
            // it. With CURRVERSION at 1, inputs of 0 and 5 both become 1.
            if (0 == cutVer || cutVer > CSNotifyAttrAdvanced.CURRVERSION)
            {
                cutVer = CSNotifyAttrAdvanced.CURRVERSION;
            }

          // Versions older than the oldest layout this type knows are refused before any byte is
          // written.
          if (cutVer < CSNotifyAttrAdvanced.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }


 
        // The body of this message is only the nested record, so both its bytes and any error come
        // straight from CSResSkillAttrData, which receives the same clamped cutVer.
        terr_= stNewAttrInfo.pack (ref destBuf, cutVer);

 
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;}


        /// <summary>
        /// Unpack wrapper with the same array checks as pack; reading is limited to size bytes.
        /// Unlike pack, usedSize is set whether or not reading succeeded, so after an error it
        /// shows how far reading got.
        /// </summary>
        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();


            return terr_;
        }


        /// <summary>
        /// Reads the nested record in place from the stream's current position, after the same
        /// cut-version clamping as pack.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSNotifyAttrAdvanced.CURRVERSION)
            {
                cutVer = CSNotifyAttrAdvanced.CURRVERSION;
            }

            if (cutVer < CSNotifyAttrAdvanced.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


 
            terr_= stNewAttrInfo.unpack ( ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            return terr_;
        }

        /// <summary>
        /// The nested attribute record, and the only field this message writes or reads.
        /// </summary>
        public CSResSkillAttrData stNewAttrInfo;

        /// <summary>
        /// Oldest and newest layout versions of this type. They are equal, so only one layout
        /// exists.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
    }
// 月卡信息
    public class CSMonthRebateCard : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Preallocates the name as a 32-byte array, the largest stored size unpack accepts. The
        /// name is a zero-terminated byte string, not a .NET string.
        /// </summary>
        public CSMonthRebateCard()
        {
            szCardName = new byte[LENGTH_szCardName];
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           // Same array checks and copy-back rule as the other byte-array pack methods in this
           // file: caller state changes only on success.
           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// Writes a 4-byte length slot, the name bytes plus one zero byte, then dwBaginTime,
        /// dwEndTime and dwLastRebateTime as 4-byte unsigned values. For the name "abc" that is 4 +
        /// 4 + 12 = 20 bytes, with 4 stored in the slot.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || cutVer > CSMonthRebateCard.CURRVERSION)
            {
                cutVer = CSMonthRebateCard.CURRVERSION;
            }

          if (cutVer < CSMonthRebateCard.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }

            // 记录writebuf的起始位置
            int iUsedSize_szCardName = destBuf.getUsedSize();

            // 预留占用字节数
            terr_ = destBuf.reserve(sizeof(uint));
            // reserve skips the 4 bytes whose value is known only after the name is written. The
            // position saved just before the reserve is where that value goes later.
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 记录包体开始的位置
            int iUsedSize_szCardName_b = destBuf.getUsedSize();


            // The name length is the count of bytes before the first zero. A length of 32 or more
            // is refused, which leaves at most 31 name bytes plus the terminator, within the
            // 32-byte cap unpack enforces.
            int szCardName_len = TdrTypeUtil.cstrlen (szCardName);
            if ((uint)szCardName_len >= LENGTH_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            terr_ = destBuf.writeCString(szCardName, szCardName_len); 
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }
            // writeCString is given only the counted bytes, so the terminator is written here on
            // its own. The stored length therefore includes it and is at least 1, which matches
            // unpack's rule that the last stored byte is zero.
            terr_ = destBuf.writeUInt8((Byte)0);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 包体长度
            uint data_size_szCardName = (uint)(destBuf.getUsedSize() - iUsedSize_szCardName_b);
            // 把包体长度编码到writebuf中
            terr_ = destBuf.writeUInt32(data_size_szCardName, iUsedSize_szCardName);
            // By now the length has been written into the reserved slot at its saved offset, not
            // at the end of the stream. It counts only the bytes after the slot: for "abc" it is 3
            // name bytes plus the zero, so 4.
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

        //直接输出
        terr_ = destBuf.writeUInt32 ( dwBaginTime );
           // The three time fields follow the variable-length name, so their offsets depend on the
           // name's length and a reader must consume the name first.
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接输出
        terr_ = destBuf.writeUInt32 ( dwEndTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接输出
        terr_ = destBuf.writeUInt32 ( dwLastRebateTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;}


        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            // Same wrapper as the other byte-array unpack methods: usedSize reflects the bytes
            // consumed even when an error is returned.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();


            return terr_;
        }


        /// <summary>
        /// Reads the length, checks it against the unread bytes and the 32-byte cap, reads that
        /// many bytes into szCardName and checks the terminator, then reads the three times in the
        /// order pack wrote them.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSMonthRebateCard.CURRVERSION)
            {
                cutVer = CSMonthRebateCard.CURRVERSION;
            }

            if (cutVer < CSMonthRebateCard.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // 读取数据包的长度
            uint data_size_szCardName = 0;
            terr_ = srcBuf.readUInt32(ref data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            // A length larger than the unread bytes is refused before any allocation or string
            // read takes place.
            if ((long)data_size_szCardName > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The array is replaced only when it is shorter than the stored length and that length
            // is at most 32. A shorter stored length reuses the existing array, so bytes past the
            // terminator keep earlier content; after reading "abc" into a 32-byte array, positions
            // 4 to 31 are unchanged.
            if ((int)data_size_szCardName > szCardName.GetLength(0)) 
            {
                if (data_size_szCardName <= LENGTH_szCardName)
                {
                    szCardName = new byte[data_size_szCardName];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // 检查字符串长度是否合法，需要包括结尾‘\0’
            if (1 > data_size_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            // A stored length of 0 has already been refused, because even an empty name carries
            // its terminator and the index data_size - 1 used below needs at least 1.
            terr_ = srcBuf.readCString(ref szCardName, (int)data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            // 检查读出的字符串长度的合法性
            if (szCardName[data_size_szCardName - 1] != 0)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The two checks together require exactly one zero, at the end: the last stored byte
            // must be zero, and cstrlen plus one must equal the stored length. With a stored
            // length of 4, "abc" plus its zero passes, while "a", a zero, "c" and a zero gives 1 +
            // 1 = 2 and fails with TDR_ERR_STR_LEN_CONFLICT.
            int szCardName_actual_len = TdrTypeUtil.cstrlen(szCardName) + 1;
            if (data_size_szCardName != szCardName_actual_len)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

        //直接读取
        terr_ = srcBuf.readUInt32 ( ref dwBaginTime );
           // After an error partway through, the fields already read keep their new values and the
           // rest keep their previous ones; no rollback takes place.
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接读取
        terr_ = srcBuf.readUInt32 ( ref dwEndTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接读取
        terr_ = srcBuf.readUInt32 ( ref dwLastRebateTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;
        }

        /// <summary>
        /// Zero-terminated name bytes; pack sends the bytes before the first zero plus one zero.
        /// </summary>
        public byte[] szCardName; //月卡名称
        /// <summary>
        /// The three times are 4-byte unsigned values, written and read as stored with no
        /// conversion.
        /// </summary>
        public uint dwBaginTime; //开始有效期(UTC)
        public uint dwEndTime; //结束有效期(UTC)
        public uint dwLastRebateTime; //上次领取时间(UTC)

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Byte cap for the name including its terminator: pack accepts at most 31 name bytes, and
        /// unpack accepts at most 32 stored bytes.
        /// </summary>
        public static readonly uint LENGTH_szCardName = 32;
    }
// 月卡信息列表
    public class CSNotifyMonthRebateInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Fills both slots with empty cards so pack can index up to two entries without null
        /// checks. Unpack replaces this array with one sized to the received count.
        /// </summary>
        public CSNotifyMonthRebateInfo()
        {
            astMonthRebateCard = new CSMonthRebateCard [2];
            for (int i = 0 ; i < 2; ++i)
            {
                astMonthRebateCard[i] = new CSMonthRebateCard();
            }
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// Writes the count as a 4-byte signed integer, then the first count cards back to back.
        /// Array entries beyond the count are not written.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || cutVer > CSNotifyMonthRebateInfo.CURRVERSION)
            {
                cutVer = CSNotifyMonthRebateInfo.CURRVERSION;
            }

          if (cutVer < CSNotifyMonthRebateInfo.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }

        //直接输出
        terr_ = destBuf.writeInt32 ( iMonthRebateCount );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
           //检查计数下界
int array_number =
                   iMonthRebateCount;
           // The count must lie in 0 to 2 and must not exceed the array's length; array_number
           // holds the same value as the count. The upper limit of 2 matches the constructor's
           // array, but the array can be shorter after an unpack.
           if(0 > iMonthRebateCount)
           {
               return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
            //检查计数上界
            if (2 < iMonthRebateCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
 
           // This conflict arises because unpack resizes the array to the received count. After
           // reading a count of 1, setting the count to 2 and packing returns
           // TDR_ERR_VAR_ARRAY_CONFLICT.
           if(array_number > astMonthRebateCard.Length)
           {
               return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
           }
           
           // No per-card length is written, so a reader finds each card's end only by parsing that
           // card's own name length and its three time fields.
           for (int i = 0; i < iMonthRebateCount; i++)
        {
          terr_= astMonthRebateCard[i].pack (ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
            }

            return terr_;}


        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            // Same wrapper behaviour as elsewhere: usedSize is set from the read buffer even when
            // unpack fails.
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();


            return terr_;
        }


        /// <summary>
        /// Reads the count, checks its range before allocating anything, then reads that many
        /// cards.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSNotifyMonthRebateInfo.CURRVERSION)
            {
                cutVer = CSNotifyMonthRebateInfo.CURRVERSION;
            }

            if (cutVer < CSNotifyMonthRebateInfo.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

        //直接读取
        terr_ = srcBuf.readInt32 ( ref iMonthRebateCount );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
            //检查计数下界
            if (0 > iMonthRebateCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            //检查计数上界
            if (2 < iMonthRebateCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is rebuilt with exactly count fresh cards, dropping any previous contents;
            // a count of 0 leaves an empty array. The range check above keeps this allocation at
            // two entries or fewer.
            astMonthRebateCard = new CSMonthRebateCard[iMonthRebateCount];
            for (int i = 0; i < iMonthRebateCount; i++)
            {
                astMonthRebateCard[i] = new CSMonthRebateCard(); 
            }
           

            for (int i = 0; i < iMonthRebateCount; i++)
        {
          // Cards are read in order. If one fails, later entries stay as freshly constructed cards
          // while iMonthRebateCount already holds the received count.
          terr_= astMonthRebateCard[i].unpack ( ref srcBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
            }

            return terr_;
        }

        /// <summary>
        /// Number of valid entries in astMonthRebateCard, carried as a signed 32-bit value and
        /// accepted only in 0 to 2.
        /// </summary>
        public int iMonthRebateCount;
        public CSMonthRebateCard[] astMonthRebateCard; //月卡信息

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
    }
// 领取月卡返利
    public class CSReqGetMonthRebate : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Preallocates the 32-byte name array, as in CSMonthRebateCard.
        /// </summary>
        public CSReqGetMonthRebate()
        {
            szCardName = new byte[LENGTH_szCardName];
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// The body is only the name, coded as in CSMonthRebateCard: a 4-byte length slot filled in
        /// after the bytes and terminator are written. An empty name packs to 5 bytes, a length of
        /// 1 followed by a single zero.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || cutVer > CSReqGetMonthRebate.CURRVERSION)
            {
                cutVer = CSReqGetMonthRebate.CURRVERSION;
            }

          if (cutVer < CSReqGetMonthRebate.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }

            // 记录writebuf的起始位置
            int iUsedSize_szCardName = destBuf.getUsedSize();

            // 预留占用字节数
            terr_ = destBuf.reserve(sizeof(uint));
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 记录包体开始的位置
            int iUsedSize_szCardName_b = destBuf.getUsedSize();


            // Same 31-byte limit as CSMonthRebateCard, so a name that fits here also fits the
            // 32-byte cap on the receiving side.
            int szCardName_len = TdrTypeUtil.cstrlen (szCardName);
            if ((uint)szCardName_len >= LENGTH_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            terr_ = destBuf.writeCString(szCardName, szCardName_len); 
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }
            terr_ = destBuf.writeUInt8((Byte)0);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 包体长度
            uint data_size_szCardName = (uint)(destBuf.getUsedSize() - iUsedSize_szCardName_b);
            // 把包体长度编码到writebuf中
            terr_ = destBuf.writeUInt32(data_size_szCardName, iUsedSize_szCardName);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            return terr_;}


        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();


            return terr_;
        }


        /// <summary>
        /// Reads the length-prefixed name with the same checks as CSMonthRebateCard: the length
        /// must fit in the unread bytes, be at most 32 and at least 1, end in a zero and contain no
        /// earlier zero.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSReqGetMonthRebate.CURRVERSION)
            {
                cutVer = CSReqGetMonthRebate.CURRVERSION;
            }

            if (cutVer < CSReqGetMonthRebate.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // 读取数据包的长度
            uint data_size_szCardName = 0;
            terr_ = srcBuf.readUInt32(ref data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            if ((long)data_size_szCardName > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)data_size_szCardName > szCardName.GetLength(0)) 
            {
                if (data_size_szCardName <= LENGTH_szCardName)
                {
                    szCardName = new byte[data_size_szCardName];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // 检查字符串长度是否合法，需要包括结尾‘\0’
            if (1 > data_size_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            terr_ = srcBuf.readCString(ref szCardName, (int)data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            // 检查读出的字符串长度的合法性
            if (szCardName[data_size_szCardName - 1] != 0)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int szCardName_actual_len = TdrTypeUtil.cstrlen(szCardName) + 1;
            if (data_size_szCardName != szCardName_actual_len)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return terr_;
        }

        /// <summary>
        /// Zero-terminated name bytes, the only content of this request.
        /// </summary>
        public byte[] szCardName; //月卡名称

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szCardName = 32;
    }
// 领取奖励返回
    public class CSResGetMonthRebate : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Preallocates the 32-byte name array so the first unpack can read into it without
        /// allocating.
        /// </summary>
        public CSResGetMonthRebate()
        {
            szCardName = new byte[LENGTH_szCardName];
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// Layout is iResult as a 4-byte signed value, then the length-prefixed name, then
        /// dwLastRebateTime. The name slot's offset is taken after iResult is written, so the
        /// filled-in length lands directly after the result code.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || cutVer > CSResGetMonthRebate.CURRVERSION)
            {
                cutVer = CSResGetMonthRebate.CURRVERSION;
            }

          if (cutVer < CSResGetMonthRebate.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }

        //直接输出
        terr_ = destBuf.writeInt32 ( iResult );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
            // 记录writebuf的起始位置
            int iUsedSize_szCardName = destBuf.getUsedSize();

            // 预留占用字节数
            terr_ = destBuf.reserve(sizeof(uint));
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 记录包体开始的位置
            int iUsedSize_szCardName_b = destBuf.getUsedSize();


            int szCardName_len = TdrTypeUtil.cstrlen (szCardName);
            // Same length rule as the other name fields: 32 or more counted bytes is refused
            // before anything of the name is written.
            if ((uint)szCardName_len >= LENGTH_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            terr_ = destBuf.writeCString(szCardName, szCardName_len); 
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }
            terr_ = destBuf.writeUInt8((Byte)0);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

            // 包体长度
            uint data_size_szCardName = (uint)(destBuf.getUsedSize() - iUsedSize_szCardName_b);
            // 把包体长度编码到writebuf中
            terr_ = destBuf.writeUInt32(data_size_szCardName, iUsedSize_szCardName);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
            {
                return terr_;
            }

        //直接输出
        terr_ = destBuf.writeUInt32 ( dwLastRebateTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;}


        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr_;
        }


        /// <summary>
        /// Reads iResult, the checked name and dwLastRebateTime in pack's order. A failure at any
        /// step leaves the fields read before it updated.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSResGetMonthRebate.CURRVERSION)
            {
                cutVer = CSResGetMonthRebate.CURRVERSION;
            }

            if (cutVer < CSResGetMonthRebate.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

        //直接读取
        terr_ = srcBuf.readInt32 ( ref iResult );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            // 读取数据包的长度
            uint data_size_szCardName = 0;
            terr_ = srcBuf.readUInt32(ref data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            // Checks the length against the unread bytes first, before touching the array, in the
            // same way as the other name readers.
            if ((long)data_size_szCardName > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)data_size_szCardName > szCardName.GetLength(0)) 
            {
                if (data_size_szCardName <= LENGTH_szCardName)
                {
                    szCardName = new byte[data_size_szCardName];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // 检查字符串长度是否合法，需要包括结尾‘\0’
            if (1 > data_size_szCardName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            terr_ = srcBuf.readCString(ref szCardName, (int)data_size_szCardName);
            if (terr_ != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr_;
            }
            // 检查读出的字符串长度的合法性
            if (szCardName[data_size_szCardName - 1] != 0)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The terminator position must match the stored length exactly, so a name with an
            // embedded zero fails with TDR_ERR_STR_LEN_CONFLICT.
            int szCardName_actual_len = TdrTypeUtil.cstrlen(szCardName) + 1;
            if (data_size_szCardName != szCardName_actual_len)
            {
                 return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

        //直接读取
        terr_ = srcBuf.readUInt32 ( ref dwLastRebateTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;
        }

        /// <summary>
        /// Result code, copied as a signed 32-bit value; this code assigns it no meaning.
        /// </summary>
        public int iResult;
        public byte[] szCardName; //月卡名称
        /// <summary>
        /// Stored as a 4-byte unsigned value and copied without conversion.
        /// </summary>
        public uint dwLastRebateTime; //返回上一次返利的时间(UTC)

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Cap for the name bytes including the terminator, the same as in the other name-carrying
        /// classes.
        /// </summary>
        public static readonly uint LENGTH_szCardName = 32;
    }
// 活动奖励装备
    public class CSActRewardEquip : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Nothing to allocate: both fields are plain integers that start at 0.
        /// </summary>
        public CSActRewardEquip()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            return terr_;
        }

        public
         TdrError.ErrorType pack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
           TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            terr_ = pack(ref destBuf, cutVer); 

            if (TdrError.ErrorType.TDR_NO_ERROR == terr_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr_;
        }

        /// <summary>
        /// Fixed 8-byte body: iResID followed by iDurTime, both 4-byte signed values, with no
        /// length prefix.
        /// </summary>
        public
         TdrError.ErrorType pack(
                      ref TdrWriteBuf destBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || cutVer > CSActRewardEquip.CURRVERSION)
            {
                cutVer = CSActRewardEquip.CURRVERSION;
            }

          if (cutVer < CSActRewardEquip.BASEVERSION)
          {
              return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
          }

        //直接输出
        terr_ = destBuf.writeInt32 ( iResID );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接输出
        terr_ = destBuf.writeInt32 ( iDurTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;}


        public
         TdrError.ErrorType unpack(
                      ref byte[] buffer,
                      int size,
                      ref int usedSize,
                      uint cutVer)
        {
           if(buffer == null
              ||buffer.GetLength(0) == 0
              || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }
           

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr_;
            terr_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();


            return terr_;
        }


        /// <summary>
        /// Reads the two integers in pack's order. If the second read fails, iResID has already
        /// been overwritten.
        /// </summary>
        public TdrError.ErrorType unpack(
                      ref TdrReadBuf srcBuf,
                      uint cutVer)
        {
            TdrError.ErrorType terr_ = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CSActRewardEquip.CURRVERSION)
            {
                cutVer = CSActRewardEquip.CURRVERSION;
            }

            if (cutVer < CSActRewardEquip.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

        //直接读取
        terr_ = srcBuf.readInt32 ( ref iResID );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }
        //直接读取
        terr_ = srcBuf.readInt32 ( ref iDurTime );
           if (TdrError.ErrorType.TDR_NO_ERROR != terr_)
           {
               return terr_;
           }

            return terr_;
        }

        /// <summary>
        /// Both values travel as signed 32-bit integers and pass through unchanged.
        /// </summary>
        public int iResID; //装备ID
        public int iDurTime; //持续时间(秒)

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
    }
}
