/*
 * Loads one gift record from a byte buffer: eleven 32-bit integers for the ID, cost item, pay
 * type, two flags, price, scope and three score values, followed by a 16-byte name. The array
 * overload checks and wraps the buffer and reports the bytes used. The buffer overload clamps the
 * version, then reads in declaration order until a read fails. The text comes last here, so a
 * failed name read leaves every integer already updated.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResGift : tsf4g_csharp_interface
{
    public ResGift()
    {
        // Sized to LENGTH_szName (16) up front, so load can read into it without reallocating.
        szName = new byte[LENGTH_szName];
    }
    public int iGiftID;
    public int iCostItem;
    public int iPayType;
    public int iIsLuxury;
    public int iIsOnline;
    public int iPrice;
    public int iGiftScope;
    public int iPartyValue;
    public int iPopValue;
    public int iWeekScore;
    public int iAddTreasure;
    public static readonly uint LENGTH_szName = 16;
    public byte[] szName;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null or empty array, or a size argument past the array's end, before parsing.
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        // Set even on failure, so callers can see how far parsing went.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Done before the version check, so it applies even if the method then returns an error.
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Any cutVer of 0 or above CURRVERSION is treated as CURRVERSION; both constants are 1, so
        // cutVer is 1 from here on.
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The single-pass do/while lets each failing read break straight to the return without
        // reading later fields.
        do 
        {
            // ResGift::iGiftID
            iRet = srcBuf.readInt32(ref this.iGiftID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iCostItem
            iRet = srcBuf.readInt32(ref this.iCostItem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iPayType
            iRet = srcBuf.readInt32(ref this.iPayType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iIsLuxury
            iRet = srcBuf.readInt32(ref this.iIsLuxury);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iIsOnline
            iRet = srcBuf.readInt32(ref this.iIsOnline);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iPrice
            iRet = srcBuf.readInt32(ref this.iPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iGiftScope
            iRet = srcBuf.readInt32(ref this.iGiftScope);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iPartyValue
            iRet = srcBuf.readInt32(ref this.iPartyValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iPopValue
            iRet = srcBuf.readInt32(ref this.iPopValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iWeekScore
            iRet = srcBuf.readInt32(ref this.iWeekScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::iAddTreasure
            iRet = srcBuf.readInt32(ref this.iAddTreasure);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResGift::szName
            int
                szName_size = (int)LENGTH_szName;
            // Replaces the array only when it is shorter than 16 bytes, for example after a caller
            // assigned a shorter one; a longer array is kept.
            if (this.szName.GetLength(0) < szName_size)
            {
                this.szName = new byte[LENGTH_szName];
            }
            // Always requests the full 16-byte width, not the length of the text.
            iRet = srcBuf.readCString(ref this.szName, szName_size);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        // TDR_NO_ERROR only when all twelve reads succeeded; otherwise the code from the read that
        // failed.
        return iRet;
    }

} // public class ResGift : tsf4g_csharp_interface

} // namespace ResTable
