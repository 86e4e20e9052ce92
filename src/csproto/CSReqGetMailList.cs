/*
 * Serializes and parses a two-field message with the tsf4g TDR buffers: a signed 8-bit chMailType
 * followed by an unsigned 16-bit wOffset. The byte-array entry points check the array and bound
 * the buffer by __size. The buffer entry points settle the cut version and then write or read the
 * fields in declaration order. Pack and unpack must keep the same field order, because the two
 * sides rely only on sequence to match values.
 */
using System;

namespace csproto
{
	public class CSReqGetMailList : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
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
		/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when __size
		/// exceeds the array. Otherwise the array is wrapped and passed on.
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
				// The caller's outputs change only after a successful pack; a failed pack returns
				// its error and leaves them as they were.
				__buffer = __destBuf.getBeginPtr();
				__usedsize = __destBuf.getUsedSize();
			}

			return __pack_result;
		}

		public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf __destBuf,uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Requests for version 0 or any version above 1 are served as version 1, the only
			// version both constants allow.
			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			// chMailType comes first as a single signed byte. If it cannot be written, wOffset is
			// not attempted.
			__pack_result = __destBuf.writeInt8((sbyte)chMailType);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

			// wOffset follows as an unsigned 16-bit value, so offsets run from 0 to 65535.
			__pack_result = __destBuf.writeUInt16((UInt16)wOffset);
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

			// Whatever the outcome of the nested unpack, the read buffer's used size is reported.
			__usedsize = __srcBuf.getUsedSize();

			return __unpack_result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf __srcBuf, uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			__unpack_result = __srcBuf.readInt8(ref chMailType);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

			// If this read fails, chMailType has already been overwritten by the decoded byte.
			__unpack_result = __srcBuf.readUInt16(ref wOffset);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

 
			return __unpack_result;
		}

		#endregion

        #region public members
		/// <summary>
		/// A signed byte, range −128 to 127, written and read with writeInt8 and readInt8.
		/// </summary>
		public sbyte chMailType;
		public UInt16 wOffset;
        #endregion
	};

}
