/*
 * Packs and unpacks activity-reward notification messages in the TDR binary format, with a
 * bool-free error code returned at every step. CSNotifyActivityRewards holds up to five
 * CSActivityReward entries. Each entry is a type byte followed by a CSActRewardDetail union whose
 * branch is chosen by that byte. A union branch is either a nested record (CSActRewardProp, or
 * CSActRewardEquip) or a single Int32. Every pack method writes fields in the same order its
 * unpack reads them, so the two must change together.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{
	/// <summary>
	/// Fixed-layout record: iResID as Int32, then wCount as UInt16, in the same order on pack and
	/// unpack.
	/// </summary>
	public class CSActRewardProp : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		public int iResID;
		public UInt16 wCount;
		public CSActRewardProp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Returns no error and leaves both fields unchanged; it does not reset them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array. Only on success are
		/// buffer and usedSize replaced (buffer by destBuf.getBeginPtr()); on error the caller's
		/// values are left as they were.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, means the current version: for example
			// cutVer 5 becomes 1 here before the BASEVERSION check.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = destBuf.writeInt32(this.iResID);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			_ret = destBuf.writeUInt16(this.wCount);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		/// <summary>
		/// usedSize is copied from srcBuf even when unpack fails, so after an error it shows how
		/// far reading got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads mirror the pack order exactly; reordering only one side would misread wCount.
			_ret = srcBuf.readInt32(ref this.iResID);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			_ret = srcBuf.readUInt16(ref this.wCount);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		
	}
	/// <summary>
	/// These values are the selectors CSActRewardDetail switches on, cast to Int64; on the wire
	/// they travel as the single byte CSActivityReward.bRewType.
	/// </summary>
	public enum RewardType
	{
		REWARD_EQUIP = 1,
		REWARD_RESOURCE = 2,
		REWARD_GOLD = 3,
		REWARD_DIAMOND = 4,
		REWARD_EXP = 5,
	};
	/// <summary>
	/// Union with no selector of its own: every call takes the selector, and only the member it
	/// names is constructed, packed or read. The other members keep whatever they held.
	/// </summary>
	public class CSActRewardDetail 
	{
		public CSActRewardEquip stEquip;
		public CSActRewardProp stProp;
		public int iGold;
		public int iDiamond;
		public int iExp;
		public CSActRewardDetail()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Creates the nested object on first use for selectors 1 and 2 and returns it. Any other
		/// selector, including 3 to 5, returns null, which tells callers to handle the Int32
		/// members inline.
		/// </summary>
		public tsf4g_csharp_interface select(Int64 selector)
		{
			 switch (selector)
			 {
				case (Int64)RewardType.REWARD_EQUIP :
				{
					if (null == this.stEquip)
					{
						this.stEquip =  new CSActRewardEquip();
					}
					return this.stEquip;

				}
				case (Int64)RewardType.REWARD_RESOURCE :
				{
					if (null == this.stProp)
					{
						this.stProp =  new CSActRewardProp();
					}
					return this.stProp;

				}
			 }
			return null;
		}
		public TdrError.ErrorType construct(Int64 selector)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Nested branches delegate to the nested object's construct, which returns without
			// resetting its fields.
			tsf4g_csharp_interface _tempVar= this.select(selector);
			if(null != _tempVar)
			{
				return _tempVar.construct();
			}
			// Only the Int32 branches are zeroed here; an unknown selector changes nothing and
			// still returns no error.
			switch (selector)
			{
				case (Int64)RewardType.REWARD_GOLD:
				{
					this.iGold = 0;
					break;
				}
				case (Int64)RewardType.REWARD_DIAMOND:
				{
					this.iDiamond = 0;
					break;
				}
				case (Int64)RewardType.REWARD_EXP:
				{
					this.iExp = 0;
					break;
				}
			}
			return _ret;
		}
		public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(selector, ref destBuf, cutVer);
			if( _ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			 if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// For selectors 1 and 2 the nested record writes itself into the same destBuf, so its
			// bytes follow whatever the caller wrote before.
			tsf4g_csharp_interface _tempVar= this.select(selector);
			if(null != _tempVar)
			{
				return _tempVar.pack(ref destBuf, cutVer);
			}
			// Selector 4 writes iDiamond as one Int32. Selector 9 matches no case, writes nothing
			// and returns no error, so the branch is empty on the wire.
			switch (selector)
			{
				case (Int64)RewardType.REWARD_GOLD:
				{
					_ret = destBuf.writeInt32(this.iGold);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return _ret;
					}
					break;
				}
				case (Int64)RewardType.REWARD_DIAMOND:
				{
					_ret = destBuf.writeInt32(this.iDiamond);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return _ret;
					}
					break;
				}
				case (Int64)RewardType.REWARD_EXP:
				{
					_ret = destBuf.writeInt32(this.iExp);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return _ret;
					}
					break;
				}
			}
			return _ret;
		}
		
		public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return _ret;
		}
		public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			 if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			 if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			// select may allocate the nested object here, so unpacking a branch also creates it if
			// it did not exist yet.
			tsf4g_csharp_interface _tempVar= this.select(selector);
			if(null != _tempVar)
			{
				return _tempVar.unpack(ref srcBuf, cutVer);
			}
			// An unknown selector reads nothing and returns no error, so the reader stays at the
			// next field; both sides must agree on the selector.
			switch (selector)
			{
				case (Int64)RewardType.REWARD_GOLD:
				{
					_ret = srcBuf.readInt32(ref this.iGold);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return _ret;
					}
					break;
				}
				case (Int64)RewardType.REWARD_DIAMOND:
				{
					_ret = srcBuf.readInt32(ref this.iDiamond);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return _ret;
					}
					break;
				}
				case (Int64)RewardType.REWARD_EXP:
				{
					_ret = srcBuf.readInt32(ref this.iExp);
					if ( _ret != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return _ret;
					}
					break;
				}
			}
			return _ret;
		}
	}
	/// <summary>
	/// One reward on the wire: bRewType as one byte, then the CSActRewardDetail branch that byte
	/// selects.
	/// </summary>
	public class CSActivityReward : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		public byte bRewType;
		public CSActRewardDetail stRewData;
		public CSActivityReward()
		{
			// The union is created up front because pack and unpack call stRewData without a null
			// check.
			this.stRewData = new CSActRewardDetail();
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The type byte goes first so unpack can read it before choosing the union branch. For
			// example, type 2 writes this byte followed by the CSActRewardProp fields (Int32 then
			// UInt16).
			_ret = destBuf.writeUInt8(this.bRewType);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// The byte is widened to Int64 to match the union's selector parameter.
			var memberSelector = this.bRewType;
			_ret = this.stRewData.pack(memberSelector, ref destBuf, cutVer);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// bRewType is overwritten by the read before the union read; if the union read then
			// fails, the new type byte stays in place.
			_ret = srcBuf.readUInt8(ref this.bRewType);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			var memberSelector = this.bRewType;
			_ret = this.stRewData.unpack(memberSelector, ref srcBuf, cutVer);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			return _ret;
		}
		
	}
	/// <summary>
	/// Wire layout: wActType (UInt16), a UInt32 byte count, the zero-terminated szActName bytes,
	/// bCount (one byte), then bCount CSActivityReward entries.
	/// </summary>
	public class CSNotifyActivityRewards : IPackable, IUnpackable,tsf4g_csharp_interface
	{
		/// <summary>
		/// Upper bound on the name's byte count, terminator included, accepted by unpack.
		/// </summary>
		public static readonly UInt32 LENGTH_szActName = 64;
		public UInt16 wActType;
		public byte[] szActName;
		public byte bCount;
		public CSActivityReward[] astReward;
		/// <summary>
		/// Starts with a 64-byte name buffer and five ready entries, so pack can run on a fresh
		/// object without allocating.
		/// </summary>
		public CSNotifyActivityRewards()
		{
			this.szActName = new byte[64];
			this.astReward = new CSActivityReward[5];
			for (int i=0; i<5; ++i)
			{
				this.astReward[i] = new CSActivityReward();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			return _ret;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.pack(ref destBuf, cutVer);
			if (_ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return _ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = destBuf.writeUInt16(this.wActType);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// Four bytes are reserved for the name's length, which is only known after the string
			// is written. _buffer_pos remembers where to patch it.
			int _buffer_pos = destBuf.getUsedSize();
			_ret= destBuf.reserve(sizeof(UInt32));
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			int _used_pos = destBuf.getUsedSize();
			{
				// cstrlen counts bytes up to the first zero. A length of 64 or more is rejected,
				// so the string plus its terminator fits in 64 bytes.
				int _siz1 = TdrTypeUtil.cstrlen(this.szActName);
				if (_siz1 >= 64)
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				_ret= destBuf.writeCString(this.szActName,_siz1);
				if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return _ret;
				}
				_ret = destBuf.writeUInt8((byte)0);
				if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return _ret;
				}
			}
			// Example: name "abc" writes 3 bytes plus the 0 terminator, so _pack_len is 4 and that
			// value is written into the reserved slot at _buffer_pos.
			int _pack_len = destBuf.getUsedSize() - _used_pos;
			_ret = destBuf.writeUInt32((UInt32)_pack_len, _buffer_pos);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// The count byte is written before the checks inside the loop, so a failed check
			// leaves it already in the buffer.
			_ret = destBuf.writeUInt8(this.bCount);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			for (int i=0; i<this.bCount; ++i)
			{
				// These checks run only inside the loop, so a bCount of 0 skips them. A bCount
				// above 5, or above the array length (for example after unpack shrank the array),
				// returns an error before the first entry is written.
				if (5 < this.bCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (this.astReward.Length < this.bCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				_ret = this.astReward[i].pack(ref destBuf, cutVer);
				if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return _ret;
				}
			}
			return _ret;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType _ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();	
			return _ret;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			_ret = srcBuf.readUInt16(ref this.wActType);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			UInt32 _pack_len=0;
			// This is the byte count written by pack, which includes the terminating zero.
			_ret = srcBuf.readUInt32(ref _pack_len);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// The declared length must fit in the bytes still unread, or the read stops here.
			if ((long)_pack_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			int _o1 = (int)_pack_len;
			// The array is reallocated only when the declared length exceeds it, and only up to
			// 64. A shorter length reuses the current array, so bytes past the terminator keep
			// their old contents.
			if (_o1 > this.szActName.GetLength(0))
			{
				if (_o1 <= LENGTH_szActName)
				{
					this.szActName = new byte[_o1];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 cannot hold the terminator and is rejected.
			if (1 > _o1)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
			_ret=srcBuf.readCString(ref this.szActName, (int)_pack_len);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// The last declared byte must be the terminator.
			if (this.szActName[_pack_len-1] != (byte)0)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			// The declared length must equal the string length plus one, so a zero inside the
			// string is rejected. Example: length 4 with bytes "ab\0\0" passes the terminator
			// check, but cstrlen gives 2, 2+1=3 is not 4, so this returns a conflict.
			int _siz1 = TdrTypeUtil.cstrlen(this.szActName) + 1;
			if((int)_pack_len != _siz1)		return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			_ret = srcBuf.readUInt8(ref this.bCount);
			if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _ret;
			}
			// A count above 5 is rejected before any allocation.
			if (5 < this.bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is replaced with exactly bCount fresh entries, dropping the five built by
			// the constructor. A later pack with a larger bCount then fails the array-length
			// check.
			this.astReward = new CSActivityReward[this.bCount];
			for (int i=0; i < this.bCount; ++i )
			{
				this.astReward[i] = new CSActivityReward();
			}
			for (int i=0; i<this.bCount; ++i)
			{
				_ret = this.astReward[i].unpack(ref srcBuf, cutVer);
				if (_ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return _ret;
				}
			}
			return _ret;
		}
	}
}
