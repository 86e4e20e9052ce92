// Stand-in for the TDR runtime's write buffer: network byte order, reserve and write back at a position.
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
    public class TdrWriteBuf
    {
        byte[] beginPtr;
        int position;
        int length;

        public TdrWriteBuf(ref byte[] ptr, int len)
        {
            set(ref ptr, len);
        }

        public void set(ref byte[] ptr, int len)
        {
            beginPtr = ptr;
            length = len;
            position = 0;
        }

        public int getUsedSize()
        {
            return position;
        }

        public byte[] getBeginPtr()
        {
            return beginPtr;
        }

        public TdrError.ErrorType reserve(int gap)
        {
            if (gap < 0 || position + gap > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            position += gap;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        Span<byte> Slot(int pos, int n)
        {
            if (pos < 0 || pos + n > length)
            {
                return Span<byte>.Empty;
            }
            return new Span<byte>(beginPtr, pos, n);
        }

        TdrError.ErrorType Put(Span<byte> slot, int n, bool advance)
        {
            if (slot.Length != n)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            if (advance)
            {
                position += n;
            }
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType writeInt8(sbyte src)
        {
            return writeUInt8((byte)src);
        }

        public TdrError.ErrorType writeUInt8(byte src)
        {
            TdrError.ErrorType ret = writeUInt8(src, position);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                position += 1;
            }
            return ret;
        }

        public TdrError.ErrorType writeUInt8(byte src, int pos)
        {
            Span<byte> s = Slot(pos, 1);
            if (s.Length == 1)
            {
                s[0] = src;
            }
            return Put(s, 1, false);
        }

        public TdrError.ErrorType writeInt16(short src)
        {
            return writeUInt16((ushort)src);
        }

        public TdrError.ErrorType writeUInt16(ushort src)
        {
            Span<byte> s = Slot(position, 2);
            if (s.Length == 2)
            {
                BinaryPrimitives.WriteUInt16BigEndian(s, src);
            }
            return Put(s, 2, true);
        }

        public TdrError.ErrorType writeInt32(int src)
        {
            return writeUInt32((uint)src);
        }

        public TdrError.ErrorType writeUInt32(uint src)
        {
            TdrError.ErrorType ret = writeUInt32(src, position);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                position += 4;
            }
            return ret;
        }

        public TdrError.ErrorType writeUInt32(uint src, int pos)
        {
            Span<byte> s = Slot(pos, 4);
            if (s.Length == 4)
            {
                BinaryPrimitives.WriteUInt32BigEndian(s, src);
            }
            return Put(s, 4, false);
        }

        public TdrError.ErrorType writeUInt64(ulong src)
        {
            Span<byte> s = Slot(position, 8);
            if (s.Length == 8)
            {
                BinaryPrimitives.WriteUInt64BigEndian(s, src);
            }
            return Put(s, 8, true);
        }

        public TdrError.ErrorType writeFloat(float src)
        {
            return writeUInt32(BitConverter.SingleToUInt32Bits(src));
        }

        public TdrError.ErrorType writeCString(byte[] src, int count)
        {
            if (src == null)
            {
                return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
            }
            Span<byte> s = Slot(position, count);
            if (s.Length == count && count <= src.Length)
            {
                new ReadOnlySpan<byte>(src, 0, count).CopyTo(s);
                return Put(s, count, true);
            }
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
        }
    }
}
