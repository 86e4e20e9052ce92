// Stand-in for the anti-cheat SDK's key source behind the TssSdt value slots: random XOR keys and a slot ring size.
using System;

public static class TssSdtDataTypeFactory
{
    static readonly Random mRandom = new Random();

    static int Next()
    {
        lock (mRandom)
        {
            return mRandom.Next();
        }
    }

    public static int GetValueArraySize()
    {
        return 3;
    }

    public static int GetRandomValueIndex()
    {
        return Next();
    }

    public static byte GetByteXORKey()
    {
        return (byte)Next();
    }

    public static short GetShortXORKey()
    {
        return (short)Next();
    }

    public static ushort GetUshortXORKey()
    {
        return (ushort)Next();
    }

    public static int GetIntXORKey()
    {
        return Next();
    }

    public static uint GetUintXORKey()
    {
        return (uint)Next();
    }

    public static long GetLongXORKey()
    {
        return ((long)Next() << 32) | (uint)Next();
    }

    public static ulong GetUlongXORKey()
    {
        return (ulong)GetLongXORKey();
    }

    public static float GetFloatXORValue(float v, byte key)
    {
        uint k = key * 0x01010101u;
        return BitConverter.UInt32BitsToSingle(BitConverter.SingleToUInt32Bits(v) ^ k);
    }

    public static double GetDoubleXORValue(double v, byte key)
    {
        ulong k = key * 0x0101010101010101ul;
        return BitConverter.UInt64BitsToDouble(BitConverter.DoubleToUInt64Bits(v) ^ k);
    }
}
