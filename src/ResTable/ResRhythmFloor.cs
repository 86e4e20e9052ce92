/*
 * Loads a rhythm floor record: a 16-bit ID, song and chest IDs as 32-bit integers, then a nested
 * condition made of a one-byte type and a 32-bit value. ResRhythmFloorInfo reads its own three
 * fields, then hands the same TdrReadBuf and the clamped cutVer to its CondInfo. The condition's
 * bytes are therefore read straight after the chest ID. Both types check and wrap the array, clamp
 * the version and stop at the first failed read.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class CondInfo : tsf4g_csharp_interface
{
    public CondInfo()
    {
    }
    /// <summary>
    /// Read as a single unsigned byte, so iValue starts one byte into the condition.
    /// </summary>
    public byte bType;
    public int iValue;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        // Reported even on failure, as the count of bytes consumed.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Any cutVer of 0 or above 1 becomes 1, since both version constants are 1.
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        do 
        {
            // CondInfo::bType
            iRet = srcBuf.readUInt8(ref this.bType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // CondInfo::iValue
            iRet = srcBuf.readInt32(ref this.iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        return iRet;
    }

} // public class CondInfo : tsf4g_csharp_interface

public class ResRhythmFloorInfo : tsf4g_csharp_interface
{
    public ResRhythmFloorInfo()
    {
        // Created up front because load calls stCondInfo.load directly; the same nested object is
        // filled on every load.
        stCondInfo = new CondInfo();
    }
    public ushort wID;
    public int iSongID;
    public int iChestID;
    public CondInfo stCondInfo;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // The nested CondInfo.load also calls this on the same buffer, so the setting is applied
        // twice per record.
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Clamped before being handed on, so CondInfo always receives 1 here and its own clamp
        // changes nothing.
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        do 
        {
            // ResRhythmFloorInfo::wID
            iRet = srcBuf.readUInt16(ref this.wID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResRhythmFloorInfo::iSongID
            iRet = srcBuf.readInt32(ref this.iSongID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResRhythmFloorInfo::iChestID
            iRet = srcBuf.readInt32(ref this.iChestID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResRhythmFloorInfo::stCondInfo
            iRet = this.stCondInfo.load(ref srcBuf, cutVer);
            // If the nested condition fails partway, its error becomes this record's error; bType
            // may already hold the new value while iValue keeps the old one.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        // TDR_NO_ERROR only if all three of this record's own fields and both condition fields
        // were read.
        return iRet;
    }

} // public class ResRhythmFloorInfo : tsf4g_csharp_interface

} // namespace ResTable
