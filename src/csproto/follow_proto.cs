/*
 * Defines message records that write themselves field by field into a TdrWriteBuf and read
 * themselves back from a TdrReadBuf. Each step returns a TdrError.ErrorType, and processing stops
 * at the first failing field. Every class has two entry points. The byte[] overload checks the
 * array, wraps it in a buffer, delegates to the buffer overload and reports how much was used. The
 * buffer overload does the work, which lets nested records share one buffer. CSResFollowingList
 * and CSResFollowersList write a one-byte count followed by that many CSFollowGIDInfo records, and
 * CSReqGetFollowPlayerDetail does the same with plain ulong values. Each unpack reads in the same
 * order its pack writes, so the two must always change together.
 */
using System.Xml.Serialization;
using tsf4g_tdr_csharp;
namespace csproto
{
	/// <summary>
	/// Fixed-shape record of a ulong, a uint and a byte, with no count or nested data. It is the
	/// element type of both count-prefixed lists below.
	/// </summary>
	public class CSFollowGIDInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// BASEVERSION and CURRVERSION bound the cutVer argument of pack and unpack. With both at
		/// 1, every cutVer that gets past the clamp ends up as 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullGID;
		public uint dwTime;
		public byte bType;
		public CSFollowGIDInfo()
		{
		}
		/// <summary>
		/// Reports success without touching any field, so the values an instance holds come from C#
		/// default initialisation or from whatever the caller assigned.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		/// <summary>
		/// Rejects a null or empty array, and a size larger than the array, before anything is
		/// written. Size is the limit handed to TdrWriteBuf, so a smaller size than the array
		/// length restricts how much pack may use.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				// Buffer and usedSize are updated only on success. After a failure, the caller's
				// usedSize keeps its previous value even if some fields were already written into
				// the array.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 means the current version, and a value above CURRVERSION is lowered to
			// it. For example, cutVer 0 and cutVer 7 both become 1 here.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Fields are written in declaration order, and the first error is returned at once.
			// Unpack reads them back in this same order, so reordering or inserting a field here
			// without doing the same there shifts every later field.
			terr = destBuf.writeUInt64( ullGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt8( bType);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			// Unlike pack, usedSize is assigned whether or not unpacking succeeded, so after an
			// error it reflects how far reading got.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads go straight into this instance's fields. If a later read fails, the fields
			// already read keep their new values and the rest keep their old ones.
			terr = srcBuf.readUInt64(ref ullGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt32(ref dwTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bType);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
	}

	/// <summary>
	/// Response record made of a player ulong and a count-prefixed list of up to 100
	/// CSFollowGIDInfo entries. Only the first bCount array entries are packed, whatever the array
	/// length.
	/// </summary>
	public class CSResFollowingList : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullPlayerGID;
		public byte bCount;
		public CSFollowGIDInfo[] astFollowing;
		public CSResFollowingList()
		{
			// Fills all 100 slots so a caller can set astFollowing[i] fields and bCount without
			// allocating. Unpack later replaces this array with one of exactly bCount entries.
			astFollowing = new CSFollowGIDInfo[100];
			for( int i=0; i<100; ++i)
			{
				astFollowing[i] = new CSFollowGIDInfo();
			}
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt64( ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// The count byte is written before the checks below. So a bCount over 100 fails after
			// the player ulong and the count are already in destBuf, and the byte[] overload then
			// reports no usedSize.
			terr = destBuf.writeUInt8( bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// bCount is a byte and can reach 255, so this caps the list at 100. For example,
			// bCount 100 passes, while bCount 101 returns TDR_ERR_REFER_SURPASS_COUNT.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Catches an array shorter than bCount, which happens after unpack has shrunk it. For
			// example, unpack a list with count 3, then set bCount to 5 and pack: this returns
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astFollowing.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for(int i=0; i<bCount; ++i)
			{
				// Each entry packs into the same destBuf with the same cutVer, so its fields
				// follow directly after the count or after the previous entry.
				terr = astFollowing[i].pack(ref  destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// The count is checked before any allocation, so a count above 100 read from the
			// buffer never sizes the array.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Replaces the array with one holding exactly bCount entries, discarding the
			// preallocated 100. A count of 0 leaves an empty array and reads no entries.
			astFollowing = new CSFollowGIDInfo[(int)bCount];
			for( int i=0; i<bCount; ++i)
			{
				astFollowing[i] = new CSFollowGIDInfo();
			}
			// Every entry is constructed before reading starts, so a failure part way leaves the
			// array at full length. The unread entries stay at their defaults, and bCount keeps
			// the count that was read.
			for(int i=0; i<bCount; ++i)
			{
				terr = astFollowing[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
	}

	/// <summary>
	/// Request record holding a single ulong. Pack and unpack each handle only that value, after
	/// the shared version clamp.
	/// </summary>
	public class CSReqGetFollowersList : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullPlayerGID;
		public CSReqGetFollowersList()
		{
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt64( ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
	}

	/// <summary>
	/// Same layout and rules as CSResFollowingList: a player ulong, a count byte capped at 100, and
	/// that many CSFollowGIDInfo entries, with the list held in astFollowers.
	/// </summary>
	public class CSResFollowersList : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullPlayerGID;
		public byte bCount;
		public CSFollowGIDInfo[] astFollowers;
		public CSResFollowersList()
		{
			// Preallocated to the 100 cap, as in CSResFollowingList. Unpack swaps in an array
			// sized exactly to the count it reads.
			astFollowers = new CSFollowGIDInfo[100];
			for( int i=0; i<100; ++i)
			{
				astFollowers[i] = new CSFollowGIDInfo();
			}
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt64( ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt8( bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// Counts from 101 to 255 are rejected here, after the player ulong and the count byte
			// have already been written.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// After an unpack, astFollowers is only bCount long, so raising bCount without
			// replacing the array ends here with TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astFollowers.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for(int i=0; i<bCount; ++i)
			{
				terr = astFollowers[i].pack(ref  destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Allocation and construction of all entries happen before any entry is read, so each
			// unpack call below targets a non-null object.
			astFollowers = new CSFollowGIDInfo[(int)bCount];
			for( int i=0; i<bCount; ++i)
			{
				astFollowers[i] = new CSFollowGIDInfo();
			}
			for(int i=0; i<bCount; ++i)
			{
				terr = astFollowers[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
	}

	/// <summary>
	/// Request record made of a player ulong and a count-prefixed list of up to 20 ulong values.
	/// The values are written inline, with no per-element record or version step.
	/// </summary>
	public class CSReqGetFollowPlayerDetail : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullPlayerGID;
		public byte bCount;
		public ulong[] QueryGID;
		public CSReqGetFollowPlayerDetail()
		{
			// Preallocated to the 20 cap. The elements are ulong values, so no per-slot objects
			// are created, unlike the list responses.
			QueryGID = new ulong[20];
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt64( ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt8( bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// The cap here is 20, not 100. For example, bCount 21 fails with
			// TDR_ERR_REFER_SURPASS_COUNT after the count byte has been written.
			if (20 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (QueryGID.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for(int i=0; i<bCount; ++i)
			{
				// Each value goes directly into destBuf. For example, with bCount 2 the output is
				// the player ulong, the count byte, then QueryGID[0] and QueryGID[1].
				terr = destBuf.writeUInt64(QueryGID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			if (20 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Sized to exactly bCount before reading. readUInt64 fills each slot through ref, so a
			// failure part way leaves the later slots at 0.
			QueryGID = new ulong[(int)bCount];
			for(int i=0; i<bCount; ++i)
			{
				terr = srcBuf.readUInt64(ref QueryGID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != terr)
				{
					return terr;
				}
			}

			return terr;
		}
	}

	/// <summary>
	/// Flat record of ten scalar fields with no count and no nested records. Pack and unpack both
	/// walk the fields in declaration order.
	/// </summary>
	public class CSFollowDetailInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullGID;
		public byte bPlayerLevel;
		public uint dwSingerLevel;
		public uint dwWealthLevel;
		/// <summary>
		/// The only signed field in the file. It is written with writeInt8 and read with readInt8,
		/// so negative values keep their sign on the way back.
		/// </summary>
		public sbyte chGender;
		public byte bIsNew;
		public uint dwTime;
		public ulong ullLeadingSongGID;
		public uint dwLeadingSongTime;
		public uint dwLeadingSongResID;
		public CSFollowDetailInfo()
		{
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType	terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  	destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt64( ullGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt8( bPlayerLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwSingerLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwWealthLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeInt8( chGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt8( bIsNew);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// The three fields after dwTime are the last in the layout. Any field added anywhere
			// must go in the same place in both pack and unpack.
			terr = destBuf.writeUInt64( ullLeadingSongGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwLeadingSongTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = destBuf.writeUInt32( dwLeadingSongResID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf	srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = srcBuf.readUInt64(ref ullGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bPlayerLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt32(ref dwSingerLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt32(ref dwWealthLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// Must stay readInt8 to mirror the writeInt8 in pack and to match the sbyte type of
			// chGender.
			terr = srcBuf.readInt8(ref chGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt8(ref bIsNew);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt32(ref dwTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt64(ref ullLeadingSongGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			terr = srcBuf.readUInt32(ref dwLeadingSongTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			// Last field read. On success the buffer position sits just past this record, which is
			// where the next record sharing srcBuf begins.
			terr = srcBuf.readUInt32(ref dwLeadingSongResID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terr)
			{
				return terr;
			}

			return terr;
		}
	}
}
