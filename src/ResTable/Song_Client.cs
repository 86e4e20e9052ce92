/*
 * Reads a song catalogue record: a uint ID, seven C-strings each into a 40-byte array, and
 * interleaved Int32, UInt16 and byte fields, in exactly the order load lists them. The buffer
 * overload validates its arguments, wraps them in a TdrReadBuf, delegates to the stream overload
 * and reports the reader's used size. The stream overload returns the first error it meets, so a
 * failed read leaves all earlier fields updated and later ones untouched.
 */
namespace ResTable
{
using tsf4g_tdr_csharp;
/// <summary>
///	class Song_Client 
/// </summary>
public class Song_Client : tsf4g_csharp_interface
{
	/// <summary>
	/// All seven strings start as 40-byte arrays, which matches the size each read is given in
	/// load.
	/// </summary>
	public Song_Client ()
	{
		szArtist = new byte[40];
		szArtistPinyin = new byte[40];
		szSongName = new byte[40];
		szSongNamePinyin = new byte[40];
		szShelfTime = new byte[40];
		szSort = new byte[40];
		szAlbum = new byte[40];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public uint dwID;
	public static readonly uint LENGTH_szArtist = 40;
	public byte [] szArtist;
	public static readonly uint LENGTH_szArtistPinyin = 40;
	public byte [] szArtistPinyin;
	public static readonly uint LENGTH_szSongName = 40;
	public byte [] szSongName;
	public static readonly uint LENGTH_szSongNamePinyin = 40;
	public byte [] szSongNamePinyin;
	public int iHot;
	public int iTime;
	public byte bShelf;
	public static readonly uint LENGTH_szShelfTime = 40;
	public byte [] szShelfTime;
	public static readonly uint LENGTH_szSort = 40;
	public byte [] szSort;
	public int iType;
	public byte bGuide;
	public static readonly uint LENGTH_szAlbum = 40;
	public byte [] szAlbum;
	public ushort wBPM;
	public byte bLevel;
	public byte bDiff;
	public byte bNew;
	public byte bTop;
	public byte bRoomMode;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// A null or empty buffer, or a size larger than the buffer, returns the invalid-parameter
	/// error without creating a reader or changing usedSize.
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

		// With both version constants at 1, any cutVer passed in, including 0, ends up as 1.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt32( ref dwID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// The same length guard is repeated for each string: an array a caller shortened is
		// replaced by a new 40-byte array, and a longer one is reused.
		int szArtist_size = 40;
		if( szArtist.GetLength(0) < szArtist_size )
		{
			szArtist = new byte[LENGTH_szArtist];
		}
		iRet = srcBuf.readCString( ref szArtist,(int)szArtist_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szArtistPinyin_size = 40;
		if( szArtistPinyin.GetLength(0) < szArtistPinyin_size )
		{
			szArtistPinyin = new byte[LENGTH_szArtistPinyin];
		}
		iRet = srcBuf.readCString( ref szArtistPinyin,(int)szArtistPinyin_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szSongName_size = 40;
		if( szSongName.GetLength(0) < szSongName_size )
		{
			szSongName = new byte[LENGTH_szSongName];
		}
		iRet = srcBuf.readCString( ref szSongName,(int)szSongName_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szSongNamePinyin_size = 40;
		if( szSongNamePinyin.GetLength(0) < szSongNamePinyin_size )
		{
			szSongNamePinyin = new byte[LENGTH_szSongNamePinyin];
		}
		iRet = srcBuf.readCString( ref szSongNamePinyin,(int)szSongNamePinyin_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readInt32( ref iHot );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iTime );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// bShelf is a single byte between two Int32 fields and the shelf-time string; field widths
		// vary, so the order of reads must match the stream exactly.
		iRet = srcBuf.readUInt8( ref bShelf );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szShelfTime_size = 40;
		if( szShelfTime.GetLength(0) < szShelfTime_size )
		{
			szShelfTime = new byte[LENGTH_szShelfTime];
		}
		iRet = srcBuf.readCString( ref szShelfTime,(int)szShelfTime_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szSort_size = 40;
		if( szSort.GetLength(0) < szSort_size )
		{
			szSort = new byte[LENGTH_szSort];
		}
		iRet = srcBuf.readCString( ref szSort,(int)szSort_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readInt32( ref iType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bGuide );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szAlbum_size = 40;
		if( szAlbum.GetLength(0) < szAlbum_size )
		{
			szAlbum = new byte[LENGTH_szAlbum];
		}
		iRet = srcBuf.readCString( ref szAlbum,(int)szAlbum_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		// wBPM is the only UInt16; after it come five single-byte fields read back to back, with
		// bRoomMode last.
		iRet = srcBuf.readUInt16( ref wBPM );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bLevel );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bDiff );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bNew );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bTop );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bRoomMode );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Reached only after every field loaded, so this returns TDR_NO_ERROR.
		return iRet;
	}

}

}
