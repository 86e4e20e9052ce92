/*
 * Holds one purchase record (an ID, a 32-byte product ID string, a price and an amount) and
 * converts it to and from bytes in two layouts. pack and unpack use a length-prefixed layout:
 * dwID, a 4-byte size, the string bytes with a terminating zero, then price and amount. pack
 * reserves the size slot first and fills it in once the string is written. load reads a fixed
 * layout instead: dwID, a 32-byte string slot with no size prefix, then price and amount.
 * visualize renders the fields as text, and getSizeInfo returns an error code without reading
 * anything.
 */
using System;
using tsf4g_tdr_csharp;

namespace ResTable
{
public class ResIOSBuyRoken : tsf4g_csharp_interface
{
    public ResIOSBuyRoken()
    {
        // Allocated at 32 bytes; unpack treats the length of this array as the largest size prefix
        // it will accept.
        szProductID = new byte[LENGTH_szProductID];
    }
    public uint dwID;
    public static readonly uint LENGTH_szProductID = 32;
    public byte[] szProductID;
    public uint dwPrice;
    public uint dwAmount;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null or empty array, or a size past the array's end, before a write buffer is
        // built.
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            // buffer and usedSize are replaced only on success; after a failure the caller keeps
            // its original values.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        // Unlike load, pack does not call disableEndian; cutVer is clamped the same way and ends
        // at 1 for any input.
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
            // ResIOSBuyRoken::dwID
            ret = destBuf.writeUInt32(this.dwID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // Remembers where the 4-byte size slot starts, so it can be filled in once the
            // string's length is known.
            int dwIDpackInfo;
            dwIDpackInfo = destBuf.getUsedSize();
            // Reserves the slot without its final value; the string bytes are written after it.
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // size info of ResIOSBuyRoken::szProductID
            int dwPackIDOldUsedSize = destBuf.getUsedSize();

			// ResIOSBuyRoken::szProductID
			int szProductID_StrLen = TdrTypeUtil.cstrlen(this.szProductID);
			// The limit is one below the slot width so the terminating zero still fits: a
			// 31-character ID packs as 32 bytes, while 32 or more returns the error directly
			// instead of breaking.
			if (szProductID_StrLen >= LENGTH_szProductID)	
			{	
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;	
			}
			// Writes only the text bytes up to the first zero; the terminator is added separately
			// just below.
			ret = destBuf.writeCString(this.szProductID, szProductID_StrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				break;
			}
			ret = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				break;
			}

            UInt32 dwIDpackInfoValue;
            // The size counts the text plus its terminator, measured from just after the slot; for
            // a three-character ID it is 3 + 1 = 4.
            dwIDpackInfoValue = (UInt32)( destBuf.getUsedSize() - dwPackIDOldUsedSize );
            // Overwrites the reserved slot at its saved position instead of appending.
            ret = destBuf.writeUInt32(dwIDpackInfoValue, dwIDpackInfo);

            // After the slot is filled in, price and amount are appended directly after the
            // string, so their offsets depend on the ID's length.
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::dwPrice
            ret = destBuf.writeUInt32(this.dwPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::dwAmount
            ret = destBuf.writeUInt32(this.dwAmount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }
	    } while (false);

	    return ret; 
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Same parameter check as pack; on rejection, usedSize is not written.
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        // Set whatever the result, giving the bytes consumed before any failure.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	    
        // unpack also does not call disableEndian; the version clamp leaves cutVer at 1.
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
            // ResIOSBuyRoken::dwID
            ret = srcBuf.readUInt32(ref this.dwID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // size info of ResIOSBuyRoken::szProductID
            UInt32 dwIDpackInfoValue = 0;
            // Reads the 4-byte size that pack filled in; it includes the terminating zero.
            ret = srcBuf.readUInt32(ref dwIDpackInfoValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                break;
            }

	        // The declared size must fit in what is left of the buffer, so a truncated record
	        // fails here instead of partway through the string.
	        if ( dwIDpackInfoValue > srcBuf.getLeftSize() )
	        {
                ret = TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                break;
	        }

			// ResIOSBuyRoken::szProductID
			if (dwIDpackInfoValue > this.szProductID.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;	
			}
			// Together with the check just above, this keeps the size between 1 and the array
			// length (32 with the default array); a size of zero cannot even hold the terminator.
			// Both checks return directly, bypassing the break.
			if (1 > dwIDpackInfoValue)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Reads exactly the declared number of bytes into szProductID.
			ret = srcBuf.readCString(ref this.szProductID, (int)dwIDpackInfoValue);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				break;
			}

			// The last byte read must be the terminator.
			if (this.szProductID[dwIDpackInfoValue - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The text must end exactly at that terminator: for a size of 4, the bytes a,b,c,0
			// give 3 + 1 = 4 and pass, while a,0,c,0 give 1 + 1 = 2 and fail as a conflict.
			int szProductID_ValidLen = TdrTypeUtil.cstrlen(this.szProductID) + 1;
			if (dwIDpackInfoValue != szProductID_ValidLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

            // ResIOSBuyRoken::dwPrice
            ret = srcBuf.readUInt32(ref this.dwPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::dwAmount
            ret = srcBuf.readUInt32(ref this.dwAmount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }


        } while (false);

        return ret; 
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
        // load, unlike pack and unpack, calls disableEndian before reading.
        srcBuf.disableEndian();

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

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
            // ResIOSBuyRoken::dwID
            iRet = srcBuf.readUInt32(ref this.dwID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResIOSBuyRoken::szProductID
            int
                szProductID_size = (int)LENGTH_szProductID;
            // Reads the fixed 32-byte slot; in this layout no size prefix comes before it.
            iRet = srcBuf.readCString(ref this.szProductID, szProductID_size);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResIOSBuyRoken::dwPrice
            iRet = srcBuf.readUInt32(ref this.dwPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }

            // ResIOSBuyRoken::dwAmount
            iRet = srcBuf.readUInt32(ref this.dwAmount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                break;
            }
        } while (false);

        return iRet;
    }

    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
        // A fresh TdrVisualBuf collects the text, and its content is copied into buffer even if a
        // field fails to print.
        TdrVisualBuf destBuf = new TdrVisualBuf();

        TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }

    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

	    // Each field is printed with a bracketed label and the given indent and separator;
	    // integers use the {0:d} format.
	    do 
        {
            // ResIOSBuyRoken::dwID
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwID]", "{0:d}", this.dwID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::szProductID
            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szProductID]", this.szProductID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::dwPrice
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwPrice]", "{0:d}", this.dwPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }

            // ResIOSBuyRoken::dwAmount
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwAmount]", "{0:d}", this.dwAmount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
            {
                break;
            }
        } while (false);

	    // The first failed print stops the rest, and its code is returned.
	    return ret; 
    }


	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
	{
		// Checks the array like the other wrappers, but the result never depends on its contents,
		// because the buffer overload below does not read.
		if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	
		TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
		
		return iRet;
	}
	
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
	{
	
		// Returns this error for every input and never writes sizeInfo, so callers of either
		// overload get no size from this type.
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}

} // public class ResIOSBuyRoken : tsf4g_csharp_interface

} // namespace ResTable
