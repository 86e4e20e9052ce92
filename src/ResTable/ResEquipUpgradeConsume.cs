/*
 * Loads one upgrade-cost row of five 32-bit integers from a byte buffer, in this order: level,
 * needed experience, total experience, the money type for buying experience, and the experience
 * price. The array overload checks and wraps the bytes. The buffer overload clamps cutVer and
 * reads until a read fails.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResEquipUpgradeConsume : tsf4g_csharp_interface
{
    public ResEquipUpgradeConsume()
    {
    }
    public int iLevel;
    public int iNeedExp;
    public int iTotalExp;
    public int iBuyExpMoneyType;
    public int iExpPrice;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Checked before any TdrReadBuf is built; on rejection, no field and no usedSize is
        // written.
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
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Example: a cutVer of 0 or 2 becomes 1, and 1 stays 1, so the check below never fails
        // while both version constants are 1.
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // A break after any failed read ends parsing; fields read earlier keep the values just
        // read, and later ones keep their old values.
        do 
        {
            // ResEquipUpgradeConsume::iLevel
            iRet = srcBuf.readInt32(ref this.iLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgradeConsume::iNeedExp
            iRet = srcBuf.readInt32(ref this.iNeedExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgradeConsume::iTotalExp
            iRet = srcBuf.readInt32(ref this.iTotalExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgradeConsume::iBuyExpMoneyType
            iRet = srcBuf.readInt32(ref this.iBuyExpMoneyType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquipUpgradeConsume::iExpPrice
            iRet = srcBuf.readInt32(ref this.iExpPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        return iRet;
    }

} // public class ResEquipUpgradeConsume : tsf4g_csharp_interface

} // namespace ResTable
