/*
 * Serializes a message made of the unsigned 16-bit wCount and the unsigned 32-bit dwGiftID with
 * the tsf4g TDR buffers, and deserializes it again. Its layout matches CSAccItem: the count comes
 * first, then the identifier. The array overloads validate input and report the used size. The
 * buffer overloads normalize the cut version and then move each field in declaration order,
 * stopping at the first error from the buffer.
 */
using System;

namespace csproto
{
	public class CSAccPresent : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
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
		/// The input checks cover a null array, an empty array and a __size beyond the array's
		/// length. Each of these returns TDR_ERR_INVALID_BUFFER_PARAMETER without building a
		/// buffer.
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

			// __usedsize is filled only on success, so after a failed pack the caller's previous
			// value remains.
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

			// The cut version is clamped into the supported range: 0 and values above CURRVERSION
			// both resolve to CURRVERSION, which is 1 here.
			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			// The write order, wCount then dwGiftID, defines the encoded layout; unpack reads in
			// the same order, and reordering either side desynchronizes them.
			__pack_result = __destBuf.writeUInt16((UInt16)wCount);
			if(__pack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __pack_result;
			}

			__pack_result = __destBuf.writeUInt32((UInt32)dwGiftID);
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

			// This is assigned whatever the nested unpack returned, so a partial decode still
			// reports the read buffer's used size.
			__usedsize = __srcBuf.getUsedSize();

			return __unpack_result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf __srcBuf, uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			__unpack_result = __srcBuf.readUInt16(ref wCount);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

			// If the read of dwGiftID fails, wCount already holds the freshly read value while the
			// error is returned.
			__unpack_result = __srcBuf.readUInt32(ref dwGiftID);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

 
			return __unpack_result;
		}

		#endregion

        #region public members
		/// <summary>
		/// This is encoded as an unsigned 16-bit value, range 0 to 65535.
		/// </summary>
		public UInt16 wCount;
		/// <summary>
		/// This is encoded as an unsigned 32-bit value directly after wCount.
		/// </summary>
		public UInt32 dwGiftID;
        #endregion
	};

}
