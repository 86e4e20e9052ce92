/*
 * Serialises and parses one record: a 64-bit account id followed by a nested CSWearEquipInfo, in
 * that fixed order. The byte[] overloads check the array, wrap it in a TdrWriteBuf or TdrReadBuf
 * and delegate to the buffer overloads. CSResGetFriendWearEquip calls those buffer overloads
 * directly for each list element. The same cutVer is passed down to the nested structure, so both
 * levels encode under one version.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSAppFriendWearEquip : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullAccGid;
		/// <summary>
		/// Created at construction so pack and unpack can call into it without a null check; unpack
		/// fills this same instance rather than replacing it.
		/// </summary>
		public CSWearEquipInfo stWearEquipInfo = new CSWearEquipInfo();
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION, so a caller asking for
			// version 0 or 7 encodes as version 1.
			if(cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if(cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			do
			{
				iRet = destBuf.writeUInt64(ullAccGid);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				iRet = stWearEquipInfo.pack(ref destBuf,cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
			}while(false);

			return iRet;
		}
		
				
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize ();
			return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if(cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			do
			{
				iRet = srcBuf.readUInt64(ref ullAccGid);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				iRet = stWearEquipInfo.unpack(ref srcBuf, cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
			}while(false);

			return iRet;
		}
	}
}
