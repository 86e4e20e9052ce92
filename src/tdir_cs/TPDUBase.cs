/*
 * Defines two fixed-layout message headers, TPDUBase and DirMsgHead, that copy their public fields
 * to and from byte buffers through the tsf4g TDR buffer classes. Both types have the same shape.
 * construct sets defaults, pack writes the fields in declaration order, unpack and load read them
 * back in that same order, and visualize renders them as text. A caller-supplied cutVer chooses
 * the layout version: fields added in a later version are skipped on write and zeroed on read, so
 * both ends must agree on cutVer for the bytes to line up. The byte-array overloads only validate
 * and wrap the array before delegating to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdir_cs
{

//包括BASE头
public class TPDUBase : tsf4g_csharp_interface
{

    /// <summary>
    /// The constructor assigns nothing, so fields start at zero; call construct to get the default
    /// header values.
    /// </summary>
    public TPDUBase()
    {
    }

    /// <summary>
    /// BASEVERSION and CURRVERSION bound the layout versions, and every pack, unpack and load
    /// clamps cutVer into this range before touching the buffer.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 5;

    /// <summary>
    /// Fields are written and read in declaration order, so reordering them here without changing
    /// pack, unpack and load would break the wire layout.
    /// </summary>
    public System.Byte bMagic;
    public System.Byte bVersion;
    public System.Byte bCmd;
    /// <summary>
    /// bHeadLen and iBodyLen are plain values; nothing in this class computes them or checks them
    /// against the buffer.
    /// </summary>
    public System.Byte bHeadLen;
    public System.Int32 iBodyLen;
    /// <summary>
    /// iServiceId is on the wire only when the effective cutVer is at least this value; since
    /// CURRVERSION is also 5, it appears only in the newest layout.
    /// </summary>
    public static readonly uint VERSION_iServiceId = 5;
    public System.Int32 iServiceId;
    /// <summary>
    /// Sets the magic and version bytes to fixed defaults and zeroes the command, both lengths and
    /// the service id; it cannot fail and always returns TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        bMagic = (System.Byte)0x0a;
        bVersion = (System.Byte)0x01;
        bCmd = (System.Byte)0;
        bHeadLen = (System.Byte)0;
        iBodyLen = (System.Int32)0;
        iServiceId = (System.Int32)0;
        return ret;
    }

    /// <summary>
    /// Rejects a null or empty array, or a size larger than the array, before wrapping it in a
    /// TdrWriteBuf. On failure, buffer and usedSize are left as the caller passed them; only on
    /// success is buffer reassigned from the write buffer and usedSize set to the bytes used.
    /// </summary>
    public TdrError.ErrorType pack(ref System.Byte[] buffer, int size, ref int usedSize ,uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        else
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
            return ret;
        }
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        // A cutVer of 0, or anything above CURRVERSION, selects the newest layout; for example,
        // cutVer 9 becomes 5.
        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //write bMagic
        ret = destBuf.writeUInt8(bMagic);

        // Each write is checked at once and the first error is returned, so later fields are not
        // attempted after a failure.
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write bVersion
        ret = destBuf.writeUInt8(bVersion);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write bCmd
        ret = destBuf.writeUInt8(bCmd);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write bHeadLen
        ret = destBuf.writeUInt8(bHeadLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write iBodyLen
        ret = destBuf.writeInt32(iBodyLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // With cutVer 5, the header is four one-byte fields, the four-byte iBodyLen and the
        // four-byte iServiceId, 12 bytes in all; with cutVer 1 to 4 the service id is skipped and
        // only 8 bytes are written.
        if (VERSION_iServiceId <= cutVer)
        {
            //write iServiceId
            ret = destBuf.writeInt32(iServiceId);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    /// <summary>
    /// Same validation as pack, but usedSize is assigned even when unpacking fails, reporting how
    /// far the reader got before the error.
    /// </summary>
    public TdrError.ErrorType unpack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Reads fields in exactly the order pack writes them, so cutVer here must match the value used
    /// when packing, or later fields come from the wrong offsets.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //read bMagic
        ret = srcBuf.readUInt8(ref bMagic);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bVersion
        ret = srcBuf.readUInt8(ref bVersion);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bCmd
        ret = srcBuf.readUInt8(ref bCmd);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bHeadLen
        ret = srcBuf.readUInt8(ref bHeadLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iBodyLen
        ret = srcBuf.readInt32(ref iBodyLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        if (VERSION_iServiceId <= cutVer)
        {
            //read iServiceId
            ret = srcBuf.readInt32(ref iServiceId);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            // A field absent from the chosen version is reset to 0, rather than keeping a value
            // from an earlier unpack into this same object.
            iServiceId = 0;
        }

        return ret;
    }

    /// <summary>
    /// Validated and wrapped exactly like unpack, then delegates to the buffer overload of load.
    /// </summary>
    public TdrError.ErrorType load(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Differs from unpack only by calling disableEndian on the source buffer before reading; field
    /// order, version clamping and zeroing of absent fields are the same.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //read bMagic
        ret = srcBuf.readUInt8(ref bMagic);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bVersion
        ret = srcBuf.readUInt8(ref bVersion);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bCmd
        ret = srcBuf.readUInt8(ref bCmd);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read bHeadLen
        ret = srcBuf.readUInt8(ref bHeadLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iBodyLen
        ret = srcBuf.readInt32(ref iBodyLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        if (VERSION_iServiceId <= cutVer)
        {
            //read iServiceId
            ret = srcBuf.readInt32(ref iServiceId);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            iServiceId = 0;
        }

        return ret;
    }

    /// <summary>
    /// Builds the text in a fresh TdrVisualBuf and assigns it to buffer even when rendering stops
    /// on an error, so the caller then gets the partial text.
    /// </summary>
    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
        TdrVisualBuf destBuf = new TdrVisualBuf();

        TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints one entry per field in declaration order, byte fields as two-digit hex and integers
    /// in decimal, and stops at the first error. iServiceId is printed whatever version the object
    /// was read with.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bMagic]", "0x{0:x2}", bMagic);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bVersion]", "0x{0:x2}", bVersion);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bCmd]", "0x{0:x2}", bCmd);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bHeadLen]", "0x{0:x2}", bHeadLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBodyLen]", "{0:d}", iBodyLen);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iServiceId]", "{0:d}", iServiceId);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }


        return ret;

    }

    /// <summary>
    /// Checks only that the array is non-empty and at least size long before wrapping it; the
    /// result then comes from the buffer overload.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(System.Byte[] buffer, int size, ref uint sizeInfo)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
        return ret;
    }

    /// <summary>
    /// No size information is defined for this type, so this always returns
    /// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }

}

//DirMsgHead
public class DirMsgHead : tsf4g_csharp_interface
{

    public DirMsgHead()
    {
    }

    /// <summary>
    /// Version 1 carries only the message id, sequence and error code; version 2 adds the two
    /// one-byte codes.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 2;

    public static readonly uint VERSION_bIspCode = 2;
    public static readonly uint VERSION_bProvinceCode = 2;
    /// <summary>
    /// As in TPDUBase, declaration order is the wire order used by pack, unpack and load.
    /// </summary>
    public System.UInt32 dwMsgID;
    public System.Int32 iSeq;
    public System.Int32 iErrorCode;
    public System.Byte bIspCode;
    public System.Byte bProvinceCode;
    /// <summary>
    /// Unlike TPDUBase.construct, this assigns nothing: fields keep their current values (zero on a
    /// new object), and the result is always TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Same buffer checks as TPDUBase.pack, and buffer and usedSize are likewise updated only on
    /// success.
    /// </summary>
    public TdrError.ErrorType pack(ref System.Byte[] buffer, int size, ref int usedSize ,uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        else
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
            return ret;
        }
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //write dwMsgID
        ret = destBuf.writeUInt32(dwMsgID);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write iSeq
        ret = destBuf.writeInt32(iSeq);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //write iErrorCode
        ret = destBuf.writeInt32(iErrorCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // Worked sizes: cutVer 1 writes dwMsgID, iSeq and iErrorCode, 12 bytes; cutVer 0 or 2 adds
        // bIspCode and bProvinceCode for 14 bytes.
        if (VERSION_bIspCode <= cutVer)
        {
            //write bIspCode
            ret = destBuf.writeUInt8(bIspCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        if (VERSION_bProvinceCode <= cutVer)
        {
            //write bProvinceCode
            ret = destBuf.writeUInt8(bProvinceCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    /// <summary>
    /// usedSize is reported even when unpacking fails partway.
    /// </summary>
    public TdrError.ErrorType unpack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Mirrors pack with the same order and version gates, so a message packed with cutVer 1 must
    /// be unpacked with cutVer 1, or the reader expects two bytes that were never written.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //read dwMsgID
        ret = srcBuf.readUInt32(ref dwMsgID);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iSeq
        ret = srcBuf.readInt32(ref iSeq);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iErrorCode
        ret = srcBuf.readInt32(ref iErrorCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        if (VERSION_bIspCode <= cutVer)
        {
            //read bIspCode
            ret = srcBuf.readUInt8(ref bIspCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            // At cutVer 1, both codes are set to 0 instead of being read, so no stale values
            // survive.
            bIspCode = 0;
        }

        if (VERSION_bProvinceCode <= cutVer)
        {
            //read bProvinceCode
            ret = srcBuf.readUInt8(ref bProvinceCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            bProvinceCode = 0;
        }

        return ret;
    }

    public TdrError.ErrorType load(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Calls disableEndian first, then reads exactly as unpack does, including zeroing the codes at
    /// cutVer 1.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //read dwMsgID
        ret = srcBuf.readUInt32(ref dwMsgID);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iSeq
        ret = srcBuf.readInt32(ref iSeq);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //read iErrorCode
        ret = srcBuf.readInt32(ref iErrorCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        if (VERSION_bIspCode <= cutVer)
        {
            //read bIspCode
            ret = srcBuf.readUInt8(ref bIspCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            bIspCode = 0;
        }

        if (VERSION_bProvinceCode <= cutVer)
        {
            //read bProvinceCode
            ret = srcBuf.readUInt8(ref bProvinceCode);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            bProvinceCode = 0;
        }

        return ret;
    }

    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
        TdrVisualBuf destBuf = new TdrVisualBuf();

        TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints the id, sequence and error code in decimal and the two codes as two-digit hex,
    /// returning the first error met.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwMsgID]", "{0:d}", dwMsgID);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSeq]", "{0:d}", iSeq);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iErrorCode]", "{0:d}", iErrorCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bIspCode]", "0x{0:x2}", bIspCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bProvinceCode]", "0x{0:x2}", bProvinceCode);

        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }


        return ret;

    }

    public TdrError.ErrorType getSizeInfo(System.Byte[] buffer, int size, ref uint sizeInfo)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
        return ret;
    }

    /// <summary>
    /// Always reports that size information is not set for this type.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }

}
}
