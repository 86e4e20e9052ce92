/*
 * Serializes three small request-parameter records in the TDR binary format.
 * WhisperChatReqExtraParam writes a single UInt64, while RoomChatReqExtraParam and
 * NearbyChatReqExtraParam each write a single byte. Each class has a byte-array pack/unpack that
 * wraps the array in a TdrWriteBuf or TdrReadBuf and forwards to the buffer-based overload. That
 * overload normalizes cutVer and then writes or reads the one field. The buffer overloads let
 * these records be embedded in a larger message that shares the same buffer; the classes share no
 * state.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{
	/// <summary>
	/// Eight bytes on the wire: ullTargetGID as a UInt64.
	/// </summary>
	public class WhisperChatReqExtraParam : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		public UInt64 ullTargetGID;
		public WhisperChatReqExtraParam()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Returns no error and leaves ullTargetGID unchanged.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		/// <summary>
		/// A null or empty array, or a size larger than the array, is rejected before anything is
		/// written. buffer and usedSize are updated only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION (1) before the BASEVERSION
			// check; for example cutVer 3 packs as version 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = destBuf.writeUInt64(this.ullTargetGID);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		/// <summary>
		/// usedSize is set from srcBuf even on failure, so it reports how far reading got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The read goes straight into the field, so a failed read still returns through the
			// error path with the field as the reader left it.
			_ret = srcBuf.readUInt64(ref this.ullTargetGID);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		
	}
	/// <summary>
	/// One byte on the wire. The layout is identical to NearbyChatReqExtraParam, so the bytes alone
	/// do not tell the two records apart; the surrounding message must.
	/// </summary>
	public class RoomChatReqExtraParam : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		public Byte bReserved;
		public RoomChatReqExtraParam()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Returns no error and does not reset bReserved.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		/// <summary>
		/// Same guard and success-only update of buffer and usedSize as the other records.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The single reserved byte is still written, so this record always occupies one byte
			// in the stream.
			_ret = destBuf.writeUInt8(this.bReserved);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		/// <summary>
		/// usedSize is updated whether or not the read succeeded.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = srcBuf.readUInt8(ref this.bReserved);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		
	}
	/// <summary>
	/// One byte on the wire, with the same layout and version handling as RoomChatReqExtraParam.
	/// </summary>
	public class NearbyChatReqExtraParam : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		public Byte bReserved;
		public NearbyChatReqExtraParam()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		/// <summary>
		/// Rejects an invalid array or size; buffer and usedSize change only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Version 0 or any value above 1 is treated as version 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = destBuf.writeUInt8(this.bReserved);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads one byte into bReserved; the value carries no branching here.
			_ret = srcBuf.readUInt8(ref this.bReserved);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		
	}
}
