/*
 * Packs single bits, most significant first, into a caller-supplied byte array. Bits are queued,
 * and each full group of eight becomes one output byte. WriteEnd flushes the leftover bits as a
 * final zero-padded byte, and Length reports how many bytes have been written.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CBitWriter
{
    private byte[] mOutput;

    //输出 属性
    public byte[] Output
    {
        get
        {
            return mOutput;
        }
    }

    //写入长度属性
    public int Length
    {
        get
        {
            return mOutputPos;
        }
    }

    public CBitWriter(byte[] output)
    {
        mOutput = output;
        mOutputPos = 0;
    }

    public void WriteBits(byte bits, int bitCnt)
    {
        for (int i = 0; i < bitCnt; ++i)
        {
            // Writes the low bitCnt bits of bits from the highest down; bits=5 with bitCnt=3
            // writes 1, 0, 1.
            WriteBit((bits & (1 << (bitCnt - i - 1))) > 0);
        }
    }

    public void WriteBit(bool bit)
    {
        mBuffer.Enqueue((byte)(bit ? 1 : 0));
        // Once the array is full, bits keep queueing but are no longer written out.
        if (mBuffer.Count >= 8 && mOutput.Length > mOutputPos)//每拼够8个1或0则可以输出一个ASCII字符
        {
            byte curByte = 0;
            for (int i = 0; i < 8; ++i)
            {
                curByte |= (byte)(mBuffer.Dequeue() << (7 - i));
            }
            mOutput[mOutputPos] = curByte;
            mOutputPos++;
        }
    }

    public void WriteEnd()
    {
        if (mBuffer.Count >= 8)
        {
            throw new Exception();
        }
        if (mOutput.Length > mOutputPos)
        {
            byte curByte = 0;
            int remainCnt = mBuffer.Count;
            for (int i = 0; i < remainCnt; ++i)
            {
                // Leftover bits fill the high end of the byte, so pending 1,1,0 give 0xC0. With
                // none pending, a zero byte is still written.
                curByte |= (byte)(mBuffer.Dequeue() << (7 - i));
            }
            mOutput[mOutputPos] = curByte;
            mOutputPos++;
        }
    }

    private Queue<byte> mBuffer = new Queue<byte>();
    private int mOutputPos;
}
