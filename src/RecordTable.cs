using System;
using System.Collections.Generic;
using ResTable;

/// <summary>
/// Reading of a table file.
///
/// Table file format (defined here): a cHeadsize (140) byte header, then the rows. Header, host
/// byte order: int32 row count at 0, int32 row size in bytes at 4, the rest zero. Each row takes
/// exactly row size bytes and is read by the row class's own load (TDR, host order). A row's key
/// is its first field, mKeysize (4 or 2) bytes, unsigned; rows are stored in key order.
/// </summary>
public partial class RecordTable<T> where T : tsf4g_csharp_interface, new()
{
    /// <summary>
    /// Loads every row into mItemList (file order) and mItemMap (by key). For each id of
    /// idxSection, mIdxSection keeps the index of the first row whose key is not below it, so a
    /// section runs from its index to the next one's. Returns false when the file is short or a
    /// row fails to load; the rows read before stay.
    /// </summary>
    public bool Load(byte[] data, uint[] idxSection)
    {
        mIdxSection = new Dictionary<uint, int>();
        if (data == null || data.Length < cHeadsize)
        {
            return false;
        }

        int count = BitConverter.ToInt32(data, 0);
        int rowSize = BitConverter.ToInt32(data, 4);
        if (count < 0 || rowSize < 0 || (count > 0 && rowSize == 0) || (long)cHeadsize + (long)count * rowSize > data.Length)
        {
            return false;
        }

        byte[] rowBuf = new byte[rowSize];
        for (int i = 0; i < count; ++i)
        {
            Array.Copy(data, cHeadsize + i * rowSize, rowBuf, 0, rowSize);

            T row = new T();
            int usedSize = 0;
            if (row.load(ref rowBuf, rowSize, ref usedSize, 0u) != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return false;
            }

            mItemList.Add(row);
            mItemMap[GetKey(data, i, rowSize)] = row;
        }

        if (idxSection != null)
        {
            for (int s = 0; s < idxSection.Length; ++s)
            {
                int idx = 0;
                while (idx < mItemList.Count && GetKey(data, idx, rowSize) < idxSection[s])
                {
                    ++idx;
                }
                mIdxSection[idxSection[s]] = idx;
            }
        }
        return true;
    }

    uint GetKey(byte[] data, int idx, int rowSize)
    {
        int offset = cHeadsize + idx * rowSize;
        return mKeysize == 2 ? BitConverter.ToUInt16(data, offset) : BitConverter.ToUInt32(data, offset);
    }
}
