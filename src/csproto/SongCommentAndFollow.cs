/*
 * Serializes and parses request and response messages about song comments and followed players,
 * each as a flat run of fixed-width integers written to a TdrWriteBuf or read from a TdrReadBuf.
 * Every class pairs a byte-array pack or unpack entry point with a buffer overload. The entry
 * point checks the array and size, wraps the array in a buffer object and delegates. The buffer
 * overload clamps cutVer, then handles the fields one at a time in declaration order and returns
 * the first error a write or read reports. Pack and unpack of a class must list the same fields in
 * the same order and widths, because only the values themselves go onto the wire.
 * CSReqDeleteSongComment is the one variable-length message: a count capped at 100, followed by
 * that many indices.
 */
using System;

namespace csproto
{
  /// <summary>
  /// Three-field message made of a result code, the song GID and a comment index, at offsets 0, 4
  /// and 12, so a packed instance takes 16 bytes.
  /// </summary>
  public class CSResWriteSongComment : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public uint dwResult; /*错误码*/
    public ulong ullSongGID; /*歌曲GID*/
    /// <summary>
    /// Pack and unpack copy this value as it stands; nothing in this class treats 0 specially.
    /// </summary>
    public uint dwIndex; /*用户道聚能中心评论列表中的索引, 如果为0, 表示服务器超过索引上限,发生评论删除;客户端需要在当前界面删除该条评论*/

    /// <summary>
    /// Every field starts at zero, and construct() changes nothing beyond that.
    /// </summary>
    public CSResWriteSongComment()
    {
    }

    /// <summary>
    /// BASEVERSION and CURRVERSION bound the cutVer a caller may request; with both at 1 there is a
    /// single layout.
    /// </summary>
    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Does no initialization and returns TDR_NO_ERROR on every call; fields keep their current
    /// values, so it does not reset an instance for reuse.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// Packs into a caller's array: size is how many bytes of buffer the writer may use, and on
    /// success usedSize receives the bytes written, 16 for this message.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array and a size larger than the array, e.g. size 20 on a 16-byte
      // array; a size too small for the message passes here and is left for the writes to report.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      // All field work happens in the buffer overload; this method only converts between the array
      // form and the buffer form.
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // buffer and usedSize change only on success; after a failed pack, usedSize keeps whatever
      // the caller passed in.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        // Reassigns the caller's reference to the writer's starting array, which is why buffer is
        // passed by ref.
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// Appends the fields through destBuf in order; cutVer is only range-checked, because every
    /// field exists from version 1.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Treats 0 as "current" and caps newer requests, so with both constants at 1, cutVer 0 and
      // cutVer 5 both become 1.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      // After the clamp, only a cutVer from BASEVERSION to CURRVERSION reaches the writes, and
      // each accepted value produces the same bytes.
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt32(this.dwResult);
      // Each write is checked at once; returning early means a later field is never written after
      // a failure, and a partial message is never reported as success.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 4 */

      ret = destBuf.writeUInt64(this.ullSongGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 12 */

      ret = destBuf.writeUInt32(this.dwIndex);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // Reached only when all three writes returned TDR_NO_ERROR.
      return ret;
    }

    /// <summary>
    /// Parses a message from the first size bytes of a caller's array; usedSize reports how many
    /// bytes the reads consumed.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // The same array and size checks as pack: a null or empty array, or a size past its end,
      // fails before anything is read.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Unlike pack, usedSize is set even when unpacking fails, and then gives the bytes consumed
      // before the failing read.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// Reads the fields in the order and widths pack writes them and overwrites them in place, so
    /// after a failure the fields before the failing read hold new values and the rest keep old
    /// ones.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same cutVer clamp as pack, so both sides agree on a single layout.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt32(ref this.dwResult);
      // A read error is returned unchanged; at this point dwResult may already be overwritten
      // while the GID and index are not.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 4 */

      ret = srcBuf.readUInt64(ref this.ullSongGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 12 */

      ret = srcBuf.readUInt32(ref this.dwIndex);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // All three fields were read; usedSize in the byte-array overload is then 16.
      return ret;
    }
  } /*@class CSResWriteSongComment*/



  /// <summary>
  /// Batch message made of a song GID, a signed count iNum, iNum four-byte indices and a one-byte
  /// list type. Packed size is 13 + 4 × iNum bytes, e.g. iNum 3 gives 8 + 4 + 12 + 1 = 25, up to
  /// 413 for 100 indices.
  /// </summary>
  public class CSReqDeleteSongComment : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public ulong ullSongGID; /*歌曲GID*/
    /// <summary>
    /// Both directions reject values outside 0..100; pack also needs Index to hold at least iNum
    /// entries.
    /// </summary>
    public int iNum; /*批量删除索引数*/
    /// <summary>
    /// Starts with 100 slots, but unpack replaces it with an array of exactly iNum entries; only
    /// the first iNum entries are ever sent.
    /// </summary>
    public uint[]  Index=new uint[100]; /*索引列表数组,index为0表示服务器超过索引上限*/
    /// <summary>
    /// Written last, after the indices, so its position in the bytes moves with iNum.
    /// </summary>
    public byte bType; /*0:我的评论列表(删除自己的评论)1:作者的评论列表(删除自己歌曲下的评论)*/

    /// <summary>
    /// Index already has its 100 slots from the field initializer, so a new instance can be filled
    /// and packed without allocating the array.
    /// </summary>
    public CSReqDeleteSongComment()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Clears neither iNum nor Index, so an instance reused after unpack keeps the shortened array
    /// from the last read.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 13 + 4 × iNum, e.g. 13 when iNum is 0.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      // Delegates to the buffer overload, where the count is validated.
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// Writes the GID, then the count, then the indices, then the type byte; the count must come
    /// before the indices so a reader knows how many to expect.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as the other messages; cutVer has no effect on which fields are written.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt64(this.ullSongGID);
      // The GID is the first 8 bytes; a write failure here stops the message before the count.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 8 */

      ret = destBuf.writeInt32(this.iNum);
      // The count goes out before it is checked, so a bad iNum fails only after its four bytes
      // were handed to destBuf; the byte-array overload still returns the error and leaves
      // usedSize alone.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }
      // A negative count is rejected, e.g. iNum -1 returns TDR_ERR_MINUS_REFER_VALUE.
      if (0 > this.iNum)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      // The upper bound is 100 whatever Index holds, so iNum 101 returns
      // TDR_ERR_REFER_SURPASS_COUNT even if a caller assigned a longer array.
      if (100 < this.iNum)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Catches an Index shorter than the count before the loop can index past it, e.g. after
      // unpacking 2 indices and then setting iNum to 5, Index.Length is 2 and pack returns
      // TDR_ERR_VAR_ARRAY_CONFLICT.
      if (this.Index.Length < this.iNum)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }

    /* 写入字段count = iNum,相对skip = 0, old_offset = 12 */

      for (int i = 0; i < this.iNum; i++)
      { /* 主机序转网络序 */
        // Only Index[0] through Index[iNum - 1] are written and extra slots are ignored, so a
        // 100-slot array with iNum 3 sends 12 bytes of indices.
        ret = destBuf.writeUInt32(this.Index[i]);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
          return ret;
        }        
      }

    /* 写入字段count = 1,相对skip = 0, old_offset = 412 */

      ret = destBuf.writeUInt8(this.bType);
      // The type byte just written sits right after the last index, at offset 12 + 4 × iNum (24
      // for iNum 3), not at a fixed slot, so a reader must already know iNum to find it.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // Every part of the message was written, and ret holds the type byte's write result.
      return ret;
    }

    /// <summary>
    /// Parses a delete message from the caller's array; usedSize ends as 13 + 4 × iNum when every
    /// read succeeds.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Set whatever the result, so a caller can see how far parsing got before an error.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// Reads the GID, then the count, then that many indices, then the type byte, mirroring pack's
    /// order exactly.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack; cutVer does not change how many fields are read.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt64(ref this.ullSongGID);
      // A failed GID read stops before iNum or Index is touched.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 8 */

      ret = srcBuf.readInt32(ref this.iNum);
      // From here on iNum already holds the value just read, even if the checks below reject it.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }
      // The count is validated before any allocation, so a bad count fails without building an
      // array: iNum 250 returns TDR_ERR_REFER_SURPASS_COUNT and leaves the previous Index in
      // place, while iNum itself keeps 250.
      if (0 > this.iNum)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (100 < this.iNum)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Replaces Index with exactly iNum slots, so after unpacking Index.Length equals iNum (0
      // gives an empty array); packing this instance again needs iNum no larger than that length.
      this.Index = new uint[this.iNum];

    /* 读取字段count = iNum,相对skip = 0, old_offset = 12 */

      for (int i = 0; i < this.iNum; i++)
      { /* 网络序转主机序 */
        // If a read fails partway, Index keeps the entries read so far and zeros after them, while
        // iNum still holds the full count.
        ret = srcBuf.readUInt32(ref this.Index[i]);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
          return ret;
        }        
      }

    /* 读取字段count = 1,相对skip = 0, old_offset = 412 */

      ret = srcBuf.readUInt8(ref this.bType);
      // bType is read only after every index was read, since its position depends on iNum.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // On success, iNum, Index and bType all describe the same message.
      return ret;
    }

  } /*@class CSReqDeleteSongComment*/




  /// <summary>
  /// Same three-field, 16-byte layout as CSResWriteSongComment, in the same order: result code,
  /// song GID, index.
  /// </summary>
  public class CSResDeleteSongComment : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public uint dwResult; /*错误码*/
    public ulong ullSongGID; /*歌曲GID*/
    /// <summary>
    /// Copied as it stands in both directions; no code in this class reacts to 0.
    /// </summary>
    public uint dwIndex; /*用户道聚能中心index被删除, index为0表示道聚能中心评论索引上限超过on_Numlimit,被顶掉,表示服务器评论被清空*/

    public CSResDeleteSongComment()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR and leaves all three fields untouched.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 16: four bytes of result, eight of GID, four of index.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array or a size past its end before any bytes are written.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // The caller's buffer and usedSize are updated only when every field was written.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// The fields go out at offsets 0, 4 and 12, in declaration order.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Any cutVer collapses to 1 while both version constants are 1.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt32(this.dwResult);
      // Stopping at the first failed write keeps the later fields from being written.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 4 */

      ret = destBuf.writeUInt64(this.ullSongGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 12 */

      ret = destBuf.writeUInt32(this.dwIndex);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 16-byte layout that pack writes.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // A null or empty array, or a size larger than the array, fails with no fields changed.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Reported even on failure, giving the bytes read before the error.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// Overwrites the fields in order, so a failure partway leaves a mix of new and old values.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack, so reader and writer agree on the layout.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt32(ref this.dwResult);
      // A failed first read leaves every field as it was.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 4 */

      ret = srcBuf.readUInt64(ref this.ullSongGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 12 */

      ret = srcBuf.readUInt32(ref this.dwIndex);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // All three reads succeeded.
      return ret;
    }
  } /*@class CSResDeleteSongComment*/



  /// <summary>
  /// Single-field message of one 8-byte player GID, so a packed instance takes 8 bytes.
  /// </summary>
  public class CSReqFollowPlayer : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public ulong ullPlayerGID;

    public CSReqFollowPlayer()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR and leaves ullPlayerGID as it is.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 8 and buffer refers to the writer's starting array.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // The same array checks as the other messages; size must not exceed the array length.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // A failed write leaves the caller's buffer reference and usedSize unchanged.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// One write only, so its result is the method's result.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The version clamp does not affect the single GID field.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt64(this.ullPlayerGID);
      // The only field, so an error here means nothing of the message was reported as packed.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 8-byte GID that pack writes.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Set even on failure, so it can show a short read.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// The single read decides the result.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt64(ref this.ullPlayerGID);
      // The GID is the whole message, so success here means the message is complete.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

  } /*@class CSReqFollowPlayer*/




  /// <summary>
  /// Two-field message of a result code at offset 0 and a player GID at offset 4, 12 bytes in all.
  /// </summary>
  public class CSResFollowPlayer : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public uint dwResult; /*错误码*/
    public ulong ullPlayerGID;

    public CSResFollowPlayer()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR and changes neither field.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 12.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array or a size past its end before packing.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // Output parameters change only when both fields were written.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// Writes the result code first, then the GID, matching the read order in unpack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Every cutVer collapses to 1, and both fields are always part of the layout.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt32(this.dwResult);
      // An early return keeps the GID from being written after a failed result write.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 4 */

      ret = destBuf.writeUInt64(this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 12-byte layout written by pack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // The same array checks as pack.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Reported whether or not the reads succeeded.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// Reads the result code, then the GID, overwriting each in place.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt32(ref this.dwResult);
      // If this read fails, ullPlayerGID keeps its earlier value.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 4 */

      ret = srcBuf.readUInt64(ref this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

  } /*@class CSResFollowPlayer*/




  /// <summary>
  /// Byte for byte the same layout as CSReqFollowPlayer, one 8-byte GID, so nothing in the bytes
  /// distinguishes the two messages.
  /// </summary>
  public class CSReqUnFollowPlayer : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public ulong ullPlayerGID;

    public CSReqUnFollowPlayer()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR without touching the GID.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 8.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // The same array checks as the other messages.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // A failed write leaves buffer and usedSize as the caller passed them.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// The GID is the only field written.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The version clamp has no effect on the single field.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt64(this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 8-byte GID written by pack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Set even when the read fails.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// The only read decides the result.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt64(ref this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

  } /*@class CSReqUnFollowPlayer*/




  /// <summary>
  /// Same 12-byte layout as CSResFollowPlayer: a result code at offset 0 and a player GID at offset
  /// 4.
  /// </summary>
  public class CSResUnFollowPlayer : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public uint dwResult; /*错误码*/
    public ulong ullPlayerGID;

    public CSResUnFollowPlayer()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR and leaves both fields as they are.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 12.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array or a size past its end.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // Output parameters change only after both writes succeed.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// Result code first, then GID; unpack must read them in this order.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Any cutVer becomes 1 here.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt32(this.dwResult);
      // Stops before the GID if the result code could not be written.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 写入字段count = 1,相对skip = 0, old_offset = 4 */

      ret = destBuf.writeUInt64(this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 12 bytes written by pack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Reported even on failure.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// Fields are overwritten in order, so a failed GID read leaves a new dwResult beside the old
    /// GID.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt32(ref this.dwResult);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      

    /* 读取字段count = 1,相对skip = 0, old_offset = 4 */

      ret = srcBuf.readUInt64(ref this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

  } /*@class CSResUnFollowPlayer*/




  /// <summary>
  /// One 8-byte player GID, the same layout as the follow and unfollow requests; nothing in the
  /// bytes tells these three messages apart.
  /// </summary>
  public class CSReqGetFollowingList : tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
  {
    public ulong ullPlayerGID;

    public CSReqGetFollowingList()
    {
    }

    public static readonly uint BASEVERSION = 0x1;
    public static readonly uint CURRVERSION = 0x1;

    /// <summary>
    /// Returns TDR_NO_ERROR and changes nothing.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    { 
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }

    /// <summary>
    /// On success usedSize is 8.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // The same array and size checks as every other message here.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      // A failed write leaves the caller's buffer and usedSize unchanged.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return ret;
    }

    /// <summary>
    /// Writes the single GID field.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The version clamp leaves the layout unchanged.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 写入字段count = 1,相对skip = 0, old_offset = 0 */

      ret = destBuf.writeUInt64(this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      return ret;
    }

    /// <summary>
    /// Reads the 8-byte GID written by pack.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
      // Set whether or not the read succeeded.
      usedSize = srcBuf.getUsedSize();
      return ret;
    }

    /// <summary>
    /// The single read decides the result.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // The same clamp as pack.
      if (0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if (BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      } 
    /* 读取字段count = 1,相对skip = 0, old_offset = 0 */

      ret = srcBuf.readUInt64(ref this.ullPlayerGID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
      {
        return ret;
      }      
      
      // Success means the GID, and so the whole message, was read.
      return ret;
    }

  } /*@class CSReqGetFollowingList*/




}
