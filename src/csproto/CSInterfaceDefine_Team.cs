/*
 * Eight message classes turn a few public fields into bytes and back through the TDR buffer types,
 * and their methods report problems as TdrError codes. Each class has a byte-array pack and unpack
 * that check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf and hand it to a
 * buffer-level overload. That overload does the field work, and an enclosing message can call it
 * directly, as CSResRoomData does with its nested room data. Both directions first settle the cut
 * version, then write or read the fields in declaration order, so a class's pack and unpack must
 * keep the same order. Most fields are fixed-width integers; the one string travels as a four-byte
 * length, its bytes and a zero terminator.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{
    /// <summary>
    /// Request body made of a single signed byte, so its packed form is exactly one byte long.
    /// </summary>
    public class CSReqChangeBeInviteState : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        /// <summary>
        /// Written and read as a raw sbyte; nothing here limits it to the listed values, so any
        /// sbyte passes through pack and unpack unchanged.
        /// </summary>
        public sbyte chBeInviteState = 0; /* 0:默认状态 1:不接受邀请     */
        /// <summary>
        /// Cut versions below BASEVERSION are refused, and zero or anything above CURRVERSION is
        /// replaced by CURRVERSION; with both at 1, pack and unpack in this class always work at
        /// version 1.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        /// <summary>
        /// Returns TDR_NO_ERROR without touching any field; the starting values come from the field
        /// initializers.
        /// </summary>
        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before any writing, and
        /// passes size to TdrWriteBuf as the write limit. On success it replaces the caller's
        /// buffer and usedSize; on failure usedSize keeps whatever the caller passed, so check the
        /// return value before reading it.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // For example, with size 16 this message writes one byte, so a successful call sets
            // usedSize to 1.
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The buffer parameter is by ref, so the caller's reference ends up on the array
                // the write buffer reports as its start.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        /// <summary>
        /// Writes at destBuf's current position, so the call can follow earlier writes into the
        /// same buffer, which is how an enclosing message would embed this one.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // Worked cases: cutVer 0 becomes 1, cutVer 7 becomes 1, and cutVer 1 stays 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            // Only reachable with a cutVer smaller than BASEVERSION after the clamp above; it
            // guards the case where BASEVERSION is raised above 1.
            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // An error here, such as too little room left in destBuf, is passed straight back to
            // the caller.
            terr = destBuf.writeInt8(chBeInviteState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize whether or not unpacking succeeded, reporting how many
        /// bytes the read buffer consumed.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        /// <summary>
        /// Mirrors the buffer-level pack: reads from srcBuf's current position and overwrites the
        /// field of this existing instance.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt8(ref chBeInviteState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Response body with the same one-byte layout as the request, so both pack to a single byte;
    /// here the byte carries the outcome of the change.
    /// </summary>
    public class CSResChangeBeInviteState : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        /// <summary>
        /// Any sbyte is carried as is; what each value means is left to the code that handles the
        /// response.
        /// </summary>
        public sbyte chBeInviteState = 0; /* 设置结果 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        /// <summary>
        /// Same contract as the request's wrapper: usedSize and buffer change only when packing
        /// returns TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = destBuf.writeInt8(chBeInviteState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        /// <summary>
        /// usedSize is assigned even on failure, so it shows how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt8(ref chBeInviteState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Notification whose body is one placeholder byte, always one byte on the wire whatever its
    /// value.
    /// </summary>
    public class CSNotifyRoomGameRestart : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        /// <summary>
        /// Kept at zero by default; the value is never checked on either side.
        /// </summary>
        public sbyte chNotUse = 0; /* 0无意义 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Still written so that the receiving unpack finds exactly the one byte it expects to
            // read.
            terr = destBuf.writeInt8(chNotUse);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reading consumes that one byte, keeping any following data aligned for the caller.
            terr = srcBuf.readInt8(ref chNotUse);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Notification carrying one zero-terminated string of up to eight bytes, packed behind a
    /// four-byte length prefix.
    /// </summary>
    public class CSNotifyChgRoomPW : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        /// <summary>
        /// The array holds the string followed by zero bytes; only the part before the terminator
        /// and the terminator itself go on the wire.
        /// </summary>
        public byte[] szRoomPW; /* 密码 Length=9 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// The checks in pack and unpack and the constructor use the literal 9 rather than this
        /// constant, so changing the capacity means changing all of them together.
        /// </summary>
        public static readonly UInt32 LENGTH_szRoomPW = 9;

        /// <summary>
        /// Starts as nine zero bytes, so an untouched message packs as an empty string: a length
        /// prefix of 1 and a single zero byte, five bytes in all.
        /// </summary>
        public CSNotifyChgRoomPW()
        {
            szRoomPW = new byte[9];
        }

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The length is unknown until the string is written, so the prefix's position is
            // remembered here and filled in afterwards.
            Int32 iCurUsedPtr = destBuf.getUsedSize();
            // Reserves the four prefix bytes; if destBuf lacks room for them, packing stops before
            // anything else is written.
            terr = destBuf.reserve(4);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // Marks where the string body starts; the difference from the end position later gives
            // the body length.
            Int32 iCurUsedSize = destBuf.getUsedSize();
            UInt32 iStrLenset = (UInt32)TdrTypeUtil.cstrlen(szRoomPW);
            // Eight bytes is the most allowed, leaving room for the terminator in the nine-byte
            // limit; a string of nine or more fails here before any body bytes are written.
            if (iStrLenset >= 9)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // Writes only the measured string bytes, not the whole array, so whatever sits after
            // the string in szRoomPW is never sent.
            terr = destBuf.writeCString(szRoomPW, (Int32)iStrLenset);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // The terminator is written on its own, which makes the body one byte longer than the
            // string.
            terr = destBuf.writeUInt8((byte)0);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // Worked example: for "abc" the body is three bytes plus the terminator, so iCurLen is
            // 4 and the whole message takes 4 + 4 = 8 bytes.
            Int32 iCurLen = destBuf.getUsedSize() - iCurUsedSize;
            // Writes the body length into the four bytes reserved earlier at iCurUsedPtr rather
            // than at the current end.
            terr = destBuf.writeUInt32((UInt32)iCurLen, iCurUsedPtr);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        /// <summary>
        /// Reads the prefix, checks it against the remaining data and the array capacity, then
        /// reads the body and checks that its terminator and its string length agree with the
        /// prefix.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            UInt32 iCurLen = 0;
            // The prefix counts the body including its terminator, so it is one more than the
            // string length.
            terr = srcBuf.readUInt32(ref iCurLen);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // Checked before any allocation or copy, so a prefix claiming more bytes than remain
            // fails with TDR_ERR_SHORT_BUF_FOR_READ.
            if (iCurLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // The array is replaced only when it is shorter than the prefix, and then sized to
            // exactly the prefix; a prefix over 9 fails here. An array already long enough is kept
            // at its size.
            if (iCurLen > szRoomPW.GetLength(0))
            {
                if(iCurLen <= 9)
                {
                    szRoomPW = new byte[iCurLen];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero prefix is refused here, before iCurLen - 1 is used as an index below; with an
            // unsigned zero that subtraction would wrap around.
            if ((UInt32)iCurLen < 1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            // Copies iCurLen bytes from srcBuf into the start of szRoomPW.
            terr = srcBuf.readCString(ref szRoomPW, (Int32)iCurLen);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // The last byte of the body must be the terminator; a body such as "abcd" with prefix
            // 4 fails here.
            if ((szRoomPW[iCurLen - 1] != '\0'))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Worked example: body "abc" plus terminator with prefix 4 gives a string length of 3,
            // plus one is 4, which matches; a zero byte before the last one makes the count
            // smaller and fails the check.
            Int32 iStrLen = TdrTypeUtil.cstrlen(szRoomPW) + 1;
            if ((UInt32)iCurLen != iStrLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return terr;
        }

    }


    /// <summary>
    /// Request body holding one 32-bit signed room number, packed as four bytes.
    /// </summary>
    public class CSReqRoomData : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        public Int32 iRoomNum = 0; /* 房间号 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The only field, so a successful pack leaves usedSize at 4 when the buffer started
            // empty.
            terr = destBuf.writeInt32(iRoomNum);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads four bytes into iRoomNum; fewer than four remaining makes the read return an
            // error code.
            terr = srcBuf.readInt32(ref iRoomNum);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Response body: a 32-bit result followed directly by a nested CSNewRoomData, whose own pack
    /// and unpack decide how many bytes that part takes.
    /// </summary>
    public class CSResRoomData : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        public Int32 iResult = 0; /* 结果 */
        /// <summary>
        /// Packed and unpacked in place after iResult; it must not be null when pack or unpack
        /// runs.
        /// </summary>
        public CSNewRoomData stRoomData;
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        /// <summary>
        /// Creating the nested object here lets pack and unpack call into it without a null check.
        /// </summary>
        public CSResRoomData()
        {
            stRoomData = new CSNewRoomData();
        }

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = destBuf.writeInt32(iResult);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // The nested data writes into the same destBuf right after the four result bytes,
            // using the cutVer already clamped above.
            terr = stRoomData.pack(ref destBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iResult is read first, matching the order pack writes in.
            terr = srcBuf.readInt32(ref iResult);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // The existing stRoomData instance is filled in place from the same srcBuf; if this
            // fails, iResult has already been overwritten and keeps the value just read.
            terr = stRoomData.unpack(ref srcBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Request body carrying one signed byte that selects pausing or resuming, packed as a single
    /// byte.
    /// </summary>
    public class CSReqPauseOrResumeRoomGame : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        public sbyte chState = 0; /* 状态 0：暂停 1：继续 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Any sbyte is written as is; nothing here checks for the two listed states.
            terr = destBuf.writeInt8(chState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt8(ref chState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }


    /// <summary>
    /// Response body of five bytes: the four-byte result first, then the one-byte state.
    /// </summary>
    public class CSResPauseOrResumeRoomGame : IPackable, IUnpackable,tsf4g_csharp_interface
    {
        public Int32 iResult = 0; /* 响应结果 */
        public sbyte chState = 0; /* 状态 0：暂停 1：继续 */
        public static readonly UInt32 BASEVERSION = 1; 
        public static readonly UInt32 CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            return terr;

        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return terr;

        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = destBuf.writeInt32(iResult);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // The state byte follows the result, so any change to this order must be made in
            // unpack as well.
            terr = destBuf.writeInt8(chState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return terr;
        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iResult);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            // Read after the four result bytes; if the data holds only the result, this read
            // returns an error after iResult has already been set.
            terr = srcBuf.readInt8(ref chState);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }
}
