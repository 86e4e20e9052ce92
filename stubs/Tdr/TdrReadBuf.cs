// Stand-in for the TDR runtime's read buffer: network byte order by default, host order after disableEndian().
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
    public class TdrReadBuf
    {
        byte[] beginPtr;
        int position;
        int length;
        bool isNetEndian = true;

        public TdrReadBuf(ref byte[] ptr, int len)
        {
            set(ref ptr, len);
        }

        public void set(ref byte[] ptr, int len)
        {
            beginPtr = ptr;
            length = len;
            position = 0;
        }

        public void disableEndian()
        {
            isNetEndian = false;
        }

        public int getUsedSize()
        {
            return position;
        }

        public int getLeftSize()
        {
            return length - position;
        }

        ReadOnlySpan<byte> Take(int pos, int n)
        {
            return new ReadOnlySpan<byte>(beginPtr, pos, n);
        }

        bool Big
        {
            get { return isNetEndian || !BitConverter.IsLittleEndian; }
        }

        TdrError.ErrorType Advance(int n)
        {
            position += n;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readInt8(ref sbyte dest)
        {
            byte b = 0;
            TdrError.ErrorType ret = readUInt8(ref b);
            dest = (sbyte)b;
            return ret;
        }

        public TdrError.ErrorType readUInt8(ref byte dest)
        {
            TdrError.ErrorType ret = readUInt8(ref dest, position);
            return ret == TdrError.ErrorType.TDR_NO_ERROR ? Advance(1) : ret;
        }

        public TdrError.ErrorType readUInt8(ref byte dest, int pos)
        {
            if (pos < 0 || pos + 1 > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            dest = beginPtr[pos];
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readInt16(ref short dest)
        {
            ushort v = 0;
            TdrError.ErrorType ret = readUInt16(ref v);
            dest = (short)v;
            return ret;
        }

        public TdrError.ErrorType readUInt16(ref ushort dest)
        {
            TdrError.ErrorType ret = readUInt16(ref dest, position);
            return ret == TdrError.ErrorType.TDR_NO_ERROR ? Advance(2) : ret;
        }

        TdrError.ErrorType readUInt16(ref ushort dest, int pos)
        {
            if (pos < 0 || pos + 2 > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            ReadOnlySpan<byte> s = Take(pos, 2);
            dest = Big ? BinaryPrimitives.ReadUInt16BigEndian(s) : BinaryPrimitives.ReadUInt16LittleEndian(s);
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readInt32(ref int dest)
        {
            uint v = 0;
            TdrError.ErrorType ret = readUInt32(ref v);
            dest = (int)v;
            return ret;
        }

        public TdrError.ErrorType readUInt32(ref uint dest)
        {
            TdrError.ErrorType ret = readUInt32(ref dest, position);
            return ret == TdrError.ErrorType.TDR_NO_ERROR ? Advance(4) : ret;
        }

        public TdrError.ErrorType readUInt32(ref uint dest, int pos)
        {
            if (pos < 0 || pos + 4 > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            ReadOnlySpan<byte> s = Take(pos, 4);
            dest = Big ? BinaryPrimitives.ReadUInt32BigEndian(s) : BinaryPrimitives.ReadUInt32LittleEndian(s);
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readUInt64(ref ulong dest)
        {
            if (position + 8 > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            ReadOnlySpan<byte> s = Take(position, 8);
            dest = Big ? BinaryPrimitives.ReadUInt64BigEndian(s) : BinaryPrimitives.ReadUInt64LittleEndian(s);
            return Advance(8);
        }

        public TdrError.ErrorType readFloat(ref float dest)
        {
            uint v = 0;
            TdrError.ErrorType ret = readUInt32(ref v);
            dest = BitConverter.UInt32BitsToSingle(v);
            return ret;
        }

        public TdrError.ErrorType readCString(ref byte[] dest, int count)
        {
            if (count < 0 || position + count > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (dest == null || dest.Length < count)
            {
                dest = new byte[count];
            }
            Array.Copy(beginPtr, position, dest, 0, count);
            return Advance(count);
        }
    }
}
