/*
 * Reads one equipment record from a byte buffer into public fields, in declaration order: ID,
 * avatar, a one-byte gender, two type ints, a 32-byte name, charm and pricing ints, levels, a
 * 60-byte description, the property type, a 60-byte property description, the property value and
 * the max duration. The array overload checks the bytes, wraps them in a TdrReadBuf and hands them
 * to the buffer overload. That overload clamps the version, then reads field by field and stops at
 * the first read that fails. Fields read before a failure keep their new values, and later ones
 * keep their old ones.
 */
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResEquip : tsf4g_csharp_interface
{
    public ResEquip()
    {
        // The three text fields start at their fixed widths (32, 60 and 60 bytes), so load
        // normally fills these arrays instead of allocating new ones.
        szName = new byte[LENGTH_szName];
		szDescription = new byte[LENGTH_szDescription];
		szPropertyDesc = new byte[LENGTH_szPropertyDesc];
    }
    public int iEquipID;
    public int iAvatarID;
    /// <summary>
    /// Stored and read as one unsigned byte, unlike the 32-bit fields around it.
    /// </summary>
    public byte bGender;
    public int iFirstType;
    public int iSecondType;
    public static readonly uint LENGTH_szName = 32;
    public byte[] szName;
    public int iCharm;
    public int iMoneyType;
    public int iSevenDayPrice;
    public int iThirtyDayPrice;
    public int iAllDayPrice;
    public int iLevel;
    public int iVipLevel;
    public static readonly uint LENGTH_szDescription = 60;
    public byte[] szDescription;
    public int iPropertyType;
    public static readonly uint LENGTH_szPropertyDesc = 60;
    public byte[] szPropertyDesc;
    public int iPropertyValue;
    public int iMaxDurDay;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// Does no setup, touches no field and always reports success.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null or empty array, or a size larger than the array, before any parsing, and
        // leaves usedSize as the caller passed it.
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        // usedSize is set whether or not the load succeeded, so after a failure it tells how far
        // reading got.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Called before the version check, so the buffer setting changes even when the method then
        // returns an error.
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // A cutVer of 0 or above CURRVERSION means the current version; with both version
        // constants at 1, every input ends up as 1 (0→1, 7→1, 1→1).
        if (cutVer == 0 || CURRVERSION < cutVer)		
	    {
            cutVer = CURRVERSION;
	    }

        // Can only fire for a cutVer that is at most CURRVERSION but below BASEVERSION; with both
        // constants at 1, no input reaches it.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The do/while(false) runs once, and each break skips the remaining reads and falls
        // through to return the failing code.
        do 
        {
            // ResEquip::iEquipID
            iRet = srcBuf.readInt32(ref this.iEquipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iAvatarID
            iRet = srcBuf.readInt32(ref this.iAvatarID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::bGender
            iRet = srcBuf.readUInt8(ref this.bGender);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iFirstType
            iRet = srcBuf.readInt32(ref this.iFirstType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iSecondType
            iRet = srcBuf.readInt32(ref this.iSecondType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::szName
            int
                szName_size = (int)LENGTH_szName;
            // The array is only ever grown: a shorter array assigned by a caller is replaced with
            // a fresh 32-byte one, while a longer one is kept as is.
            if (this.szName.GetLength(0) < szName_size)
            {
                this.szName = new byte[LENGTH_szName];
            }
            // Asks for exactly LENGTH_szName bytes for the name, whatever the length of the text.
            iRet = srcBuf.readCString(ref this.szName, szName_size);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iCharm
            iRet = srcBuf.readInt32(ref this.iCharm);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iMoneyType
            iRet = srcBuf.readInt32(ref this.iMoneyType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iSevenDayPrice
            iRet = srcBuf.readInt32(ref this.iSevenDayPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iThirtyDayPrice
            iRet = srcBuf.readInt32(ref this.iThirtyDayPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iAllDayPrice
            iRet = srcBuf.readInt32(ref this.iAllDayPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iLevel
            iRet = srcBuf.readInt32(ref this.iLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iVipLevel
            iRet = srcBuf.readInt32(ref this.iVipLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::szDescription
            int
                szDescription_size = (int)LENGTH_szDescription;
            // Same grow-only rule as szName, at 60 bytes.
            if (this.szDescription.GetLength(0) < szDescription_size)
            {
                this.szDescription = new byte[LENGTH_szDescription];
            }
            iRet = srcBuf.readCString(ref this.szDescription, szDescription_size);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iPropertyType
            iRet = srcBuf.readInt32(ref this.iPropertyType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::szPropertyDesc
            int
                szPropertyDesc_size = (int)LENGTH_szPropertyDesc;
            // Same grow-only rule at 60 bytes; this text sits between iPropertyType and
            // iPropertyValue in the layout.
            if (this.szPropertyDesc.GetLength(0) < szPropertyDesc_size)
            {
                this.szPropertyDesc = new byte[LENGTH_szPropertyDesc];
            }
            iRet = srcBuf.readCString(ref this.szPropertyDesc, szPropertyDesc_size);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iPropertyValue
            iRet = srcBuf.readInt32(ref this.iPropertyValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResEquip::iMaxDurDay
            iRet = srcBuf.readInt32(ref this.iMaxDurDay);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        // TDR_NO_ERROR only if all 18 reads succeeded; otherwise the code from the read that
        // failed.
        return iRet;
    }

} // public class ResEquip : tsf4g_csharp_interface

} // namespace ResTable
