// Stand-in for the LZMA range decoder (SevenZip.Compression.RangeCoder Decoder and BitDecoder) that
// src/SevenZip's BitTreeDecoder builds on: binary arithmetic decoding with 11-bit adaptive probabilities.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    public class Decoder
    {
        internal uint mWidth;
        internal uint mValue;
        Stream mInput;

        public void Init(Stream stream)
        {
            mInput = stream;
            mWidth = uint.MaxValue;
            mValue = 0;
            for (int i = 0; i < 5; i++)
            {
                ShiftIn();
            }
        }

        void ShiftIn()
        {
            int next = mInput.ReadByte();
            mValue = (mValue << 8) | (uint)(next < 0 ? 0 : next);
        }

        // Keeps at least 24 bits of precision in the interval.
        internal void Refill()
        {
            while (mWidth < (1u << 24))
            {
                ShiftIn();
                mWidth <<= 8;
            }
        }
    }

    public struct BitDecoder
    {
        const int cProbBits = 11;
        const int cAdaptShift = 5;

        // Probability of a 0 bit, in units of 1/2048; zero until Init.
        uint mZeroOdds;

        public void Init()
        {
            mZeroOdds = 1u << (cProbBits - 1);
        }

        public uint Decode(Decoder decoder)
        {
            uint split = (decoder.mWidth >> cProbBits) * mZeroOdds;
            uint bit = decoder.mValue < split ? 0u : 1u;
            if (bit == 0)
            {
                decoder.mWidth = split;
                mZeroOdds += ((1u << cProbBits) - mZeroOdds) >> cAdaptShift;
            }
            else
            {
                decoder.mWidth -= split;
                decoder.mValue -= split;
                mZeroOdds -= mZeroOdds >> cAdaptShift;
            }
            decoder.Refill();
            return bit;
        }
    }
}
