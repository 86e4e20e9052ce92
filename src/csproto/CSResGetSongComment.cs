/*
 * Carries a song ID plus up to 100 comment records, each packed through CSCommentDetail's stream
 * overloads. A one-byte count is written before the records, and the records follow back to back.
 * Each record delimits itself through its own string length prefix, so the whole list can be read
 * in sequence. Unpacking rebuilds the array to exactly the received count.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{

public class CSResGetSongComment : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public ulong ullSongGID;
    public byte bCount;
    public CSCommentDetail[] astComment;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public CSResGetSongComment()
    {
        // The constructor fills all 100 slots with empty records, so a fresh object can pack any
        // count up to 100.
        astComment = new CSCommentDetail[100]; for (int i = 0; i < 100; i++) { astComment[i] = new CSCommentDetail(); }
    }
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if ((TdrError.ErrorType.TDR_NO_ERROR == iRet))
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (((0 == cutVer) || (cutVer > CURRVERSION)))
        {
            cutVer = CURRVERSION;
        }
        if ((cutVer < BASEVERSION))
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeUInt64(this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The count byte is written before the range checks below, so on failure it is already in
        // destBuf.
        iRet = destBuf.writeUInt8(this.bCount);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // bCount is a byte and can reach 255, but only 100 records are allowed.
        if ((100 < this.bCount))
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // After unpack the array holds exactly bCount entries. Raising bCount afterwards without
        // replacing the array fails here.
        if ((this.astComment.Length < this.bCount))
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i = 0; (i < this.bCount); i++)
        {
            // Each record receives the clamped cutVer and is written directly after the previous
            // one.
            iRet = this.astComment[i].pack(ref destBuf, cutVer);
            if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
            {
                return iRet;
            }
        }
        return iRet;
    }
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        // Records the bytes consumed even if an element failed partway.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (((0 == cutVer) || (cutVer > CURRVERSION)))
        {
            cutVer = CURRVERSION;
        }
        if ((cutVer < BASEVERSION))
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readUInt64(ref this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = srcBuf.readUInt8(ref this.bCount);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // This limit is checked before the array is allocated, so at most 100 records are created.
        if ((100 < this.bCount))
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Any previous records are discarded. For a count of 3, a new three-slot array of fresh
        // records is created and filled in order below.
        astComment = new CSCommentDetail[(int)this.bCount]; for (int i = 0; i < this.bCount; i++) { astComment[i] = new CSCommentDetail(); }
        for (int i = 0; (i < this.bCount); i++)
        {
            iRet = this.astComment[i].unpack(ref srcBuf, cutVer);
            if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
            {
                return iRet;
            }
        }
        return iRet;
    }
}  // end of class CSResGetSongComment
}  // end of namespace csproto
