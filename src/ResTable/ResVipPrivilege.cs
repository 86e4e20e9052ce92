/*
 * Reads a VIP level record: three Int32 values, then 20 ResVipPrivilegeOne and 20 ResVipPresentOne
 * sub-records of five Int32 values each, so a full load reads 203 Int32 values in sequence. The
 * parent's stream overload passes its reader by ref to each sub-record's stream overload, so all
 * reads share one position, and it also passes its clamped cutVer. The first failed read stops the
 * whole load and returns its error; entries before it are filled and the rest keep their previous
 * values.
 */
namespace ResTable
{
using tsf4g_tdr_csharp;
/// <summary>
///	class ResVipPrivilegeOne 
/// </summary>
public class ResVipPrivilegeOne : tsf4g_csharp_interface
{
	public ResVipPrivilegeOne ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iType;
	public int iParam1;
	public int iParam2;
	public int iParam3;
	public int iParam4;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Returns the invalid-parameter error for a null or empty buffer or a size beyond its length;
	/// otherwise usedSize is set from the reader even when the load returns an error.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size );
		TdrError.ErrorType ret = load( ref srcBuf,cutVer );
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	/// <summary>
	/// Reads iType, then iParam1 to iParam4, as five consecutive Int32 values; a failure returns at
	/// once, so a failure on iParam3 leaves iType, iParam1 and iParam2 set.
	/// </summary>
	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer )
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref iType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam1 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam2 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam3 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam4 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}
/// <summary>
///	class ResVipPresentOne 
/// </summary>
public class ResVipPresentOne : tsf4g_csharp_interface
{
	public ResVipPresentOne ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iType;
	public int iParam1;
	public int iParam2;
	public int iParam3;
	public int iParam4;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size );
		TdrError.ErrorType ret = load( ref srcBuf,cutVer );
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	/// <summary>
	/// Same layout as ResVipPrivilegeOne: five Int32 values, iType first.
	/// </summary>
	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer )
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref iType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam1 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam2 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam3 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iParam4 );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}
/// <summary>
///	class ResVipPrivilege 
/// </summary>
public class ResVipPrivilege : tsf4g_csharp_interface
{
	/// <summary>
	/// Creates all 20 privilege and 20 present entries up front; load indexes them directly and
	/// relies on both arrays still holding 20 non-null entries.
	/// </summary>
	public ResVipPrivilege ()
	{
		astPrivileges = new ResVipPrivilegeOne[20];
		for(int i=0; i< 20; ++i)
		{
			astPrivileges[i] = new ResVipPrivilegeOne();
		}
		astPresents = new ResVipPresentOne[20];
		for(int i=0; i< 20; ++i)
		{
			astPresents[i] = new ResVipPresentOne();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iVipLevel;
	public int iNeedCharge;
	public int iExtrude;
	public ResVipPrivilegeOne [] astPrivileges;
	public ResVipPresentOne [] astPresents;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size );
		TdrError.ErrorType ret = load( ref srcBuf,cutVer );
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer )
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// cutVer 0 becomes CURRVERSION, and so does any value above it; nested entries then
		// receive this clamped value.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref iVipLevel );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iNeedCharge );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iExtrude );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Privileges are read before presents; after the 3 header values, the 20 privilege entries
		// take the next 100 Int32 values of the stream.
		for( int astPrivileges_i = 0; astPrivileges_i < 20; ++ astPrivileges_i )
		{
			iRet = astPrivileges[astPrivileges_i].load( ref srcBuf,cutVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}

		// Presents follow immediately; no count field limits them, so all 20 are read every time.
		for( int astPresents_i = 0; astPresents_i < 20; ++ astPresents_i )
		{
			iRet = astPresents[astPresents_i].load( ref srcBuf,cutVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}

		return iRet;
	}

}

}
