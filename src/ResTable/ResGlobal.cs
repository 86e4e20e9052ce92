/*
 * Loads one pair of 32-bit integers, an ID and then a value, from a byte buffer. It uses the same
 * steps as the other records: check and wrap the array, clamp the version, then read until a read
 * fails.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResGlobal : tsf4g_csharp_interface
{
    public ResGlobal()
    {
    }
    public int iID;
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
        // A null or empty array, or a size past its end, fails before parsing, and usedSize stays
        // untouched.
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

        // Both version constants are 1, so every cutVer, including 0, becomes 1 here.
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
            // ResGlobal::iID
            iRet = srcBuf.readInt32(ref this.iID);
            // If the ID read fails, the value is not read and keeps its previous content.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGlobal::iValue
            iRet = srcBuf.readInt32(ref this.iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        return iRet;
    }

} // public class ResGlobal : tsf4g_csharp_interface

} // namespace ResTable
