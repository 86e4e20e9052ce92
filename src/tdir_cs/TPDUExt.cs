/*
 * Wraps a selector-keyed choice of message head. The caller passes a 64-bit selector to every
 * call, and only the value 100 maps to the stDirHead member of type DirMsgHead. For that selector,
 * each operation clamps cutVer and forwards to the matching DirMsgHead method with the same
 * buffer, so the bytes are exactly the nested header's. For any other selector, nothing is read or
 * written and TDR_NO_ERROR is returned. The selector is not stored in the object, so the caller
 * must supply the same value when packing and when unpacking.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdir_cs
{
public class TPDUExt
{

    /// <summary>
    /// stDirHead starts null. construct, unpack and load create it on demand, while pack and
    /// visualize fail with TDR_ERR_ARG_IS_NULL if it is still missing.
    /// </summary>
    public TPDUExt()
    {
        stDirHead = null;
    }

    /// <summary>
    /// CURRVERSION equals DirMsgHead's, so the clamped cutVer forwarded to it is already within its
    /// range.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 2;

    public DirMsgHead stDirHead;
    /// <summary>
    /// For selector 100, creates stDirHead if needed and runs its construct; other selectors leave
    /// the object untouched.
    /// </summary>
    public TdrError.ErrorType construct(System.Int64 selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 100)
        {
            if (stDirHead == null)
            {
                stDirHead = new DirMsgHead();
            }

            ret = stDirHead.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        return ret;
    }

    /// <summary>
    /// Checks array length and size before wrapping; buffer and usedSize change only when packing
    /// succeeds.
    /// </summary>
    public TdrError.ErrorType pack(System.Int64 selector, ref System.Byte[] buffer, int size, ref int usedSize ,uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType ret = pack(selector, ref destBuf ,cutVer);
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

    /// <summary>
    /// Clamps cutVer as the header types do (for example, 0 becomes 2), then packs the existing
    /// stDirHead and never creates one. A selector other than 100 writes zero bytes yet still
    /// succeeds.
    /// </summary>
    public TdrError.ErrorType pack(System.Int64 selector, ref TdrWriteBuf destBuf ,uint cutVer)
    {
        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 100)
        {
            if (stDirHead == null)
            {
                return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
            }

            ret = stDirHead.pack(ref destBuf ,cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }
    /// <summary>
    /// usedSize is reported even when unpacking fails.
    /// </summary>
    public TdrError.ErrorType unpack(System.Int64 selector, ref System.Byte[] buffer, int size, ref int usedSize ,uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = unpack(selector, ref srcBuf ,cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Creates stDirHead when absent, so a newly built TPDUExt can be filled straight from the
    /// buffer; an existing instance is overwritten field by field.
    /// </summary>
    public TdrError.ErrorType unpack(System.Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 100)
        {
            if (stDirHead == null)
            {
                stDirHead = new DirMsgHead();
            }

            ret = stDirHead.unpack(ref srcBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }
    public TdrError.ErrorType load(System.Int64 selector, ref System.Byte[] buffer, int size, ref int usedSize ,uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(selector, ref srcBuf ,cutVer);

        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Same as unpack, but calls disableEndian on the source buffer first and forwards to
    /// DirMsgHead.load.
    /// </summary>
    public TdrError.ErrorType load(System.Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();
        if (cutVer == 0 || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 100)
        {
            if (stDirHead == null)
            {
                stDirHead = new DirMsgHead();
            }

            ret = stDirHead.load(ref srcBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }
    /// <summary>
    /// Private string form that renders into a new TdrVisualBuf and returns its text even after an
    /// error.
    /// </summary>
    private TdrError.ErrorType visualize(System.Int64 selector, ref string buffer, int indent, char separator)
    {
        TdrVisualBuf destBuf = new TdrVisualBuf();

        TdrError.ErrorType ret = visualize(selector, ref destBuf ,indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }
    public TdrError.ErrorType visualize(System.Int64 selector, ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 100)
        {
        if (stDirHead == null)
            {
                return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
            }

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stDirHead]", true);

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // A negative indent is passed through unchanged; otherwise the nested fields are
            // printed one level deeper than the [stDirHead] line, so indent 2 prints them at 3.
            if (0 > indent)
            {
                ret = stDirHead.visualize(ref destBuf, indent, separator);
            }
            else
            {
                ret = stDirHead.visualize(ref destBuf, indent + 1, separator);
            }

            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }
}
}
