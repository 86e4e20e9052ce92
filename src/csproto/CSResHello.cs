using tsf4g_tdr_csharp;

namespace csproto
{
	/// <summary>
	/// Represents an empty message with no fields. The byte-array overloads only check the buffer
	/// and report zero bytes used, and the stream overloads do nothing and report success.
	/// </summary>
	public class CSResHello : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// No bytes are written, so usedSize is always 0 for a valid buffer.
			usedSize = 0;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// cutVer is not examined because there is nothing to encode.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			usedSize = 0;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}
