/*
 * Defines the binary records of a file upload: a 16-byte packet header, an upload request and the
 * server's reply. The upload request carries a check key, a 20-byte file key, a data length, and a
 * 64-bit size and offset that are each split into two 32-bit halves. The reply carries a
 * completion flag and the next offset. Writers place each integer in network byte order into a
 * caller-supplied buffer and return the bytes written. Readers parse through TdrReadBuf and return
 * the bytes consumed. IXLANEX_PROTO holds the key length, command and success code that both sides
 * use.
 */
namespace IXLANEX
{
    using System;
    using System.Net;
    using tsf4g_tdr_csharp;
    public class IXLANEX_HTTP_HEADER
    {
        public uint magicNum; //包头的魔数，0xabcd9876
        public uint cmd; //可以用作业务,http的cmd
        public uint reserved;
        public uint body_len; //包体的长度

        /// <summary>
        /// On little-endian hosts the value is first converted to network byte order, so 1007 is
        /// written as bytes 00 00 03 EF; offset advances by 4, and DestBuff must have room for
        /// those 4 bytes.
        /// </summary>
        public void WriteUInt(uint src, ref byte[] DestBuff, ref int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                src = (uint)(IPAddress.HostToNetworkOrder((int)src));
            }
            byte[] tmpBytes = BitConverter.GetBytes(src);
            for (int i = 0; i < tmpBytes.GetLength(0); i++)
            {
                DestBuff[offset++] = tmpBytes[i];
            }
        }

        /// <summary>
        /// Assigns magicNum itself and writes the same four prefix bytes every time, then cmd,
        /// reserved and body_len, for a return value of 16.
        /// </summary>
        public int Pack(ref byte[] buff)
        {
            int offset = 0;
            magicNum = 2882377846;
            buff[offset++] = 171;
            buff[offset++] = 205;
            buff[offset++] = 152;
            buff[offset++] = 118;
            WriteUInt(cmd, ref buff, ref offset);
            WriteUInt(reserved, ref buff, ref offset);
            WriteUInt(body_len, ref buff, ref offset);
            return offset;
        }

        /// <summary>
        /// Reads the four fields in the same order they are packed and returns the number of bytes
        /// TdrReadBuf consumed.
        /// </summary>
        public int UnPacked(byte[] buff)
        {
            TdrReadBuf TdrData = new TdrReadBuf(ref buff, buff.Length);
            //magicNum
            TdrData.readUInt32(ref magicNum);
            //cmd
            TdrData.readUInt32(ref cmd);
            //reserved
            TdrData.readUInt32(ref reserved);
            //body_len
            TdrData.readUInt32(ref body_len);
            return TdrData.getUsedSize();
        }
    }

    public class IXLANEX_PROTO
    {
        public static int FTN_UPLOAD_KEY_LEN = 304;
        public static uint FTN_HTTP_CMD_UPLOAD_SUPER4G_FILE = 1007; //支持大文件上传
        public static int UPLOADFILE_SUCCESS = 200; //设备上传成功
    }

    public class IXLANEX_HTTP_UPLOAD
    {
        public ushort uKeyLen;
        public byte[] cKey;
        public ushort uFilekeyLen;
        public byte[] fileKey;
        public uint fileSize; //文件大小低四个字节
        public uint offset;
        public uint dataLen;
        public uint fileSizeH; //文件大小高四个字节
        public uint offSetH; //偏移量高四个字节

        public IXLANEX_HTTP_UPLOAD()
        {
            // Pack copies both arrays whole, so the record size depends on these lengths:
            // FTN_UPLOAD_KEY_LEN bytes for the check key and 20 for the file key.
            cKey = new byte[IXLANEX_PROTO.FTN_UPLOAD_KEY_LEN];
            fileKey = new byte[20];
        }

        public void WriteUShort(ushort src, ref byte[] DestBuff, ref int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                src = (ushort)(IPAddress.HostToNetworkOrder((short)src));
            }
            byte[] tmpBytes = BitConverter.GetBytes(src);
            for (int i = 0; i < tmpBytes.GetLength(0); i++)
            {
                DestBuff[offset++] = tmpBytes[i];
            }
        }

        public void WriteUInt(uint src, ref byte[] DestBuff, ref int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                src = (uint)(IPAddress.HostToNetworkOrder((int)src));
            }
            byte[] tmpBytes = BitConverter.GetBytes(src);
            for (int i = 0; i < tmpBytes.GetLength(0); i++)
            {
                DestBuff[offset++] = tmpBytes[i];
            }
        }
        /// <summary>
        /// With the default arrays this writes 2 + 304 + 2 + 20 + 5 × 4 = 348 bytes; uKeyLen and
        /// uFilekeyLen are written as set and are not derived from the arrays.
        /// </summary>
        public int Pack(ref byte[] buff)
        {
            int offset = 0;
            WriteUShort(uKeyLen, ref buff, ref offset);
            Array.Copy(cKey, 0, buff, offset, cKey.Length);
            offset += cKey.Length;
            WriteUShort(uFilekeyLen, ref buff, ref offset);
            Array.Copy(fileKey, 0, buff, offset, fileKey.Length);
            offset += fileKey.Length;
            WriteUInt(fileSize, ref buff, ref offset);
            WriteUInt(this.offset, ref buff, ref offset);
            WriteUInt(dataLen, ref buff, ref offset);
            WriteUInt(fileSizeH, ref buff, ref offset);
            WriteUInt(offSetH, ref buff, ref offset);
            return offset;
        }
    }

    public class FtnHttpSuper4GUploadRsp
    {
        public char flag; //1：表示上传已经完成，0表示未完成
        public uint next_offset; //服务器已经收到的文件偏移量，低4个字节
        public uint next_offsetH; //服务器已经收到的文件偏移量，高4个字节
        

        /// <summary>
        /// Reads a 1-byte flag and two 32-bit offsets, nine bytes in all, and stores the flag byte
        /// as a char whose numeric value is the flag.
        /// </summary>
        public int UnPacked(ref byte[] buff)
        {
            TdrReadBuf TdrData = new TdrReadBuf(ref buff, buff.Length);
            //flag
            byte tmpFlag = 0;
            TdrData.readUInt8(ref tmpFlag);
            flag = (char)tmpFlag;
            //next_offset
            TdrData.readUInt32(ref next_offset);
            //next_offsetH
            TdrData.readUInt32(ref next_offsetH);
            return TdrData.getUsedSize();
        }
    }
}
