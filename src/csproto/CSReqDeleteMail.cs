/*
 * Encodes and decodes a three-field message: an unsigned byte bDeviceType, a signed byte
 * chMailType and a signed 32-bit iMailIndex, in that order. The array-based pack and unpack
 * validate the caller's array, wrap it in a TDR buffer bounded by __size and delegate to the
 * buffer-based overloads. Those overloads resolve the cut version and then transfer the fields one
 * by one, returning the first non-success code from the buffer.
 */
using System;

namespace csproto
{
	public class CSReqDeleteMail : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{

		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;

		#region c# interface auto generate 
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return __pack_result;
		}

		/// <summary>
		/// After the array checks pass, the work happens in the buffer overload. Only on
		/// TDR_NO_ERROR does this method update the caller's array reference and used size.
		/// </summary>
		public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] __buffer, int __size,ref int __usedsize,uint __cutver)
		{

              if (__buffer == null || __buffer.GetLength(0) == 0 
			|| __size > __buffer.GetLength(0))
		      {
			  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		      }

			tsf4g_tdr_csharp.TdrWriteBuf __destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref __buffer, __size);

			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = 
				pack(ref __destBuf, __cutver);

			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == __pack_result)
			{
				__buffer = __destBuf.getBeginPtr();
				__usedsize = __destBuf.getUsedSize();
			}

			return __pack_result;
		}

		public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf __destBuf,uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// The version check runs before any field is touched. Because the version constants
			// are both 1, a requested cut version of 0 or 9 is treated as 1.
			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			// bDeviceType is written first as one unsigned byte, so values 0 to 255 survive the
			// round trip unchanged.
			__pack_result = __destBuf.writeUInt8((byte)bDeviceType);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

			// chMailType is written as one signed byte, range −128 to 127. It is the middle field,
			// so it is skipped if bDeviceType fails to write.
			__pack_result = __destBuf.writeInt8((sbyte)chMailType);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

			// iMailIndex closes the message as a signed 32-bit value; a negative index is encoded
			// as is, with no range check here.
			__pack_result = __destBuf.writeInt32((Int32)iMailIndex);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

 
			return __pack_result;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] __buffer, int __size,ref int __usedsize,uint __cutver)
		{
              if (__buffer == null || __buffer.GetLength(0) == 0 
			|| __size > __buffer.GetLength(0))
		      {
			  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		      }

			tsf4g_tdr_csharp.TdrReadBuf __srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref __buffer, __size);

			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = 
				unpack(ref __srcBuf, __cutver);

			// The used size is copied back whether the decode succeeded or not, letting the caller
			// compare it with __size.
			__usedsize = __srcBuf.getUsedSize();

			return __unpack_result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf __srcBuf, uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			// The reads mirror the writes in pack exactly; changing the order on only one side
			// would misread every field after the change.
			__unpack_result = __srcBuf.readUInt8(ref bDeviceType);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

			__unpack_result = __srcBuf.readInt8(ref chMailType);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

			// When this read fails, bDeviceType and chMailType have already been replaced by the
			// newly decoded values.
			__unpack_result = __srcBuf.readInt32(ref iMailIndex);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

 
			return __unpack_result;
		}

		#endregion

        #region public members
		public byte bDeviceType;
		public sbyte chMailType;
		/// <summary>
		/// This is a signed 32-bit field, so any Int32 value, including negatives, is carried.
		/// </summary>
		public Int32 iMailIndex;
        #endregion
	};

}
