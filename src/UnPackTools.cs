using System;

/// <summary>
/// Unwraps the packed container in which the resource server may store a file.
///
/// Container format (defined here): the 4 ASCII bytes "PACK", the CRC-32 (IEEE, as in zip) of
/// the payload as a little-endian uint32, then the payload itself, not compressed. Any other file
/// is not packed and is used as it is.
/// </summary>
public static class UnPackTools
{
    static readonly byte[] cMagic = new byte[] { (byte)'P', (byte)'A', (byte)'C', (byte)'K' };
    const int cHeadSize = 8;

    static uint[] sCrcTable;

    /// <summary>
    /// Returns the payload (or data itself when it is not packed, or when unpack is false).
    /// crcSuccess is false only when checkCrc is set and a packed file's CRC does not match.
    /// </summary>
    public static byte[] UnPackData(byte[] data, bool checkCrc, bool unpack, out bool isPackData, out bool crcSuccess)
    {
        isPackData = IsPackData(data);
        crcSuccess = true;
        if (!isPackData)
        {
            return data;
        }

        int payloadLen = data.Length - cHeadSize;
        if (checkCrc)
        {
            uint crc = BitConverter.ToUInt32(data, cMagic.Length);
            if (!BitConverter.IsLittleEndian)
            {
                crc = (crc >> 24) | ((crc >> 8) & 0xFF00) | ((crc << 8) & 0xFF0000) | (crc << 24);
            }
            crcSuccess = Crc32(data, cHeadSize, payloadLen) == crc;
        }

        if (!unpack)
        {
            return data;
        }
        byte[] payload = new byte[payloadLen];
        Array.Copy(data, cHeadSize, payload, 0, payloadLen);
        return payload;
    }

    static bool IsPackData(byte[] data)
    {
        if (data == null || data.Length < cHeadSize)
        {
            return false;
        }
        for (int i = 0; i < cMagic.Length; ++i)
        {
            if (data[i] != cMagic[i])
            {
                return false;
            }
        }
        return true;
    }

    static uint Crc32(byte[] data, int offset, int count)
    {
        if (sCrcTable == null)
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; ++n)
            {
                uint c = n;
                for (int k = 0; k < 8; ++k)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            sCrcTable = table;
        }

        uint crc = 0xFFFFFFFFu;
        for (int i = offset; i < offset + count; ++i)
        {
            crc = sCrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
        }
        return crc ^ 0xFFFFFFFFu;
    }
}
