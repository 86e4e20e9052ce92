/*
 * Defines fixed-layout binary messages made of integer fields, plus one message holding a counted
 * list of nested records, and serializes them through TdrWriteBuf and TdrReadBuf. Every class has
 * two entry points each way. The byte-array pack or unpack checks the buffer, wraps its first size
 * bytes in a TDR buffer and hands off to the stream overload. The stream overload clamps cutVer,
 * then writes or reads each field in declaration order and stops at the first error code.
 * CSResGetPlayerGifts chains into CSGiftInfo's stream overloads for each list entry, so both share
 * one buffer and one clamped cutVer.
 */
using tsf4g_tdr_csharp;
namespace csproto{	
	/// <summary>
	/// Carries one ulong, ullAccGid, so its packed form is a single 8-byte value, and pack and
	/// unpack are one write and one read of that field.
	/// </summary>
	public class CSReqGiveFriendLovePoint:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSReqGiveFriendLovePoint ()
		{
		}		
		/// <summary>
		/// The version pair bounds cutVer. A requested version of 0 or above CURRVERSION is clamped
		/// to CURRVERSION, and a value still below BASEVERSION is refused.
		/// </summary>
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public ulong ullAccGid;		
		/// <summary>
		/// Performs no initialisation and always returns TDR_NO_ERROR, so fields keep their C#
		/// defaults of zero until a caller assigns them or unpack fills them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		/// <summary>
		/// Rejects a null or empty array, and any size larger than the array, e.g. size 10 with an
		/// 8-byte array, before anything is written. It then packs into the first size bytes
		/// through the stream overload.
		/// </summary>
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            // buffer and usedSize are only updated on success. After a failed pack the caller's
            // usedSize keeps whatever value it had before the call.
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer is reassigned from the write buffer's start reference, so the caller ends
                // up holding whatever array TdrWriteBuf wrote into.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           // Version clamp: cutVer 0 means current, and a newer request such as 7 also falls back
           // to CURRVERSION (1). cutVer is a by-value parameter, so the caller's variable is not
           // changed.
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            // The error code from the writer is passed back unchanged, so a caller sees the
            // library's own reason, such as a full buffer.
            iRet = destBuf.writeUInt64(ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		/// <summary>
		/// Mirrors the byte-array pack. Unlike pack, it sets usedSize even when the stream unpack
		/// fails, reporting how many bytes were consumed before the error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            // The value is read straight into this object's field, so the message object itself is
            // the unpack result and there is nothing separate to return.
            iRet = srcBuf.readUInt64(ref  ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// Four fields packed in declaration order: int32 iResult, uint64 ullAccGid, uint32
	/// dwGiveLovePointTime, uint8 bAskLovePointState, which is 4+8+4+1 = 17 bytes. unpack reads the
	/// same sequence, so the two methods must change together.
	/// </summary>
	public class CSResGiveFriendLovePoint:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSResGiveFriendLovePoint ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		/// <summary>
		/// The only signed field in this message; it goes through writeInt32 and readInt32 rather
		/// than the unsigned calls.
		/// </summary>
		public int iResult;		
		public ulong ullAccGid;		
		public uint dwGiveLovePointTime;		
		/// <summary>
		/// A single byte on the wire, so it holds values 0 to 255 and needs no conversion.
		/// </summary>
		public byte bAskLovePointState;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		/// <summary>
		/// Same checks as every byte-array pack in this file. Nothing is written unless buffer is
		/// non-null, non-empty and at least size bytes long.
		/// </summary>
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            // The order of these four writes is the wire layout. Swapping any two would make bytes
            // produced here decode into the wrong fields on the reading side.
            iRet = destBuf.writeInt32(iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt64(ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt32(dwGiveLovePointTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt8(bAskLovePointState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		/// <summary>
		/// usedSize is assigned after the stream unpack regardless of its result, so on failure it
		/// shows how far reading progressed.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            // Fields are assigned as they are read. If a later read fails, e.g.
            // dwGiveLovePointTime, then iResult and ullAccGid already hold new values while the
            // remaining fields keep their earlier contents.
            iRet = srcBuf.readInt32(ref  iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt64(ref  ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref  dwGiveLovePointTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref  bAskLovePointState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// Same layout as CSReqGiveFriendLovePoint, one 8-byte ulong, so bytes packed by either type
	/// unpack cleanly into the other.
	/// </summary>
	public class CSReqAskFriendLovePoint:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSReqAskFriendLovePoint ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public ulong ullAccGid;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		/// <summary>
		/// With both version constants at 1, any cutVer from 0 upward ends as 1 after the clamp, so
		/// the single write below always runs.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            iRet = destBuf.writeUInt64(ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		/// <summary>
		/// Reads exactly one ulong. Any bytes after it within size are left unread, and usedSize in
		/// the byte-array overload reports only those consumed.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            iRet = srcBuf.readUInt64(ref  ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// Like CSResGiveFriendLovePoint without the uint32 time field: int32 iResult, uint64 ullAccGid
	/// and uint8 bAskLovePointState, which is 4+8+1 = 13 bytes.
	/// </summary>
	public class CSResAskFriendLovePoint:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSResAskFriendLovePoint ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public int iResult;		
		public ulong ullAccGid;		
		public byte bAskLovePointState;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            // Writes iResult, then ullAccGid, then the state byte. unpack below follows the same
            // sequence and must stay in step with it.
            iRet = destBuf.writeInt32(iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt64(ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt8(bAskLovePointState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            // Each read advances the shared srcBuf position, so the three reads must stay in the
            // same order as the writes in pack.
            iRet = srcBuf.readInt32(ref  iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt64(ref  ullAccGid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref  bAskLovePointState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// A pair of uints, ID then count, 8 bytes in all. It serves as the list element of
	/// CSResGetPlayerGifts, which calls the stream overloads below once per entry on a shared
	/// buffer.
	/// </summary>
	public class CSGiftInfo:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSGiftInfo ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public uint dwGiftID;		
		public uint dwGiftNum;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		/// <summary>
		/// When called from CSResGetPlayerGifts.pack, cutVer arrives already clamped to 1, so the
		/// clamp here leaves it unchanged. It still matters when CSGiftInfo is packed on its own.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            // ID first, then count. Entries follow one another directly in the parent's stream
            // with no separators, so the byte order inside each entry fixes the whole list layout.
            iRet = destBuf.writeUInt32(dwGiftID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt32(dwGiftNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		/// <summary>
		/// Reads into this instance's fields from the caller's srcBuf. The parent relies on this
		/// advancing the shared read position by exactly 8 bytes per entry.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            iRet = srcBuf.readUInt32(ref  dwGiftID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref  dwGiftNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// A ulong giver id followed by three uints (gift ID, count, time), which is 8+4+4+4 = 20
	/// bytes. No other class in this file packs or unpacks it.
	/// </summary>
	public class CSGiftListInfo:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSGiftListInfo ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public ulong ullGiverGID;		
		public uint dwGiftID;		
		public uint dwGiftNum;		
		public uint dwTime;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            // The 8-byte id goes first, so the three uint fields start at byte offset 8, 12 and 16
            // of this record.
            iRet = destBuf.writeUInt64(ullGiverGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt32(dwGiftID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt32(dwGiftNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            iRet = destBuf.writeUInt32(dwTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            // Reads mirror the writes in pack: ullGiverGID, dwGiftID, dwGiftNum, dwTime. A failure
            // partway leaves the earlier fields already updated.
            iRet = srcBuf.readUInt64(ref  ullGiverGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref  dwGiftID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref  dwGiftNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref  dwTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// One ulong, ullPlayerGID, 8 bytes. Its wire form matches the first field of
	/// CSResGetPlayerGifts but is a separate type.
	/// </summary>
	public class CSReqGetPlayerGifts:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSReqGetPlayerGifts ()
		{
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public ulong ullPlayerGID;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		/// <summary>
		/// Clamps cutVer and writes the single id. A failing write returns the writer's code and
		/// leaves the caller's usedSize untouched in the byte-array overload.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            iRet = destBuf.writeUInt64(ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            iRet = srcBuf.readUInt64(ref  ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

		  return iRet;
		}
	};
	/// <summary>
	/// A variable-length message: ulong ullPlayerGID, a one-byte count, then bCount CSGiftInfo
	/// entries of 8 bytes each. For example, bCount 3 gives 8+1+24 = 33 bytes, and the 100-entry
	/// ceiling gives 8+1+800 = 809.
	/// </summary>
	public class CSResGetPlayerGifts:tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		public CSResGetPlayerGifts ()
		{
       // Preallocates 100 entries, the same limit that pack and unpack enforce on bCount, so a
       // caller can fill any allowed count without allocating.
       astGifts =new CSGiftInfo[100];
       for (int i=0; i<100; ++i) 
       {
          astGifts[i] = new CSGiftInfo();
       }
		}		
		public static readonly  uint BASEVERSION=(uint)1;
		public static readonly  uint CURRVERSION=(uint)1;  		
		public ulong ullPlayerGID;		
		/// <summary>
		/// bCount, not astGifts.Length, decides how many entries go on the wire. pack ignores
		/// entries at index bCount and above.
		/// </summary>
		public byte bCount;		public CSGiftInfo[] astGifts;		
		public TdrError.ErrorType construct()
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		   return iRet;
		}
		
		public TdrError.ErrorType pack( ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

		  return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
		   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

            iRet = destBuf.writeUInt64(ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                
            // The count byte is written before the limit checks below, so when one of them fails
            // destBuf already holds ullPlayerGID and bCount.
            iRet = destBuf.writeUInt8(bCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // A byte can reach 255, but counts above 100 are refused. For example, bCount 101
            // returns TDR_ERR_REFER_SURPASS_COUNT.
            if ((int)100 < (int)bCount) 
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;    
            }

           // After unpack has replaced astGifts with a shorter array, e.g. 3 entries, raising
           // bCount to 5 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT rather than indexing past
           // the end.
           if (astGifts.Length < (int)bCount) 
           {
               return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;  
           }
          
          // Each entry packs itself into the same destBuf with the already-clamped cutVer,
          // directly after the count byte. The first failing entry stops the loop and its code is
          // returned.
          for (int i=0; i<(int)bCount; ++i) 
          {	
		      iRet = astGifts[i].pack(ref destBuf, cutVer);
              if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
              {
                 return iRet;
              }
          }
            
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
		{
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
		{
		  TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		   
           if((uint)0 == cutVer || CURRVERSION < cutVer)
           {
              cutVer = CURRVERSION;
           }

           if( BASEVERSION > cutVer )
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }	   

            iRet = srcBuf.readUInt64(ref  ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count must be read before any entry, because it alone tells the loops below how
            // many 8-byte records follow.
            iRet = srcBuf.readUInt8(ref  bCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
           // The limit is checked before allocating, so a count byte of, e.g., 200 returns an
           // error without creating an array.
           if ((int)100 < (int)bCount)
           {
               return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }

           // Replaces astGifts with an array of exactly bCount fresh entries, dropping the
           // 100-entry array from the constructor. A count of 0 leaves an empty array, so a later
           // pack with a larger bCount hits the conflict check above.
           astGifts =new CSGiftInfo[(int)bCount];
          for (int i=0; i<(int)bCount; ++i) 
          {
             astGifts[i] = new CSGiftInfo();
          }

          // Entries are filled in order from the shared srcBuf. If one fails, the earlier entries
          // hold read values, the later ones stay at defaults, and bCount still holds the count
          // read from the wire.
          for (int i=0; i<(int)bCount; ++i) 
          {
		      iRet = astGifts[i].unpack(ref srcBuf, cutVer);
              if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
              {
                 return iRet;
              }
          }

		  return iRet;
		}
	};
}
