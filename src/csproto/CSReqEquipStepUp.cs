/*
 * Moves a two-field message, the signed 32-bit iEquipID followed by the unsigned 16-bit wIndex,
 * between memory and the tsf4g TDR buffers. The array overloads guard the caller's input and
 * translate between a byte array and a TDR buffer. The buffer overloads apply the cut-version rule
 * and transfer the fields. Each step checks the buffer's return code and stops at the first
 * failure, so a later field is never transferred after an earlier one fails.
 */
using System;

namespace csproto
{
	public class CSReqEquipStepUp : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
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
		/// Validation here is limited to null, zero-length and oversized __size, so other arguments
		/// go straight to the buffer overload.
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
				// Both outputs are updated together and only on success, so __buffer and
				// __usedsize stay consistent with each other.
				__buffer = __destBuf.getBeginPtr();
				__usedsize = __destBuf.getUsedSize();
			}

			return __pack_result;
		}

		public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf __destBuf,uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Example: a cut version of 0 or 2 resolves to CURRVERSION, which is 1. The
			// BASEVERSION comparison that follows then sees 1.
			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			// iEquipID is written as a signed 32-bit value ahead of wIndex, and unpack reads it
			// back first.
			__pack_result = __destBuf.writeInt32((Int32)iEquipID);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

			__pack_result = __destBuf.writeUInt16((UInt16)wIndex);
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

			// __usedsize reflects the read buffer after the attempt, including after a failed
			// read.
			__usedsize = __srcBuf.getUsedSize();

			return __unpack_result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf __srcBuf, uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			__unpack_result = __srcBuf.readInt32(ref iEquipID);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

			// wIndex is read only after iEquipID succeeds. If this read fails, iEquipID already
			// carries the new value.
			__unpack_result = __srcBuf.readUInt16(ref wIndex);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

 
			return __unpack_result;
		}

		#endregion

        #region public members
		public Int32 iEquipID;
		/// <summary>
		/// This is an unsigned 16-bit value, range 0 to 65535; larger indexes cannot be expressed
		/// in this field.
		/// </summary>
		public UInt16 wIndex;
        #endregion
	};

}
