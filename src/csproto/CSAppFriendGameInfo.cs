/*
 * Converts one friend's game-info record to and from a TDR byte stream, one field at a time in a
 * fixed order. The two array entry points check the caller's array and size, wrap it in a
 * TdrWriteBuf or TdrReadBuf, and pass it to the overloads that take those buffers. An enclosing
 * record can also call those overloads directly. Nothing in the stream names a field, so pack and
 * unpack must visit the same fields in the same order and with the same types. Each step returns
 * the first error it meets and stops there.
 */
using System;
using tsf4g_tdr_csharp;
using scg = global::System.Collections.Generic;
namespace csproto
{ 
    public class CSAppFriendGameInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
       public CSAppFriendGameInfo()
       {
       }
       /// <summary>
       /// BASEVERSION and CURRVERSION bound the cutVer that pack and unpack accept; with both at 1,
       /// every requested version ends up as 1 before any field is handled.
       /// </summary>
       public static readonly UInt32 BASEVERSION = 1;
       public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Only reports TDR_NO_ERROR; it neither resets nor allocates anything, so a reused
        /// instance keeps its old values until unpack overwrites them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               return ret;

       }
       
       /// <summary>
       /// The twenty fields are declared in the order pack writes and unpack reads them, but the
       /// wire layout comes only from those two methods. Reordering declarations here changes
       /// nothing on the wire. Their C# type sizes add up to 91 bytes.
       /// </summary>
       public UInt64 ullAccGid; 
       public Int32 iCharm; 
       public UInt32 dwGiveEnergyTime; 
       public SByte chIsAccept; 
       public UInt16 wLevel; 
       public SByte chGender; 
       public Int32 iThisWeekSingScore; 
       public Int32 iLastWeekSingScore; 
       public Int32 iThisWeekRhythmScore; 
       public Int32 iLastWeekRhythmScore; 
       public UInt16 wVipLevel; 
       public UInt64 ullLeadingSongGID; 
       public UInt32 dwLeadingSongTime; 
       public UInt32 dwLeadingSongResID; 
       public UInt64 ullWealth; 
       public UInt64 ullStarlight; 
       public UInt64 ullThisWeekPopularity; 
       public UInt64 ullLastWeekPopularity; 
       public UInt32 dwGiveLovePointTime; 
       public Byte bAskLovePointState; 
     /// <summary>
     /// Packs into the first size bytes of a caller-supplied array. On success, usedSize receives
     /// the used size and buffer the array that the write buffer reports as its start; on failure
     /// both stay as they were.
     /// </summary>
     public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
     { 
        // A null or empty array, or a size larger than the array, is refused before any
        // TdrWriteBuf is built; a 64-byte array with size 100 gives
        // TDR_ERR_INVALID_BUFFER_PARAMETER.
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        } 
 
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
        TdrError.ErrorType ret = pack(ref destBuf,cutVer); 
        if (ret == TdrError.ErrorType.TDR_NO_ERROR) { 
          buffer = destBuf.getBeginPtr(); 
          usedSize = destBuf.getUsedSize(); 
        } 
        return ret; 
     } 
       /// <summary>
       /// Writes the fields onto a buffer the caller already holds, which lets an enclosing record
       /// pack this one as part of its own stream.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer) 
       { 
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 means the current version, and one above CURRVERSION is lowered to it: 0
        // becomes 1 and 5 becomes 1. Only a result below BASEVERSION is rejected.
        if (cutVer == 0 || CURRVERSION < cutVer) {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // Each write is checked at once and its error returned; whatever earlier fields put into
        // destBuf stays there, so a failed pack leaves a partial record behind.
        ret = destBuf.writeUInt64(ullAccGid);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iCharm);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt32(dwGiveEnergyTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt8(chIsAccept);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt16(wLevel);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt8(chGender);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iThisWeekSingScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iLastWeekSingScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iThisWeekRhythmScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iLastWeekRhythmScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt16(wVipLevel);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt64(ullLeadingSongGID);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt32(dwLeadingSongTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt32(dwLeadingSongResID);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt64(ullWealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt64(ullStarlight);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt64(ullThisWeekPopularity);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt64(ullLastWeekPopularity);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeUInt32(dwGiveLovePointTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // bAskLovePointState goes last as an unsigned byte; a field appended after it must be
        // added at the same place in unpack.
        ret = destBuf.writeUInt8(bAskLovePointState);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        return ret;
     }
    
     /// <summary>
     /// Unlike pack, this sets usedSize from the read buffer even when unpacking fails.
     /// </summary>
     public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
     { 
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        } 
 
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size); 
        TdrError.ErrorType ret = unpack(ref srcBuf,cutVer); 
        usedSize = srcBuf.getUsedSize(); 
        return ret; 
     } 
 
     /// <summary>
     /// Overwrites the fields in place in pack's order. Stopping at the first failed read leaves
     /// earlier fields with new values and later ones with old values, so a failed unpack can leave
     /// a mixed record.
     /// </summary>
     public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
     {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer == 0 || CURRVERSION < cutVer) {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = srcBuf.readUInt64(ref ullAccGid);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iCharm);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt32(ref dwGiveEnergyTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt8(ref chIsAccept);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt16(ref wLevel);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt8(ref chGender);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iThisWeekSingScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iLastWeekSingScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iThisWeekRhythmScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iLastWeekRhythmScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt16(ref wVipLevel);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt64(ref ullLeadingSongGID);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt32(ref dwLeadingSongTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt32(ref dwLeadingSongResID);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt64(ref ullWealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt64(ref ullStarlight);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt64(ref ullThisWeekPopularity);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt64(ref ullLastWeekPopularity);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt32(ref dwGiveLovePointTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readUInt8(ref bAskLovePointState);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        return ret;
    }
    } 
} 
