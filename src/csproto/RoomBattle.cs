/*
 * Defines the binary message bodies for a room battle: a load-finished notice carrying a player
 * id, a per-player score tally, a request and response for reporting that tally, a notice listing
 * up to four players' tallies, and a per-player end-of-game score record. Every class exposes the
 * same pair of pack and unpack entry points. The byte-array overloads validate the array, wrap it
 * in a TdrWriteBuf or TdrReadBuf and delegate to the stream overloads. The stream overloads
 * normalise cutVer and then write or read fields in a fixed order. Nested messages are handled by
 * calling the child's stream overload with the same buffer and cut version, so one shared cursor
 * advances through the whole tree.
 */
namespace csproto
{
    using System;
	using tsf4g_tdr_csharp;

    /// <summary>
    /// Message holding a single unsigned 64-bit player id; the wire form is just that value, with
    /// no count or tag before it.
    /// </summary>
    public class CSNotifyGameLoadFinish : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Written with writeUInt64 and read back with readUInt64, so the full unsigned range
        /// survives a round trip.
        /// </summary>
        public ulong ullPlayerGuid;


        /// <summary>
        /// BASEVERSION is the lowest cut version accepted and CURRVERSION the highest; with both at
        /// 1, every cutVer normalises to 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		/// <summary>
		/// Does nothing and always reports TDR_NO_ERROR, so it leaves ullPlayerGuid unchanged;
		/// callers cannot use it to reset a reused instance.
		/// </summary>
		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		/// <summary>
		/// Byte-array entry point: size is the number of usable bytes in buffer, and on success
		/// usedSize receives how many bytes were written.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            // Rejects a null or empty array, or a size larger than the array, before any buffer
            // object is built; usedSize and buffer are then left untouched.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Both results are written back only on success; after a failed pack, usedSize
                // keeps whatever value the caller passed in.
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        /// <summary>
        /// Stream entry point that writes at the current position of destBuf; parent messages call
        /// this overload so their fields and this one share one cursor.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            // A cutVer of 0 or any value above CURRVERSION means the newest layout, so 0 and 7
            // both become 1 here.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            // Only reachable when BASEVERSION is above 1, since a cutVer of 0 was already raised
            // to CURRVERSION; it stays as the guard for layouts that drop old versions.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The early return on error keeps iRet as the buffer's own error code, which is what
            // the caller sees.
            iRet = destBuf.writeUInt64((UInt64) ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Mirrors the pack wrapper, but usedSize is set even when decoding fails, so a caller can
        /// see how far reading got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Assigned unconditionally, unlike in pack, so it also reports a partial read on
            // failure.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 /// <summary>
		 /// Reads fields in the same order that pack writes them; the two methods must be changed
		 /// together or round trips break.
		 /// </summary>
		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Overwrites the field directly through ref, so on a read error the object may be
            // partly updated.
            iRet = srcBuf.readUInt64(ref ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// Per-player tally message: a signed 32-bit game score followed by four signed 16-bit counts,
    /// always in that order.
    /// </summary>
    public class CSRoomSyncInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Packed first, before the four counts; the four shorts follow it in the order nPerfect,
        /// nGreat, nGood, nMiss.
        /// </summary>
        public int iGameScore;
        public short nPerfect;
        public short nGreat;
        public short nGood;
        public short nMiss;


        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The casts match the declared field types, so no value is narrowed; a count above
            // 32767 cannot be stored in the short fields at all.
            iRet = destBuf.writeInt32((Int32) iGameScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nPerfect);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nGreat);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nGood);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nMiss);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each read stops at the first error, leaving later fields with their previous values.
            iRet = srcBuf.readInt32(ref iGameScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nPerfect);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nGreat);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nGood);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nMiss);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// Request wrapper whose only content is a CSRoomSyncInfo, so its wire form is identical to the
    /// nested message's.
    /// </summary>
    public class CSReqReportRoomSyncInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Created with the object so pack never meets a null child; unpack fills this same
        /// instance rather than replacing it.
        /// </summary>
        public CSRoomSyncInfo stRoomSyncInfo = new CSRoomSyncInfo();


        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // cutVer has already been normalised here, so the child receives 1 even when the
            // caller passed 0 or a larger number.
            iRet = stRoomSyncInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The nested read advances the shared srcBuf, so anything read after it would start
            // where the child stopped.
            iRet = stRoomSyncInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// Response message carrying a single signed 32-bit value, written and read with no
    /// version-dependent fields.
    /// </summary>
    public class CSResReportRoomSyncInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Its meaning is not interpreted by this code; it is moved to and from the buffer as a
        /// plain int32.
        /// </summary>
        public int iResult;


        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32((Int32) iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// Combines a player id with that player's tally: the 64-bit id is written first, then the
    /// nested CSRoomSyncInfo fields.
    /// </summary>
    public class CSPlayerRoomSyncInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ulong ullPlayerGuid;
        /// <summary>
        /// Pre-built so the nested pack call always has an instance; unpack reads into it in place.
        /// </summary>
        public CSRoomSyncInfo stRoomSyncInfo = new CSRoomSyncInfo();


        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Order matters: the id must precede the nested tally because unpack reads them in
            // this same sequence with no field tags.
            iRet = destBuf.writeUInt64((UInt64) ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = stRoomSyncInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // If this read fails the nested tally is not touched and keeps its earlier contents.
            iRet = srcBuf.readUInt64(ref ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = stRoomSyncInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// Variable-length notice: one unsigned count byte followed by that many CSPlayerRoomSyncInfo
    /// records, with at most 4 allowed.
    /// </summary>
    public class CSNotifyRoomSyncInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Decides how many array entries are packed; it is not derived from astSyncInfo.Length and
        /// must be set by the caller.
        /// </summary>
        public byte bCount;
        /// <summary>
        /// Starts with 4 slots, but unpack replaces it with an array of exactly bCount entries, so
        /// its length can shrink after a decode.
        /// </summary>
        public CSPlayerRoomSyncInfo[] astSyncInfo = new CSPlayerRoomSyncInfo[4];

        /// <summary>
        /// Fills all 4 slots so a fresh instance can be packed with any bCount from 0 to 4 without
        /// meeting null entries.
        /// </summary>
        public CSNotifyRoomSyncInfo()
        {
            for (int i = 0; i < 4; i ++)
            {
                astSyncInfo[i] = new CSPlayerRoomSyncInfo();
            }
        }


        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count byte goes out before the range checks, so an oversized count is only
            // rejected after this byte is written.
            iRet = destBuf.writeUInt8((byte) bCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            // Counts 5 to 255 fit in the byte but exceed the declared maximum of 4 and end packing
            // with TDR_ERR_REFER_SURPASS_COUNT.
            if (4 < bCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            // Guards against a shorter array left by unpack: after decoding a count of 2 the array
            // has length 2, so setting bCount to 3 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT.
            if (this.astSyncInfo.Length < bCount )
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first bCount entries are written; with bCount 0 the message is just the
            // count byte.
            for (int i=0; i<bCount; ++i)
            {
                iRet = astSyncInfo[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                {
                    return iRet;
                }
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is stored before it is checked, so a rejected message still leaves bCount
            // holding the out-of-range value.
            iRet = srcBuf.readUInt8(ref bCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            // Rejection happens before the array is reallocated, so a bad count leaves the
            // previous astSyncInfo array in place.
            if (4 < bCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array is rebuilt at the decoded size, so a count of 0 leaves an empty array and
            // any earlier entries are dropped.
            astSyncInfo = new CSPlayerRoomSyncInfo[bCount];
            for (int i = 0; i < bCount; i ++)
            {
                astSyncInfo[i] = new CSPlayerRoomSyncInfo();
            }

            // Each record reads from the shared cursor in turn; on a failure the remaining entries
            // stay freshly constructed with default values.
            for (int i=0; i<bCount; ++i)
            {
                iRet = astSyncInfo[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                {
                    return iRet;
                }
            }

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// End-of-game score record whose layout depends on cutVer: versions 1 and 2 stop after
    /// iRewardExp, while version 3 adds a flag byte and, when the flag is 1, a nested CSRoundFlow.
    /// </summary>
    public class CSPlayerRoomGameEndScore : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ulong ullPlayerGuid;
        public int iTotalScore;
        public short nPerfect;
        public short nGreat;
        public short nGood;
        public short nMiss;
        public ushort wGrade;
        public ushort wMaxCombo;
        public int iArtificeScore;
        public int iCharmScore;
        public int iRewardExp;
        /// <summary>
        /// Signed byte controlling whether stRoundFlow is written; only the exact value 1 includes
        /// it, so 2 or -1 behave like 0.
        /// </summary>
        public sbyte chHasRoundFlow;
        /// <summary>
        /// Always allocated, so packing with the flag set never meets a null child; unpack fills it
        /// only when the flag decoded as 1.
        /// </summary>
        public CSRoundFlow stRoundFlow = new CSRoundFlow();


        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION is 3 while BASEVERSION stays 1, so cutVer values 1, 2 and 3 are all accepted
        /// and select different layouts.
        /// </summary>
        public static readonly uint CURRVERSION = 3;

        /// <summary>
        /// Cut version at which each optional field first appears; a field is sent only when cutVer
        /// is at least this value and no greater than CURRVERSION.
        /// </summary>
        public static readonly uint VERSION_chHasRoundFlow = 3;
        public static readonly uint VERSION_stRoundFlow = 3;


        #region 基础接口函数

		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
        }
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();

                usedSize = srcBuf.getUsedSize();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt64((UInt64) ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32) iTotalScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nPerfect);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nGreat);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nGood);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt16((Int16) nMiss);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16((UInt16) wGrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16((UInt16) wMaxCombo);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32) iArtificeScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32) iCharmScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32) iRewardExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            // After normalisation cutVer never exceeds CURRVERSION, so the gate reduces to cutVer
            // being 3; for example cutVer 2 skips the flag and everything after it.
            if (CURRVERSION >= cutVer && VERSION_chHasRoundFlow <= cutVer )
            {
                iRet = destBuf.writeInt8((sbyte) chHasRoundFlow);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                {
                    return iRet;
                }
            }

            // Same gate as the flag, so the nested block can only appear when the flag byte was
            // also written just before it.
            if (CURRVERSION >= cutVer && VERSION_stRoundFlow <= cutVer )
            {
                // A flag of 0 writes nothing further, so with cutVer 3 the record ends right after
                // the flag byte.
                if (1 == chHasRoundFlow)
                {

                    iRet = stRoundFlow.pack(ref destBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{ 
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref ullPlayerGuid);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iTotalScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nPerfect);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nGreat);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nGood);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref nMiss);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wGrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wMaxCombo);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iArtificeScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCharmScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iRewardExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
            {
                return iRet;
            }

            // Reader and writer must use the same cutVer: a version-2 reader stops before the flag
            // byte, leaving it unread in the buffer.
            if (CURRVERSION >= cutVer && VERSION_chHasRoundFlow <= cutVer )
            {
                iRet = srcBuf.readInt8(ref chHasRoundFlow);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                {
                    return iRet;
                }
            }
            else
            {
                // Older layouts carry no flag, so it is forced to 0 to keep a stale value from a
                // previous decode from selecting the nested block.
                chHasRoundFlow = 0;
            }

            // The nested block is read only when the flag just read is 1; with any other flag
            // value stRoundFlow keeps whatever it held before.
            if (CURRVERSION >= cutVer && VERSION_stRoundFlow <= cutVer )
            {
                if (1 == chHasRoundFlow)
                {

                    iRet = stRoundFlow.unpack(ref srcBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                    {
                        return iRet;
                    }
                }
            }
            else
            {
                // Because the flag was set to 0 in the older-layout branch above, this path sees
                // chHasRoundFlow as 0 whenever cutVer is below 3.
                if (1 == chHasRoundFlow)
                {

                    iRet = stRoundFlow.construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet )    
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }
        #endregion
    }
}
