/*
 * Eight small message classes, split into requests and responses, each carrying a few fixed-width
 * integer fields that are packed into and unpacked from a TDR byte stream. Every class works in
 * two layers: the byte-array overloads check the raw buffer, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and hand off to the buffer overloads. The buffer overloads first settle the cut
 * version and then write or read each field in declaration order. Every response class begins with
 * a uint dwResult ahead of its echoed fields. The stream carries no field tags or lengths, so
 * sender and receiver must keep field order and widths identical.
 */
using UnityEngine;


namespace csproto
{
    /// <summary>
    /// Request with one field. Packed, it takes 8 bytes: the 64-bit song identifier and nothing
    /// else.
    /// </summary>
    public class CSReqSetLeadingSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  /// <summary>
	  /// Written with writeUInt64 and read back with readUInt64, so the whole 64-bit range passes
	  /// through unchanged.
	  /// </summary>
	  public ulong ullSongGID;
	  public CSReqSetLeadingSong()
	  {
	  }
	  /// <summary>
	  /// Both versions are 1, so after clamping every accepted cut version is 1. No field in this
	  /// file depends on the version.
	  /// </summary>
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  /// <summary>
	  /// Sets nothing and always returns TDR_NO_ERROR, so the fields stay at their C# defaults of
	  /// zero until assigned or unpacked.
	  /// </summary>
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  /// <summary>
	  /// Byte-array entry point. On success it reports in usedSize how many bytes the field writes
	  /// took, counted from the start of the buffer.
	  /// </summary>
	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		// Rejects a null array, an empty array, or a size larger than the array. A size of zero on
		// a non-empty array passes this check and is left to the write buffer to refuse.
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  // Only the first size bytes are offered to the writer, so a size smaller than the packed
		  // length makes the field write fail.
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		// buffer and usedSize are updated only on success, so after a failure the caller's
		// usedSize still holds whatever it held before the call.
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  /// <summary>
	  /// Overload that callers use when they already hold a write buffer, for example to put
	  /// several messages one after another into the same buffer.
	  /// </summary>
	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A cut version of 0 means "current". Any value above CURRVERSION is pulled down to it.
		// With CURRVERSION at 1, inputs 0, 1 and 7 all become 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		// Because the clamp has already made cutVer at least CURRVERSION, and BASEVERSION equals
		// CURRVERSION, this branch cannot be taken while both stay at 1.
		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Any failure from the writer, such as too little room left, is passed straight back to
		// the caller.
		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  /// <summary>
	  /// Decoding counterpart of the byte-array pack. It fills this object's fields in place rather
	  /// than returning a new one.
	  /// </summary>
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// Unlike pack, usedSize is set even when decoding fails, so it tells the caller how far
		// the reader got before stopping.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  /// <summary>
	  /// A buffer shorter than 8 bytes makes readUInt64 fail, and that error is returned as is.
	  /// </summary>
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Reads straight into the public field, so a reused instance has its earlier value
		// replaced once this read succeeds.
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Response to the request above. Its 12-byte layout is a 4-byte dwResult followed by the
	/// 8-byte song identifier.
	/// </summary>
	public class CSResSetLeadingSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  /// <summary>
	  /// Always the first field in the stream. A receiver that reads this field with a different
	  /// width misplaces every field after it.
	  /// </summary>
	  public uint dwResult;
	  public ulong ullSongGID;
	  public CSResSetLeadingSong()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  // The caller's array reference is replaced with whatever getBeginPtr returns, so callers
		  // should use the returned reference, not one they kept from before the call.
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Same rule as the other classes: 0 and anything above 1 are both treated as 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Writing dwResult before ullSongGID is the wire contract. The unpack below reads the two
		// fields in the same order.
		ret = destBuf.writeUInt32(this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		// Starts at offset 4, directly after the 32-bit result. The stream holds no padding
		// between fields.
		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// After a failed read, usedSize can be 4 when dwResult was read and the identifier was cut
		// short.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// With fewer than 4 bytes available this read fails, and ullSongGID keeps its previous
		// value.
		ret = srcBuf.readUInt32(ref    this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		// When this read fails, dwResult already holds the newly read value, so the object is left
		// half updated.
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Layout is the same as the set request: a single 8-byte identifier. The two types are told
	/// apart only by whatever frames them outside this file.
	/// </summary>
	public class CSReqDelLeadingSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  public ulong ullSongGID;
	  public CSReqDelLeadingSong()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Clamp to CURRVERSION. For example, a cutVer of 3 is treated as 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The only field written, so a successful pack reports usedSize equal to 8.
		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// Reports the bytes consumed whether or not decoding succeeded.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Overwrites ullSongGID in place. An instance reused across messages keeps no history.
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Response with a 12-byte layout: a 4-byte result followed by the 8-byte identifier, the same
	/// shape as the set response.
	/// </summary>
	public class CSResDelLeadingSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  public uint dwResult;
	  public ulong ullSongGID;
	  public CSResDelLeadingSong()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Result first, followed by the identifier. Changing this order breaks decoding by any
		// peer that uses the current layout.
		ret = destBuf.writeUInt32(this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// usedSize comes from the reader's position, so on success it equals 12.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Fields are decoded in the same order pack wrote them. Each read fails fast and skips the
		// fields after it.
		ret = srcBuf.readUInt32(ref    this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Request whose whole body is one byte, so a successful pack reports usedSize equal to 1.
	/// </summary>
	public class CSReqExpandLeadingSongLimit : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  /// <summary>
	  /// Written with writeUInt8 and read with readUInt8, which covers values 0 to 255.
	  /// </summary>
	  public byte bTest;
	  public CSReqExpandLeadingSongLimit()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A buffer with a size of at least 1 is enough for this write to succeed.
		ret = destBuf.writeUInt8(this.bTest);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// A one-byte read. An empty slice never reaches it because the byte-array overload rejects
		// empty arrays first.
		ret = srcBuf.readUInt8(ref    this.bTest);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Response with a 6-byte layout: a 4-byte dwResult followed by a 2-byte unsigned limit.
	/// </summary>
	public class CSResExpandLeadingSongLimit : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  public uint dwResult;
	  /// <summary>
	  /// A 16-bit unsigned value, so it ranges from 0 to 65535. It is written at offset 4, right
	  /// after the result.
	  /// </summary>
	  public ushort wLeadingLimit;
	  public CSResExpandLeadingSongLimit()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Result first, then the limit. The total is 6 bytes with nothing added for alignment.
		ret = destBuf.writeUInt32(this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		ret = destBuf.writeUInt16(this.wLeadingLimit);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// On success usedSize is 6. If the limit could not be read it is 4, with dwResult already
		// updated.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt32(ref    this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		// Must use readUInt16 to match writeUInt16 above. Reading it as 32 bits would shift or
		// overrun the stream.
		ret = srcBuf.readUInt16(ref    this.wLeadingLimit);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Request carrying an identifier and a signed type code, 12 bytes in all: 8 for the
	/// identifier, then 4 for the type.
	/// </summary>
	public class CSReqLikeSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  public ulong ullSongGID;
	  /// <summary>
	  /// Signed 32-bit value, so negative codes survive the round trip because both sides use the
	  /// Int32 calls.
	  /// </summary>
	  public int iLikeType;
	  public CSReqLikeSong()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		// The type is written after the identifier at offset 8, so the order of these two writes
		// is part of the wire format.
		ret = destBuf.writeInt32(this.iLikeType);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		// If the stream ends after the identifier, this read fails while ullSongGID has already
		// been replaced.
		ret = srcBuf.readInt32(ref    this.iLikeType);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
	/// <summary>
	/// Response holding the result, the identifier and the type code, 16 bytes in all: 4, 8 and 4
	/// bytes at offsets 0, 4 and 12.
	/// </summary>
	public class CSResLikeSong : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
{
	  public uint dwResult;
	  public ulong ullSongGID;
	  public int iLikeType;
	  public CSResLikeSong()
	  {
	  }
	  public static readonly uint BASEVERSION = 1;
	  public static readonly uint CURRVERSION = 1;
	  public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	  {
		 tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  buffer = destBuf.getBeginPtr();
		  usedSize = destBuf.getUsedSize();
		}

		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The result leads, as in every other response here, so a receiver can decode the result
		// first.
		ret = destBuf.writeUInt32(this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		ret = destBuf.writeUInt64(this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}

		// The last field, at offset 12. A successful pack reports usedSize equal to 16.
		ret = destBuf.writeInt32(this.iLikeType);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
		  return ret;
		}
		return ret;
	  }
	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	  {
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		  tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref  buffer, size);
		  tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref  srcBuf, cutVer);
		// usedSize reflects progress even on failure, for example 12 when only the type code was
		// missing.
		usedSize = srcBuf.getUsedSize();
		return ret;
	  }

	  public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	  {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
		  cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{		  
		  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readUInt32(ref    this.dwResult);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		ret = srcBuf.readUInt64(ref    this.ullSongGID);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		// Last read. Earlier failures return before reaching it, so on any error iLikeType keeps
		// its old value.
		ret = srcBuf.readInt32(ref    this.iLikeType);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{			
		  return ret;
		}
		return ret;
	  }
	}
}
