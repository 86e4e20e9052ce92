/*
 * Reads one song description: an unsigned ID, three C-strings into 32-byte arrays, an Int32, then
 * a fourth 32-byte C-string. The buffer overload validates its arguments and delegates to the
 * stream overload. The stream overload stops at the first failed read and returns that error, with
 * the earlier fields already written.
 */
namespace ResTable
{
using tsf4g_tdr_csharp;
/// <summary>
///	class SongInfo_Client 
/// </summary>
public class SongInfo_Client : tsf4g_csharp_interface
{
	public SongInfo_Client ()
	{
		szResSongName = new byte[32];
		szResSinger = new byte[32];
		szResSongTime = new byte[32];
		szResSongPath = new byte[32];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public uint dwResSongID;
	public static readonly uint LENGTH_szResSongName = 32;
	public byte [] szResSongName;
	public static readonly uint LENGTH_szResSinger = 32;
	public byte [] szResSinger;
	public static readonly uint LENGTH_szResSongTime = 32;
	public byte [] szResSongTime;
	public int iResBPM;
	public static readonly uint LENGTH_szResSongPath = 32;
	public byte [] szResSongPath;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// usedSize reflects the reader after loading and is set whether or not the load failed.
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

		// cutVer 0, or any value above CURRVERSION, becomes CURRVERSION; a value left below
		// BASEVERSION is rejected before any field is read.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt32( ref dwResSongID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szResSongName_size = 32;
		// Each string array is reallocated to its LENGTH_ size only if it is shorter than 32, and
		// each read is given the size 32.
		if( szResSongName.GetLength(0) < szResSongName_size )
		{
			szResSongName = new byte[LENGTH_szResSongName];
		}
		iRet = srcBuf.readCString( ref szResSongName,(int)szResSongName_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szResSinger_size = 32;
		if( szResSinger.GetLength(0) < szResSinger_size )
		{
			szResSinger = new byte[LENGTH_szResSinger];
		}
		iRet = srcBuf.readCString( ref szResSinger,(int)szResSinger_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szResSongTime_size = 32;
		if( szResSongTime.GetLength(0) < szResSongTime_size )
		{
			szResSongTime = new byte[LENGTH_szResSongTime];
		}
		iRet = srcBuf.readCString( ref szResSongTime,(int)szResSongTime_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		// iResBPM lies between the song-time and path strings in the stream; moving this read
		// would shift every later field.
		iRet = srcBuf.readInt32( ref iResBPM );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szResSongPath_size = 32;
		if( szResSongPath.GetLength(0) < szResSongPath_size )
		{
			szResSongPath = new byte[LENGTH_szResSongPath];
		}
		iRet = srcBuf.readCString( ref szResSongPath,(int)szResSongPath_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}

}

}
