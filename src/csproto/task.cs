/*
 * Defines task message bodies in the csproto namespace, and disables warning CS1591 so the public
 * members need no XML doc comments. Each class converts its public fields to and from bytes
 * through the tsf4g TDR buffers. Each byte-array pack or unpack checks the array, wraps it in a
 * TdrWriteBuf or TdrReadBuf, and calls the buffer overload. That overload clamps the cut version,
 * then writes or reads the fields in declaration order, stopping at the first error. The refresh,
 * draw and trigger Res classes add a one-byte count that decides whether a nested CSTaskData
 * follows.
 */
#pragma warning disable 1591

namespace csproto
{
using tsf4g_tdr_csharp;

/// <summary>
/// Wire layout is iResult, then bTaskDataCnt, then stTaskData only when that count is exactly 1.
/// pack and unpack must keep this same order, or bytes written by one will be misread by the other.
/// </summary>
public class CSResRefreshAwardTask:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSResRefreshAwardTask ()
{
// stTaskData is created once here so pack and unpack can call its methods when the count is 1.
// Neither construct nor unpack creates a fresh one, so a reused instance carries its old task data
// forward.
stTaskData = new CSTaskData();
}
	/// <summary>
	/// The two versions bound the cut version. A request above CURRVERSION is lowered to it, and
	/// one below BASEVERSION is rejected. With both at 1, every accepted call encodes version 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Resets no field and only reports TDR_NO_ERROR, so values set before the call survive it.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// size is handed to the TdrWriteBuf as its limit. buffer and usedSize are changed only when
	/// packing succeeds, so after an error the caller's usedSize keeps whatever it held before.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null array, an empty array and a size larger than the array. A smaller size
		// passes, for example size 16 on a 64-byte array.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The caller's reference is reassigned to the writer's begin pointer, so it follows
			// whichever array the writer reports as holding the output.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// Writes into a caller-supplied TdrWriteBuf. The nested stTaskData is written through a method
	/// with this same signature.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or, say, 7 both become 1, while 1 is kept. A caller can therefore pass 0
		// to mean "the current version".
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		// Rejects any cut version that, after clamping, is still below BASEVERSION.
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// The result code comes first. On any write error the method returns at once, so later
		// fields are not written.
		iRet =  destBuf.writeInt32(this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  destBuf.writeUInt8(this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// Only a count of exactly 1 writes the nested data. A count of 0, or any value from 2 to
		// 255, ends the output right after the count byte.
		if (this.bTaskDataCnt == 1) {
			iRet = this.stTaskData.pack (ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}


	/// <summary>
	/// Unlike pack, this sets usedSize whether or not reading succeeded, so after a failure the
	/// caller still gets the reader's used count. buffer itself is never reassigned here.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	/// <summary>
	/// Fields are overwritten in place as they are read. If a read fails partway, earlier fields
	/// already hold new values and later ones keep their old ones.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet =  srcBuf.readInt32(ref this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// The count is read before any task data, because it alone decides whether stTaskData is
		// read.
		iRet =  srcBuf.readUInt8(ref this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// When the count is not 1, stTaskData is left untouched, so it may still hold data from an
		// earlier unpack or assignment.
		if (this.bTaskDataCnt == 1) {
			iRet = this.stTaskData.unpack (ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Signed 32-bit code, always the first field on the wire.
	/// </summary>
	public int iResult;
	/// <summary>
	/// Controls whether stTaskData is written or read. Only the value 1 includes it.
	/// </summary>
	public byte bTaskDataCnt;
	/// <summary>
	/// Filled or emitted only when bTaskDataCnt is 1. It is otherwise ignored by pack and unpack.
	/// </summary>
	public CSTaskData stTaskData;

};
}



namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Carries two Int32 fields, iTaskID then iTaskType, with no count and no nested structure. The
/// constructor has nothing to allocate.
/// </summary>
public class CSReqDrawTaskAward:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSReqDrawTaskAward ()
{
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// iTaskID is written before iTaskType. Swapping the two writes without swapping the reads
		// would exchange their values at the reader.
		iRet =  destBuf.writeInt32(this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  destBuf.writeInt32(this.iTaskType);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		// usedSize is updated even when unpack returns an error.
		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// Reads mirror the write order exactly: iTaskID first, then iTaskType.
		iRet =  srcBuf.readInt32(ref this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  srcBuf.readInt32(ref this.iTaskType);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public int iTaskID;
	public int iTaskType;

};
}


namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Same layout and count rule as CSResRefreshAwardTask: result code, one-byte count, then task data
/// only when the count is 1.
/// </summary>
public class CSResDrawTaskAward:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSResDrawTaskAward ()
{
// Allocated so the count-1 branches can call stTaskData.pack and stTaskData.unpack.
stTaskData = new CSTaskData();
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// Reached only on success, so a failed pack leaves the caller's array reference as it
			// was.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet =  destBuf.writeInt32(this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  destBuf.writeUInt8(this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// A count of 1 passes the same clamped cutVer down to the nested pack, so nested data uses
		// the version this message settled on.
		if (this.bTaskDataCnt == 1) {
			iRet = this.stTaskData.pack (ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet =  srcBuf.readInt32(ref this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  srcBuf.readUInt8(ref this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		if (this.bTaskDataCnt == 1) {
			// An error from the nested unpack is returned unchanged. iResult and bTaskDataCnt have
			// already been overwritten by then.
			iRet = this.stTaskData.unpack (ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}

	public int iResult;
	public byte bTaskDataCnt;
	public CSTaskData stTaskData;

};
}


namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Two Int32 fields, iEventType then iParam1, with no optional parts. Every successful pack
/// therefore writes the same fixed set of fields.
/// </summary>
public class CSReqTriggerTaskEvent:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSReqTriggerTaskEvent ()
{
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// iEventType precedes iParam1 on the wire.
		iRet =  destBuf.writeInt32(this.iEventType);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  destBuf.writeInt32(this.iParam1);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A read failure on iEventType leaves iParam1 untouched.
		iRet =  srcBuf.readInt32(ref this.iEventType);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  srcBuf.readInt32(ref this.iParam1);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}

	public int iEventType;
	public int iParam1;

};
}


namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Uses the result, count and optional task-data layout, so a reader must check bTaskDataCnt before
/// trusting stTaskData.
/// </summary>
public class CSResTriggerTaskEvent:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSResTriggerTaskEvent ()
{
stTaskData = new CSTaskData();
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet =  destBuf.writeInt32(this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  destBuf.writeUInt8(this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// With bTaskDataCnt 1, three items are written in order. With 0, only iResult and the
		// count are written.
		if (this.bTaskDataCnt == 1) {
			iRet = this.stTaskData.pack (ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet =  srcBuf.readInt32(ref this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  srcBuf.readUInt8(ref this.bTaskDataCnt);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		if (this.bTaskDataCnt == 1) {
			// Reads nested data with the clamped cutVer, using the same rule as the pack side.
			iRet = this.stTaskData.unpack (ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}

	public int iResult;
	public byte bTaskDataCnt;
	public CSTaskData stTaskData;

};
}


namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Holds a single iTaskID and nothing else.
/// </summary>
public class CSReqOpenNewTask:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSReqOpenNewTask ()
{
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// The only field written. A failure here leaves the stream with nothing from this message.
		iRet =  destBuf.writeInt32(this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The single read. On failure iTaskID keeps its previous value.
		iRet =  srcBuf.readInt32(ref this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}

	public int iTaskID;

};
}


namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Two Int32 fields, iResult then iTaskID, with no count byte and no nested data.
/// </summary>
public class CSResOpenNewTask:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSResOpenNewTask ()
{
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet =  destBuf.writeInt32(this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// iTaskID follows iResult. A reader that skipped the result would take its value as the
		// task id.
		iRet =  destBuf.writeInt32(this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The result is read first, matching the pack order.
		iRet =  srcBuf.readInt32(ref this.iResult);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet =  srcBuf.readInt32(ref this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}

	public int iResult;
	public int iTaskID;

};
}

namespace csproto
{

using tsf4g_tdr_csharp;

/// <summary>
/// Holds a single iTaskID, so its bytes are identical to a CSReqOpenNewTask with the same id. The
/// bytes alone do not tell the two apart.
/// </summary>
public class CSReqInstantFinishTask:IPackable,IUnpackable,tsf4g_csharp_interface
{
	public CSReqInstantFinishTask ()
{
}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref hostWriteBuf,cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// The only field written by this message.
		iRet =  destBuf.writeInt32(this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf hostReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref hostReadBuf,cutVer);

		usedSize = hostReadBuf.getUsedSize();
		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Fills iTaskID from the stream. On failure the old value remains.
		iRet =  srcBuf.readInt32(ref this.iTaskID);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}

	public int iTaskID;

};
}

#pragma warning restore 1591
