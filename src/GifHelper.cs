/*
 * Decodes one chosen frame of a GIF held in a stream into a Texture2D the size of the logical
 * screen. GifToTexture walks the file's blocks in order: it reads the header and optional global
 * colour table, keeps the transparent index from each graphic control extension, and for each
 * image descriptor reads its optional local table and compressed data. Only the requested frame is
 * expanded, through DecodeLzw and, for interlaced frames, InterlacedRow. ReadColorTable and
 * ReadSubBlocks do the byte-level reads that keep the stream aligned on the next block.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Decodes one frame of a GIF (87a/89a) into a texture of the image's logical size. Pixels the
/// frame does not cover, and its transparent colour, are left clear.
/// </summary>
public static class GifHelper
{
    /// <summary>
    /// frameIdx counts the images in the file from 0. Returns null when the data is no GIF or has
    /// fewer frames.
    /// </summary>
    public static Texture2D GifToTexture(MemoryStream stream, int frameIdx)
    {
        // Reading starts at the stream's current position, so the GIF must begin there.
        BinaryReader reader = new BinaryReader(stream);
        string signature = new string(reader.ReadChars(3));
        reader.ReadChars(3);    // version
        if (signature != "GIF")
        {
            return null;
        }

        int width = reader.ReadUInt16();
        int height = reader.ReadUInt16();
        byte packed = reader.ReadByte();
        reader.ReadByte();      // background colour index
        reader.ReadByte();      // pixel aspect ratio
        Color[] globalTable = null;
        if ((packed & 0x80) != 0)
        {
            // The low three bits hold n and the table has 2^(n+1) entries, so n = 7 gives 2 << 7 =
            // 256 colours of 3 bytes each.
            globalTable = ReadColorTable(reader, 2 << (packed & 0x07));
        }

        int transparentIdx = -1;
        int curFrame = 0;
        // The walk also stops at any byte that is neither an extension nor an image, such as the
        // trailer 0x3B.
        while (stream.Position < stream.Length)
        {
            byte block = reader.ReadByte();
            if (block == 0x21)
            {
                byte label = reader.ReadByte();
                // Every extension is read in full, including the ones that are ignored, so the
                // next read lands on the next block.
                byte[] data = ReadSubBlocks(reader);
                // graphic control extension: flags, delay (2), transparent index
                if (label == 0xF9 && data.Length >= 4)
                {
                    // Bit 0 of the flags says a transparent colour is set; after the two delay
                    // bytes, byte 3 holds its index. It applies to the next image only and is
                    // reset after each frame.
                    transparentIdx = (data[0] & 0x01) != 0 ? data[3] : -1;
                }
            }
            else if (block == 0x2C)
            {
                int left = reader.ReadUInt16();
                int top = reader.ReadUInt16();
                int frameWidth = reader.ReadUInt16();
                int frameHeight = reader.ReadUInt16();
                byte framePacked = reader.ReadByte();
                Color[] table = globalTable;
                if ((framePacked & 0x80) != 0)
                {
                    table = ReadColorTable(reader, 2 << (framePacked & 0x07));
                }
                int minCodeSize = reader.ReadByte();
                // Skipped frames must still have their data read to move the stream past them.
                byte[] lzwData = ReadSubBlocks(reader);

                if (curFrame == frameIdx)
                {
                    // If the data ends early, the remaining indices stay 0 and draw colour 0.
                    byte[] indices = DecodeLzw(lzwData, minCodeSize, frameWidth * frameHeight);
                    // A new Color array is all (0,0,0,0), so pixels no frame covers stay clear.
                    Color[] pixels = new Color[width * height];
                    bool interlaced = (framePacked & 0x40) != 0;
                    for (int i = 0; i < frameHeight; ++i)
                    {
                        // Stored rows come out of order when interlaced: for 20 rows, pass one
                        // holds rows 0, 8 and 16, so stored row 3 is image row 4.
                        int row = interlaced ? InterlacedRow(i, frameHeight) : i;
                        int y = top + row;
                        if (y >= height)
                        {
                            continue;
                        }
                        for (int x = 0; x < frameWidth && left + x < width; ++x)
                        {
                            int idx = indices[i * frameWidth + x];
                            // The length test drops indices past a smaller table; without any
                            // table the frame stays clear.
                            if (idx != transparentIdx && table != null && idx < table.Length)
                            {
                                // textures start at the bottom row
                                pixels[(height - 1 - y) * width + left + x] = table[idx];
                            }
                        }
                    }
                    Texture2D texture = new Texture2D(width, height);
                    texture.SetPixels(pixels);
                    texture.Apply();
                    return texture;
                }
                // Only image descriptors count as frames, not extensions.
                ++curFrame;
                transparentIdx = -1;
            }
            else
            {
                break;
            }
        }
        return null;
    }

    static Color[] ReadColorTable(BinaryReader reader, int count)
    {
        Color[] table = new Color[count];
        for (int i = 0; i < count; ++i)
        {
            byte[] rgb = reader.ReadBytes(3);
            table[i] = new Color(rgb[0] / 255.0f, rgb[1] / 255.0f, rgb[2] / 255.0f, 1.0f);
        }
        return table;
    }

    static byte[] ReadSubBlocks(BinaryReader reader)
    {
        List<byte> data = new List<byte>();
        // Sub-blocks are a length byte followed by that many bytes, and a zero length ends the
        // chain.
        int size = reader.ReadByte();
        while (size > 0)
        {
            data.AddRange(reader.ReadBytes(size));
            size = reader.ReadByte();
        }
        return data.ToArray();
    }

    /// <summary>
    /// Row of the image that the i-th stored row of an interlaced frame holds (passes of rows
    /// 0,8,16…; 4,12…; 2,6…; 1,3…).
    /// </summary>
    static int InterlacedRow(int i, int height)
    {
        // For height 10 the passes give rows 0,8; 4; 2,6; then 1,3,5,7,9, which is 2+1+2+5 = 10
        // stored rows.
        int pass1 = (height + 7) / 8;
        if (i < pass1)
        {
            return i * 8;
        }
        i -= pass1;
        int pass2 = (height + 3) / 8;
        if (i < pass2)
        {
            return 4 + i * 8;
        }
        i -= pass2;
        int pass3 = (height + 1) / 4;
        if (i < pass3)
        {
            return 2 + i * 4;
        }
        i -= pass3;
        return 1 + i * 2;
    }

    /// <summary>
    /// Variable-length-code LZW of GIF, codes packed from the low bits of each byte.
    /// </summary>
    static byte[] DecodeLzw(byte[] data, int minCodeSize, int pixelCount)
    {
        byte[] output = new byte[pixelCount];
        // With minCodeSize 8, clear is 256, end is 257, the first new code is 258 and codes start
        // at 9 bits.
        int clearCode = 1 << minCodeSize;
        int endCode = clearCode + 1;
        // GIF codes are at most 12 bits, so the dictionary holds 4096 entries. The stack has room
        // for one full string plus the extra byte pushed in the code-not-yet-known case.
        short[] prefix = new short[4096];
        byte[] suffix = new byte[4096];
        byte[] stack = new byte[4097];

        for (int i = 0; i < clearCode; ++i)
        {
            prefix[i] = -1;
            suffix[i] = (byte)i;
        }

        int codeSize = minCodeSize + 1;
        int nextCode = endCode + 1;
        int oldCode = -1;
        byte firstByte = 0;
        int bitBuf = 0;
        int bitCnt = 0;
        int outPos = 0;
        int dataPos = 0;

        while (outPos < pixelCount)
        {
            while (bitCnt < codeSize && dataPos < data.Length)
            {
                // New bytes go above the bits already held, so codes are taken from the low end.
                bitBuf |= data[dataPos++] << bitCnt;
                bitCnt += 8;
            }
            if (bitCnt < codeSize)
            {
                break;
            }
            int code = bitBuf & ((1 << codeSize) - 1);
            bitBuf >>= codeSize;
            bitCnt -= codeSize;

            if (code == clearCode)
            {
                codeSize = minCodeSize + 1;
                nextCode = endCode + 1;
                oldCode = -1;
                continue;
            }
            if (code == endCode)
            {
                break;
            }
            // The first code after a clear is a single root byte and adds no dictionary entry.
            if (oldCode == -1)
            {
                firstByte = suffix[code];
                output[outPos++] = firstByte;
                oldCode = code;
                continue;
            }

            int inCode = code;
            int top = 0;
            // A code that is not yet defined stands for the previous string plus its own first
            // byte. That byte is pushed first so it comes out last.
            if (code >= nextCode)
            {
                stack[top++] = firstByte;
                code = oldCode;
            }
            // Following the prefix chain pushes the string backwards until it reaches a root code,
            // whose byte is the string's first.
            while (code >= clearCode)
            {
                stack[top++] = suffix[code];
                code = prefix[code];
            }
            firstByte = suffix[code];
            stack[top++] = firstByte;

            // The new entry is the previous string plus this string's first byte. Once 4096
            // entries exist, none are added until a clear code.
            if (nextCode < 4096)
            {
                prefix[nextCode] = (short)oldCode;
                suffix[nextCode] = firstByte;
                ++nextCode;
                // The width grows when the next code reaches 2^codeSize, for example at 512 going
                // from 9 to 10 bits, and it stops at 12 bits.
                if (nextCode == (1 << codeSize) && codeSize < 12)
                {
                    ++codeSize;
                }
            }
            oldCode = inCode;

            // Popping the stack restores the string's order, and bytes beyond pixelCount are
            // dropped.
            while (top > 0 && outPos < pixelCount)
            {
                output[outPos++] = stack[--top];
            }
        }
        return output;
    }
}
