/*
 * Loads one equipment upgrade record of seven 32-bit integers from a byte buffer in a fixed order:
 * equipment ID, step, max level, charm increment, required level, step equipment ID and diamond
 * cost. The array overload checks the buffer and wraps it in a TdrReadBuf. The buffer overload
 * clamps the version and reads fields until one fails. There are no strings, so a full record is
 * 28 bytes of reads.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResEquipUpgrade : tsf4g_csharp_interface
{
    public ResEquipUpgrade()
    {
    }
    public int iEquipID;
    public int iStep;
    public int iMaxLevel;
    public int iCharmIncrement;
    public int iStepNeedLevel;
    public int iStepEquipID;
    public int iStepNeedDiamond;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty array, or a size past the array's end, fails here with usedSize left as
        // the caller passed it.
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        // Reported even after a failed load, giving the bytes consumed up to the failure.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // A cutVer of 0 or any value above CURRVERSION selects CURRVERSION, so with both constants
        // at 1, cutVer is always 1 from here on.
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Runs once; the first failed read breaks out, so the fields after it keep their previous
        // values.
        do 
        {
            // ResEquipUpgrade::iEquipID
            iRet = srcBuf.readInt32(ref this.iEquipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iStep
            iRet = srcBuf.readInt32(ref this.iStep);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iMaxLevel
            iRet = srcBuf.readInt32(ref this.iMaxLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iCharmIncrement
            iRet = srcBuf.readInt32(ref this.iCharmIncrement);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iStepNeedLevel
            iRet = srcBuf.readInt32(ref this.iStepNeedLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iStepEquipID
            iRet = srcBuf.readInt32(ref this.iStepEquipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgrade::iStepNeedDiamond
            iRet = srcBuf.readInt32(ref this.iStepNeedDiamond);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        return iRet;
    }

} // public class ResEquipUpgrade : tsf4g_csharp_interface

} // namespace ResTable
