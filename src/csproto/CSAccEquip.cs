/*
 * Converts a single unsigned 32-bit field, dwEquipID, to and from the tsf4g TDR wire buffers. The
 * byte-array overloads of pack and unpack check the caller's array and wrap it in a write or read
 * buffer limited to __size. They then hand off to the buffer overloads, which normalize the cut
 * version and transfer the field. The public field is the only state the two directions share, so
 * it must be set before pack, and unpack overwrites it.
 */
using System;

namespace csproto
{
	public class CSAccEquip : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{

		/// <summary>
		/// Together with CURRVERSION this bounds the accepted cut version; with both at 1, every
		/// encoding is done at version 1.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;

		#region c# interface auto generate 
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __pack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return __pack_result;
		}

		/// <summary>
		/// The caller's __buffer and __usedsize are replaced only when packing succeeds; after any
		/// error they keep their previous values.
		/// </summary>
		public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] __buffer, int __size,ref int __usedsize,uint __cutver)
		{

              if (__buffer == null || __buffer.GetLength(0) == 0 
			|| __size > __buffer.GetLength(0))
		      {
			  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		      }

			// The limit given to the write buffer is __size, not the array length, so a smaller
			// __size shrinks the usable space.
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

			// A cut version of 0 means current, and anything above CURRVERSION is lowered to it: 0
			// becomes 1, and 5 becomes 1.
			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			__pack_result = __destBuf.writeUInt32((UInt32)dwEquipID);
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

			// This is set from the read buffer even when the nested unpack failed, unlike pack,
			// which reports only on success.
			__usedsize = __srcBuf.getUsedSize();

			return __unpack_result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf __srcBuf, uint __cutver)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __unpack_result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if(__cutver == 0 || __cutver > CURRVERSION) {__cutver = CURRVERSION;}

			if(__cutver < BASEVERSION) {return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}

			__unpack_result = __srcBuf.readUInt32(ref dwEquipID);
			if(__unpack_result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __unpack_result;
			}

 
			return __unpack_result;
		}

		#endregion

        #region public members
		/// <summary>
		/// This is the whole encoded body, written and read as one unsigned 32-bit value.
		/// </summary>
		public UInt32 dwEquipID;
        #endregion
	};

}
