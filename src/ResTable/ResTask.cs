/*
 * Reads a task record, including nested target and award records read from the same reader.
 * ResTask.load reads its own scalars and strings, then calls the stream overload of each of its 2
 * ResTaskTargetOne and 3 ResTaskAwardOne entries. It passes the reader by ref so each sub-record
 * starts where the previous field ended, along with the already-clamped cutVer. The first failed
 * read ends the whole load with its error code, leaving earlier fields and sub-records filled and
 * later ones unchanged.
 */
namespace ResTable
{
using tsf4g_tdr_csharp;
/// <summary>
///	class ResTaskTargetOne 
/// </summary>
public class ResTaskTargetOne : tsf4g_csharp_interface
{
	/// <summary>
	/// Allocates the fixed-size arrays that load fills in place: 4 target ints and a 256-byte
	/// description.
	/// </summary>
	public ResTaskTargetOne ()
	{
		Targets = new int[4];
		szDesc = new byte[256];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public ushort wType;
	public int iTargetsNum;
	public int [] Targets;
	public static readonly uint LENGTH_szDesc = 256;
	public byte [] szDesc;
	public int iShowProess;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty buffer, or a size larger than the buffer, before any reader is
	/// created; a size smaller than the buffer passes the check.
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

		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt16( ref wType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iTargetsNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Exactly 4 Int32 values are read into Targets regardless of iTargetsNum, so all 4 slots
		// are always consumed from the stream.
		for( int Targets_i = 0; Targets_i < 4; ++ Targets_i )
		{
			iRet = srcBuf.readInt32( ref Targets[Targets_i] );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}

		int szDesc_size = 256;
		// Reallocates szDesc to 256 bytes only if a caller left a shorter array; a longer array is
		// read into as it is.
		if( szDesc.GetLength(0) < szDesc_size )
		{
			szDesc = new byte[LENGTH_szDesc];
		}
		iRet = srcBuf.readCString( ref szDesc,(int)szDesc_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readInt32( ref iShowProess );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}
/// <summary>
///	class ResTaskAwardOne 
/// </summary>
public class ResTaskAwardOne : tsf4g_csharp_interface
{
	public ResTaskAwardOne ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public byte bType;
	public int iID;
	public int iNum;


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
	/// Reads a byte, then two Int32 values; when called from ResTask it runs on the parent's
	/// reader, so its reads continue from the parent's position.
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

		iRet = srcBuf.readUInt8( ref bType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}
/// <summary>
///	class ResTask 
/// </summary>
public class ResTask : tsf4g_csharp_interface
{
	/// <summary>
	/// Creates every nested record up front so load can call into them directly; the counts 2 and 3
	/// match the loops in load.
	/// </summary>
	public ResTask ()
	{
		szTaskName = new byte[32];
		szNpcID = new byte[32];
		szNpcDesc = new byte[256];
		astTarget = new ResTaskTargetOne[2];
		for(int i=0; i< 2; ++i)
		{
			astTarget[i] = new ResTaskTargetOne();
		}
		astAward = new ResTaskAwardOne[3];
		for(int i=0; i< 3; ++i)
		{
			astAward[i] = new ResTaskAwardOne();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iID;
	public static readonly uint LENGTH_szTaskName = 32;
	public byte [] szTaskName;
	public byte bType;
	public int iGotoLoc;
	public static readonly uint LENGTH_szNpcID = 32;
	public byte [] szNpcID;
	public static readonly uint LENGTH_szNpcDesc = 256;
	public byte [] szNpcDesc;
	public int iUseDia;
	public int iDiaNum;
	public byte bTargetCnt;
	public ResTaskTargetOne [] astTarget;
	public byte bAwardMethod;
	public byte bAwardCnt;
	public ResTaskAwardOne [] astAward;
	public ushort wSeq;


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
		// disableEndian is called at the start of every load, including each nested one, on the
		// same shared reader.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// Clamped before the nested loads, so each sub-record receives a cutVer between
		// BASEVERSION and CURRVERSION.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref iID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szTaskName_size = 32;
		if( szTaskName.GetLength(0) < szTaskName_size )
		{
			szTaskName = new byte[LENGTH_szTaskName];
		}
		iRet = srcBuf.readCString( ref szTaskName,(int)szTaskName_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readUInt8( ref bType );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iGotoLoc );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		int szNpcID_size = 32;
		if( szNpcID.GetLength(0) < szNpcID_size )
		{
			szNpcID = new byte[LENGTH_szNpcID];
		}
		iRet = srcBuf.readCString( ref szNpcID,(int)szNpcID_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		int szNpcDesc_size = 256;
		if( szNpcDesc.GetLength(0) < szNpcDesc_size )
		{
			szNpcDesc = new byte[LENGTH_szNpcDesc];
		}
		iRet = srcBuf.readCString( ref szNpcDesc,(int)szNpcDesc_size );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		iRet = srcBuf.readInt32( ref iUseDia );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iDiaNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bTargetCnt );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// If a caller replaced astTarget with a shorter array, a fresh array of 2 new entries is
		// built; a longer array is kept, but only its first 2 entries are loaded.
		if( astTarget.Length < 2 )
		{
			astTarget = new ResTaskTargetOne[2];
			for(int i=0; i< 2; ++i)
			{
				astTarget[i] = new ResTaskTargetOne();
			}
		}
		// Exactly 2 targets are read whatever bTargetCnt holds; for example, with bTargetCnt 1 the
		// second target is still consumed from the stream.
		for( int astTarget_i = 0; astTarget_i < 2; ++ astTarget_i )
		{
			iRet = astTarget[astTarget_i].load( ref srcBuf,cutVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8( ref bAwardMethod );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bAwardCnt );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Same rule as for targets: 3 award entries are always read, independent of bAwardCnt.
		if( astAward.Length < 3 )
		{
			astAward = new ResTaskAwardOne[3];
			for(int i=0; i< 3; ++i)
			{
				astAward[i] = new ResTaskAwardOne();
			}
		}
		for( int astAward_i = 0; astAward_i < 3; ++ astAward_i )
		{
			iRet = astAward[astAward_i].load( ref srcBuf,cutVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}

		// wSeq is the last field and is read only after every target and award loaded without
		// error.
		iRet = srcBuf.readUInt16( ref wSeq );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		return iRet;
	}

}

}
