/*
 * Reads one fixed-layout record into public fields: an Int32, a C-string into a 30-byte array,
 * then four Int32 values, in that order. The buffer overload checks its arguments, wraps them in a
 * TdrReadBuf, delegates to the stream overload and reports the reader's used size. The stream
 * overload stops at the first failed read and returns that error, so fields read before it stay
 * updated.
 */
namespace ResTable
{
using tsf4g_tdr_csharp;
/// <summary>
///	class ResSkillAttrCompose 
/// </summary>
public class ResSkillAttrCompose : tsf4g_csharp_interface
{
	public ResSkillAttrCompose ()
	{
		szName = new byte[30];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iItemID;
	public static readonly uint LENGTH_szName = 30;
	public byte [] szName;
	public int iComposeID;
	public int iComposeNum;
	public int iCostType;
	public int iCostNum;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// usedSize is set from the reader whether or not the load succeeded.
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

	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer )
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both constants at 1,
		// a request for 0 or for 7 loads as version 1.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref iItemID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szName_size = 30;
		// A caller may have replaced szName; only an array shorter than 30 is reallocated, and a
		// longer one is kept and read into.
		if( szName.GetLength(0) < szName_size )
		{
			szName = new byte[LENGTH_szName];
		}
		iRet = srcBuf.readCString( ref szName,(int)szName_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readInt32( ref iComposeID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iComposeNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iCostType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iCostNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}

}
