/*
 * Converts one record of fixed Int16 and Int32 fields plus three variable-length Int32 lists to
 * and from a TDR byte stream. The array entry points check the buffer, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and call the buffer overloads, which handle every field in one fixed order. Each
 * list goes on the wire as an Int16 count followed by that many Int32 values. Each count is
 * checked against a limit of 256, 64 or 64. pack requires each array to hold at least its count,
 * while unpack replaces each array with one of exactly that length. The first failed step ends
 * either method with its error.
 */
using System;
using tsf4g_tdr_csharp;
using scg = global::System.Collections.Generic;
namespace csproto
{ 
    public class CSRoundFlow : IPackable, IUnpackable, tsf4g_csharp_interface
    {
       /// <summary>
       /// Allocates each list at its largest allowed length, 256, 64 and 64, matching the limits
       /// pack enforces. Any in-range count can then be packed without replacing the arrays, and
       /// unset entries go out as zero.
       /// </summary>
       public CSRoundFlow()
       {
               ScoreAddDetail = new int[256]; 
               PauseTimeDetail = new int[64]; 
               PauseTimeIntervalDetail = new int[64]; 
       }
       /// <summary>
       /// Both versions are 3: a cutVer of 0, or one above 3, is treated as 3, while 1 or 2 is
       /// refused with TDR_ERR_CUTVER_TOO_SMALL.
       /// </summary>
       public static readonly UInt32 BASEVERSION = 3;
       public static readonly UInt32 CURRVERSION = 3;
        /// <summary>
        /// Reports TDR_NO_ERROR without touching any field; the arrays keep their current lengths
        /// and contents.
        /// </summary>
        public TdrError.ErrorType construct()
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               return ret;

       }
       
       public Int32 iGameStartTime; 
       public Int32 iGameEndTime; 
       public Int16 nInitialCombo; 
       public Int16 nTotalCombo; 
       public Int16 nMaxCombo; 
       public Int32 iInitialScore; 
       public Int16 nScoreAddCount; 
       public Int16 nScoreAddMax; 
       public Int16 nScoreAddMin; 
       /// <summary>
       /// This count, not ScoreAddDetail.Length, decides how many entries are written and read. The
       /// array may be longer, and only its first nScoreAddDetailCount values go on the wire.
       /// </summary>
       public Int16 nScoreAddDetailCount; 
       public Int32[] ScoreAddDetail; 
       public Int16 nPauseTime1; 
       public Int16 nPauseTime2; 
       /// <summary>
       /// nPauseCount plays the same role for PauseTimeDetail, and nPauseTimeIntervalCount does so
       /// for PauseTimeIntervalDetail, each limited to 64.
       /// </summary>
       public Int16 nPauseCount; 
       public Int32[] PauseTimeDetail; 
       public Int16 nPauseTimeIntervalCount; 
       public Int32[] PauseTimeIntervalDetail; 
       public Int16 nAmazing; 
       public Int16 nPerfect; 
       public Int16 nGreat; 
       public Int16 nMiss; 
       public Int16 nUserClickCount1; 
       public Int16 nUserClickCount2; 
       public Int16 nStartHealthPoint; 
       public Int16 nEndHealthPoint; 
       public Int16 nAllHurtCount; 
       public Int16 nSuccessHurtCount; 
       public Int16 nSuccessHurtTotal; 
       public Int16 nMaxHurt; 
       public Int16 nMinHurt; 
       public Int16 nAllHealthCount; 
       public Int16 nSuccessHealthCount; 
       public Int16 nSuccessHealthTotal; 
       /// <summary>
       /// These two SByte fields are the only single-byte values in the record, so changing either
       /// type shifts every field after it.
       /// </summary>
       public SByte chMaxHealth; 
       public SByte chMinHealth; 
       /// <summary>
       /// The twenty nCountTime fields go on the wire in index order, nCountTime0 through
       /// nCountTime19, right after the two SByte fields.
       /// </summary>
       public Int16 nCountTime0; 
       public Int16 nCountTime1; 
       public Int16 nCountTime2; 
       public Int16 nCountTime3; 
       public Int16 nCountTime4; 
       public Int16 nCountTime5; 
       public Int16 nCountTime6; 
       public Int16 nCountTime7; 
       public Int16 nCountTime8; 
       public Int16 nCountTime9; 
       public Int16 nCountTime10; 
       public Int16 nCountTime11; 
       public Int16 nCountTime12; 
       public Int16 nCountTime13; 
       public Int16 nCountTime14; 
       public Int16 nCountTime15; 
       public Int16 nCountTime16; 
       public Int16 nCountTime17; 
       public Int16 nCountTime18; 
       public Int16 nCountTime19; 
     /// <summary>
     /// Packs into the first size bytes of buffer; buffer and usedSize change only on success. The
     /// fixed fields' C# sizes total 108 bytes. Counts of 3, 2 and 1 add six Int32 values (24
     /// bytes), and the maximum counts add 1536.
     /// </summary>
     public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
     { 
        // A null or empty array, or a size beyond its length, is refused before any TdrWriteBuf
        // exists.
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
       /// Writes onto a buffer the caller already holds, so an enclosing record can embed this one
       /// in its own stream.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer) 
       { 
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Clamping example: 0 or 7 becomes 3 and passes; 2 stays 2 and fails the BASEVERSION check
        // that follows.
        if (cutVer == 0 || CURRVERSION < cutVer) {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = destBuf.writeInt32(iGameStartTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iGameEndTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nInitialCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nTotalCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nMaxCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt32(iInitialScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nScoreAddCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nScoreAddMax);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nScoreAddMin);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // The count is written before it is checked, so if a check below fails, the buffer already
        // holds this count and every field before it.
        ret = destBuf.writeInt16(nScoreAddDetailCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // Int16 allows negative counts; -1 would make the loop write nothing, so it is refused
        // with TDR_ERR_MINUS_REFER_VALUE instead.
        if (0 > nScoreAddDetailCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        // The limit matches the 256 slots the constructor allocates; 257 gives
        // TDR_ERR_REFER_SURPASS_COUNT.
        if (256 <nScoreAddDetailCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

        // Catches an array that is shorter than its count. After unpacking a count of 5 the array
        // has length 5, so raising the count to 10 and packing gives TDR_ERR_VAR_ARRAY_CONFLICT.
        if (ScoreAddDetail.Length < nScoreAddDetailCount) {
           return (TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT);
        }

        // Only the first nScoreAddDetailCount entries are written; a count of 0 writes nothing
        // after the count itself.
        for(int i0=0; i0 < nScoreAddDetailCount; ++i0) {
          ret = destBuf.writeInt32(ScoreAddDetail[i0]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        ret = destBuf.writeInt16(nPauseTime1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nPauseTime2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // The pause list follows the same count-then-values pattern with a limit of 64, matching
        // PauseTimeDetail's initial length.
        ret = destBuf.writeInt16(nPauseCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        if (0 > nPauseCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        if (64 <nPauseCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

        if (PauseTimeDetail.Length < nPauseCount) {
           return (TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT);
        }

        for(int i1=0; i1 < nPauseCount; ++i1) {
          ret = destBuf.writeInt32(PauseTimeDetail[i1]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        // Same three checks and loop for the interval list, also capped at 64.
        ret = destBuf.writeInt16(nPauseTimeIntervalCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        if (0 > nPauseTimeIntervalCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        if (64 <nPauseTimeIntervalCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

        if (PauseTimeIntervalDetail.Length < nPauseTimeIntervalCount) {
           return (TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT);
        }

        for(int i2=0; i2 < nPauseTimeIntervalCount; ++i2) {
          ret = destBuf.writeInt32(PauseTimeIntervalDetail[i2]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        // After the three lists every remaining field has a fixed type, so from here each field's
        // offset depends only on the three counts.
        ret = destBuf.writeInt16(nAmazing);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nPerfect);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nGreat);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nMiss);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nUserClickCount1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nUserClickCount2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nStartHealthPoint);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nEndHealthPoint);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nAllHurtCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nSuccessHurtCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nSuccessHurtTotal);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nMaxHurt);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nMinHurt);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nAllHealthCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nSuccessHealthCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nSuccessHealthTotal);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // writeInt8 here must match unpack's readInt8; a wider write on one side would misalign
        // the nCountTime series on the other.
        ret = destBuf.writeInt8(chMaxHealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt8(chMinHealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime0);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime3);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime4);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime5);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime6);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime7);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime8);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime9);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime10);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime11);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime12);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime13);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime14);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime15);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime16);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime17);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = destBuf.writeInt16(nCountTime18);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // ret can be TDR_NO_ERROR here only because every earlier step returned on its first
        // error.
        ret = destBuf.writeInt16(nCountTime19);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        return ret;
     }
    
     /// <summary>
     /// Reads from the first size bytes of buffer. Unlike pack, usedSize is set from the read
     /// buffer even when unpacking fails.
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
     /// Overwrites fields in place in pack's order; a failure leaves earlier fields updated and
     /// later ones with their old values.
     /// </summary>
     public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
     {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Same clamping as pack: cutVer 0 or above 3 becomes 3, and 1 or 2 is refused.
        if (cutVer == 0 || CURRVERSION < cutVer) {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = srcBuf.readInt32(ref iGameStartTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iGameEndTime);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nInitialCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nTotalCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nMaxCombo);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt32(ref iInitialScore);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nScoreAddCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nScoreAddMax);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nScoreAddMin);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // The count is stored before it is checked, so a rejected value such as 300 or -2 remains
        // in nScoreAddDetailCount while ScoreAddDetail keeps its previous array.
        ret = srcBuf.readInt16(ref nScoreAddDetailCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        if (0 > nScoreAddDetailCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        // This limit keeps a count read from the stream from allocating more than 256 entries.
        if (256 <nScoreAddDetailCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

           // Replaces the array with one of exactly the read length, dropping the 256-slot array
           // from the constructor. A count of 0 yields an empty array, and a read failing partway
           // leaves the unread entries at zero.
           ScoreAddDetail = new Int32[nScoreAddDetailCount];

        for(int i0=0; i0 < nScoreAddDetailCount; ++i0) {
          ret = srcBuf.readInt32(ref ScoreAddDetail[i0]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        ret = srcBuf.readInt16(ref nPauseTime1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nPauseTime2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // The pause list is read the same way: count first, then values, with a limit of 64.
        ret = srcBuf.readInt16(ref nPauseCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        if (0 > nPauseCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        if (64 <nPauseCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

           // Replaced like ScoreAddDetail, so afterwards its length equals nPauseCount.
           PauseTimeDetail = new Int32[nPauseCount];

        for(int i1=0; i1 < nPauseCount; ++i1) {
          ret = srcBuf.readInt32(ref PauseTimeDetail[i1]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        ret = srcBuf.readInt16(ref nPauseTimeIntervalCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        if (0 > nPauseTimeIntervalCount) {
           return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
        }

        if (64 <nPauseTimeIntervalCount) {
           return (TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT);
        }

           // Once this list is read, every array's length equals its count, so packing the result
           // again passes the VAR_ARRAY_CONFLICT checks unchanged.
           PauseTimeIntervalDetail = new Int32[nPauseTimeIntervalCount];

        for(int i2=0; i2 < nPauseTimeIntervalCount; ++i2) {
          ret = srcBuf.readInt32(ref PauseTimeIntervalDetail[i2]);
          if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
              return ret;
          }
        }

        // From here every read has a fixed type, in the same sequence pack writes them.
        ret = srcBuf.readInt16(ref nAmazing);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nPerfect);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nGreat);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nMiss);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nUserClickCount1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nUserClickCount2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nStartHealthPoint);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nEndHealthPoint);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nAllHurtCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nSuccessHurtCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nSuccessHurtTotal);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nMaxHurt);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nMinHurt);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nAllHealthCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nSuccessHealthCount);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nSuccessHealthTotal);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // readInt8 for the two SByte fields mirrors pack's writeInt8; any mismatch would misread
        // every nCountTime value after them.
        ret = srcBuf.readInt8(ref chMaxHealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt8(ref chMinHealth);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime0);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime1);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime2);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime3);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime4);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime5);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime6);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime7);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime8);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime9);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime10);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime11);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime12);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime13);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime14);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime15);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime16);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime17);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        ret = srcBuf.readInt16(ref nCountTime18);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        // Reading nCountTime19 completes the record; nothing beyond it is read from srcBuf.
        ret = srcBuf.readInt16(ref nCountTime19);
        if (ret!=TdrError.ErrorType.TDR_NO_ERROR) { 
            return ret;
        }

        return ret;
    }
    } 
} 
