/*
 * Defines versioned binary records for chat messages. A notification holds up to four chat
 * entries, and a message detail holds up to four elements. Each element is a zero-terminated text,
 * a 4-byte face id, or a counted buffer of up to 512 signed bytes. Every record packs itself field
 * by field into a TdrWriteBuf and unpacks from a TdrReadBuf, and nested records recurse with the
 * same cutVer into the same buffer. The byte[] overloads wrap the caller's array and delegate to
 * the buffer overloads. A MsgElement writes its type byte first, and ElementSet uses that byte as
 * a union selector to pick the member that follows.
 */
namespace csproto {
/// <summary>
/// Wire layout is a one-byte count followed by that many ChatMsgInfo records back to back. The
/// array has four slots when built, and unpack resizes it to exactly the count.
/// </summary>
public class CSNotifyReceiveChatMsg : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Only the first bChatMsgCnt entries of astChatMsg are packed. A value above 4 makes both pack
	/// and unpack fail with REFER_SURPASS_COUNT.
	/// </summary>
	public byte bChatMsgCnt; /*receive msg counts*/
	public ChatMsgInfo[] astChatMsg;
	
	public CSNotifyReceiveChatMsg()
	{
		// Four preallocated entries let a caller fill entries in place before packing. Unpack
		// replaces this array rather than reusing it.
		astChatMsg = new ChatMsgInfo[4];
		for (int i = 0; i < 4; ++i)
			astChatMsg[i] = new ChatMsgInfo();
	}
	
	/// <summary>
	/// BASEVERSION and CURRVERSION bound the accepted cutVer. Both are 1 here, so a cutVer of 0 or
	/// above 1 becomes 1 and the CUTVER_TOO_SMALL branch cannot be taken.
	/// </summary>
	public static readonly uint BASEVERSION = 0x00000001;
	public static readonly uint CURRVERSION = 0x00000001;
	
	#region csharp_interface
	
	/// <summary>
	/// Returns no error without touching any field; the defaults come from the constructor.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    /// <summary>
    /// Fails before writing anything when the array is null, empty, or shorter than size. Size is
    /// the byte limit the write buffer is given. On failure, buffer and usedSize keep the caller's
    /// values; on success, usedSize is the number of bytes written.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    /// <summary>
    /// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION. The normalised value is
    /// passed down to every nested entry.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		 ret = destBuf.writeUInt8(this.bChatMsgCnt);
		 if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			return ret;
		 }

		if (this.bChatMsgCnt > 4)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Catches a count raised after unpack has shrunk the array. For example, unpacking a count
		// of 2 leaves two slots, and then setting bChatMsgCnt to 3 fails here.
		if (this.astChatMsg.Length < this.bChatMsgCnt)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.bChatMsgCnt; i++)
		{
			// Each entry writes at destBuf's current position, so entries follow one another with
			// no separator. The first failing entry stops the loop and its error is returned.
			ret = astChatMsg[i].pack(ref destBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		
	    return ret;
    }

	#endregion
    #region unpack

  	/// <summary>
  	/// Unlike pack, usedSize is set even when unpacking fails, and then holds the bytes consumed
  	/// before the failure.
  	/// </summary>
  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is read straight into the field, so a later failure leaves this object partly
		// updated.
		ret = srcBuf.readUInt8(ref this.bChatMsgCnt);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		if (this.bChatMsgCnt > 4)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	    // The array is sized to the wire count. A count of 0 gives an empty array, and a later
	    // pack can use at most that many entries unless astChatMsg is reassigned.
	    this.astChatMsg = new ChatMsgInfo[this.bChatMsgCnt];
	    for (int i = 0; i < this.bChatMsgCnt; i++)
	    {
	        astChatMsg[i] = new ChatMsgInfo();
	    }
	    
		for (int i = 0; i < this.bChatMsgCnt; i++)
		{
	        ret = astChatMsg[i].unpack(ref srcBuf, cutVer);
		    if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    return ret;
		    }
		}

	    return ret;
    }
    #endregion


	#endregion
}

/// <summary>
/// Wire layout is a 4-byte length, then the string bytes, then a zero byte; the length counts the
/// string bytes plus that zero.
/// </summary>
public class TextElement : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Pack writes only the first cstrlen(szContext) bytes of this array, followed by its own zero
	/// byte.
	/// </summary>
	public byte[] szContext; /*text context*/
	public TextElement()
	{
		szContext = new byte[256];
	}
	
	/// <summary>
	/// Version 5 here: cutVer values 1 to 4 fail with CUTVER_TOO_SMALL, while 0 or anything above 5
	/// is treated as 5. The other element types share the same bounds.
	/// </summary>
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;
	/// <summary>
	/// Upper bound on the wire length in unpack. With the terminator counted, that leaves at most
	/// 255 string bytes, matching the limit in pack.
	/// </summary>
	public static readonly uint LENGTH_szContext = 256;
	
	#region csharp_interface
	
	/// <summary>
	/// Nothing to initialise beyond the constructor's 256-byte array.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		//变长字符串写前先保留区域  
		int netLenPos = destBuf.getUsedSize();
		// The 4-byte length slot is reserved at netLenPos before the string goes out, because the
		// length is only known after writing. It is filled in by the positioned writeUInt32 at the
		// end.
		ret = destBuf.reserve(4);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		
		// Measuring from after the reserved slot keeps those 4 length bytes out of netLen.
		int oldUsedSize = destBuf.getUsedSize();
	    int tmpStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContext);
		// A string of 256 or more bytes is rejected. 255 bytes plus the zero byte is the largest
		// length unpack accepts.
		if (tmpStrLen >= 256)
		{
			 return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(this.szContext, tmpStrLen);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

	    // An explicit zero byte follows the string, and unpack requires the last of the netLen
	    // bytes to be that zero.
	    ret = destBuf.writeUInt8((byte)0);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
 
       //写字符串长度  
		int netLen = destBuf.getUsedSize() - oldUsedSize;
		// netLen is the bytes added since the slot was reserved. For example, if writing a 5-byte
		// string advances the buffer by 5, netLen is 5 + 1 = 6, and 6 goes into the reserved slot
		// at netLenPos.
		ret = destBuf.writeUInt32((uint)netLen, netLenPos);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			 return ret;
		}
		
	    return ret;
    }

	#endregion
    #region unpack

  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		// usedSize reflects bytes consumed even on failure, including the 4-byte prefix.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		//先读取实际长度  
		uint netLen = 0;
		// The length prefix is read and checked against the bytes left in srcBuf before any
		// allocation or string read.
		ret = srcBuf.readUInt32(ref netLen);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		if (netLen > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is only replaced when it is too small. A shorter string is read into the
		// existing array, and bytes beyond netLen keep their old contents.
		if (netLen > szContext.GetLength(0))
		{
			// A wire length from 1 up to 256 is accepted; anything larger fails before any string
			// bytes are read.
			if (netLen <= LENGTH_szContext)
			{
				this.szContext = new byte[netLen];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		// A length of 0 is rejected because even an empty string carries its zero byte, so valid
		// lengths start at 1. This test runs after the size check, and a length of 0 never
		// triggers reallocation.
		if (netLen < 1)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


		// Reads netLen bytes, terminator included, into szContext starting at index 0.
		ret = srcBuf.readCString(ref this.szContext, (int)netLen);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

        //检查尾隔符是否为0  
		if (szContext[netLen-1] != 0)
		{
	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}
		//检查实际长度和字符串长度  
		int cstrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContext) + 1;
		// netLen must equal cstrlen(szContext) + 1, so the length cstrlen reports has to end
		// exactly at the last byte read. For netLen 6, cstrlen must return 5; any other value
		// fails with STR_LEN_CONFLICT.
		if (netLen != cstrLen)
		{ 
	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}

	    return ret;
    }
    #endregion


	#endregion
}

/// <summary>
/// Fixed-size record of one 4-byte id, with no count or length prefix.
/// </summary>
public class FaceElement : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public uint dwID;
	public FaceElement()
	{
	}
	
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;

	#region csharp_interface
	
	/// <summary>
	/// No state to set up; the id defaults to 0.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		 // The packed size is exactly 4 bytes for any dwID.
		 ret = destBuf.writeUInt32(this.dwID);
		 if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			return ret;
		 }


	    return ret;
    }

	#endregion
    #region unpack

  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads exactly 4 bytes; a short buffer surfaces as the error from readUInt32.
		ret = srcBuf.readUInt32(ref this.dwID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}

	    return ret;
    }
    #endregion


	#endregion
}

/// <summary>
/// Wire layout is a 2-byte length, then that many signed bytes written one at a time.
/// </summary>
public class BufElement : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Must be at most 512, and no larger than szBuffer.Length, for pack to succeed. Unpack rejects
	/// a wire value above 512.
	/// </summary>
	public ushort wLength; /*length of msg content in buffer*/
	public sbyte[] szBuffer; /*max 512 bytes*/
	public BufElement()
	{
		// Having 512 slots lets a caller fill szBuffer before setting wLength. Unpack replaces the
		// array with one of exactly wLength entries.
		szBuffer = new sbyte[512];
	}
	
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;
	#region csharp_interface
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		 ret = destBuf.writeUInt16(this.wLength);
		 if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			return ret;
		 }

		// Example: a wLength of 600 fails with REFER_SURPASS_COUNT. A wLength of 10 writes
		// szBuffer[0] through szBuffer[9] as ten single bytes.
		if (this.wLength > 512)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Fails when wLength is larger than the array, as after unpacking a shorter buffer and
		// then raising wLength.
		if (this.szBuffer.Length < this.wLength)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.wLength; i++)
		{
			ret = destBuf.writeInt8(szBuffer[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		
	    return ret;
    }

	#endregion
    #region unpack

  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The length is read straight into wLength, so a later failure leaves the new length
		// alongside a partly filled buffer.
		ret = srcBuf.readUInt16(ref this.wLength);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		if (this.wLength > 512)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	    // A wire length of 0 gives an empty array. A short source buffer stops the loop at the
	    // first failed readInt8 and returns its error.
	    this.szBuffer = new sbyte[this.wLength];
		for (int i = 0; i < this.wLength; i++)
		{
		    ret = srcBuf.readInt8(ref this.szBuffer[i]);
		    if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    return ret;
		    }
		}

	    return ret;
    }
    #endregion


	#endregion
}

/// <summary>
/// A union of the three element kinds. Unlike the other records, it takes the selector from its
/// owner on every call, creates the chosen member lazily, and leaves the others null.
/// </summary>
public class ElementSet
{
	/// <summary>
	/// Each member stays null until select is called with its selector. Select never clears a
	/// member, so more than one can be non-null at once.
	/// </summary>
	public TextElement stText;
	public FaceElement stFace;
	public BufElement stBuf;
	public ElementSet()
	{
	}
	
	/// <summary>
	/// Checked again by the selected member against its own constants, which are also 5.
	/// </summary>
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;
	
	#region union_interface
	/// <summary>
	/// Maps selector 1 to stText, 2 to stFace and 3 to stBuf. It creates the member on first use
	/// and returns the same instance afterwards. Any other value, including 0 and negatives,
	/// returns null.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
	    long tmpSel = selector;
		if ((tmpSel >= 1) && (tmpSel <= 3))
		{
			switch (tmpSel - 1)
			{
				case 0:
				    if (null == this.stText)
					{
						this.stText = new TextElement();
					}
					return this.stText;
				case 1:
				    if (null == this.stFace)
					{
						this.stFace = new FaceElement();
					}
					return this.stFace;
				case 2:
				    if (null == this.stBuf)
					{
						this.stBuf = new BufElement();
					}
					return this.stBuf;
				default:
					return null;
			}
		}
		return null;
	}
	/*Construct*/
	public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
	{
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// For a selector outside 1 to 3, nothing is constructed and no error is returned.
		tsf4g_csharp_interface csharpInter = this.select(selector);
		if (csharpInter != null)
		{
		    return csharpInter.construct();
		}
		return ret;
	}
	
     /*pack 函数*/
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
	     // Apart from this buffer check, it wraps the array in the same way as the records' byte[]
	     // pack and forwards the selector.
	     if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(selector, ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    /// <summary>
    /// cutVer is normalised here and then again inside the selected member's pack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface csharpInter = this.select(selector);
		// With a selector outside 1 to 3, nothing is written and no error is returned. In that
		// case the enclosing MsgElement encodes as its type byte alone.
		if (csharpInter != null)
		{
		    return csharpInter.pack(ref destBuf, cutVer);
		}
		return ret;
    }
  
    /*unpack函数*/
  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(selector, ref srcBuf, cutVer);
		// usedSize is set whether or not the unpack succeeded.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	     if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// The member select returns, created if needed, is filled from srcBuf. An unknown selector
		// reads nothing and reports no error.
		tsf4g_csharp_interface csharpInter = this.select(selector);
		if (csharpInter != null)
		{
		    return csharpInter.unpack(ref srcBuf, cutVer);
		}
		return ret;
    }
  
	#endregion

}

/// <summary>
/// Tagged element: a one-byte type, then the union member that type selects.
/// </summary>
public class MsgElement : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	public byte bElementType; /*1: text; 2: face; 3: Buf*/
	/// <summary>
	/// The type byte is passed as the selector, so bElementType must name the member that actually
	/// holds the data.
	/// </summary>
	public ElementSet stElement;
	public MsgElement()
	{
		// Only the union container is created here. Members appear when pack or unpack selects
		// them.
		stElement = new ElementSet();
	}
	
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;
	#region csharp_interface
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		 ret = destBuf.writeUInt8(this.bElementType);
		 if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			return ret;
		 }

		// Select creates a default member if none exists. Packing a type whose member was never
		// filled therefore writes that member's default contents rather than failing.
		long selector = bElementType;
		ret = stElement.pack(selector, ref destBuf, cutVer);
		if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

	    return ret;
    }

	#endregion
    #region unpack

  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The type byte is stored before the union is read, so the member is chosen by the value
		// on the wire.
		ret = srcBuf.readUInt8(ref this.bElementType);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}


		long selector = bElementType;
		ret = stElement.unpack(selector, ref srcBuf, cutVer);
		if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

	    return ret;
    }
    #endregion


	#endregion
}

/// <summary>
/// Wire layout is a one-byte count, then that many MsgElement records in order, each carrying its
/// own type byte.
/// </summary>
public class MsgDetail : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Values above 4 make pack and unpack fail with REFER_SURPASS_COUNT. Only the first
	/// bElementCnt entries of the list are packed.
	/// </summary>
	public byte bElementCnt;
	public MsgElement[] astElementList;
	public MsgDetail()
	{
		// Four ready entries for callers to fill before packing. Unpack replaces the array with
		// one of exactly bElementCnt entries.
		astElementList = new MsgElement[4];
		for (int i = 0; i < 4; ++i)
			astElementList[i] = new MsgElement();
	}
	
	public static readonly uint BASEVERSION = 0x00000005;
	public static readonly uint CURRVERSION = 0x00000005;
	
	#region csharp_interface
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	#region pack
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
	     if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		 {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		 }
		 tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref srcBuf, cutVer);
		//如果成功则改变原buffer  
		 if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			 buffer = srcBuf.getBeginPtr();
			 usedSize = srcBuf.getUsedSize();
		 }
		 return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 if (cutVer == 0 || cutVer > CURRVERSION)
		 {
			 cutVer = CURRVERSION;
		 }
		 if (cutVer < BASEVERSION)
		 {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		 }


		 ret = destBuf.writeUInt8(this.bElementCnt);
		 if ( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		 {
			return ret;
		 }

		if (this.bElementCnt > 4)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Catches a count raised after unpack shrank the list. For example, unpacking a count of 1
		// and then setting bElementCnt to 3 fails here.
		if (this.astElementList.Length < this.bElementCnt)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.bElementCnt; i++)
		{
			// Each element writes its type byte and member at the current position, so elements
			// follow one another with no separator.
			ret = astElementList[i].pack(ref destBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		
	    return ret;
    }

	#endregion
    #region unpack

  	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
	    if(buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	    if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readUInt8(ref this.bElementCnt);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		if (this.bElementCnt > 4)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	    // All entries are allocated before any is read. A failure partway through leaves the later
	    // entries as fresh defaults rather than null.
	    this.astElementList = new MsgElement[this.bElementCnt];
	    for (int i = 0; i < this.bElementCnt; i++)
	    {
	        astElementList[i] = new MsgElement();
	    }
	    
		for (int i = 0; i < this.bElementCnt; i++)
		{
	        // Each element consumes its own type byte and member from the shared srcBuf, so
	        // elements must be read in wire order. The first failure stops the loop.
	        ret = astElementList[i].unpack(ref srcBuf, cutVer);
		    if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    return ret;
		    }
		}

	    return ret;
    }
    #endregion


	#endregion
}
}
