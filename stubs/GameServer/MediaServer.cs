// Stands in for the media servers that the game server's replies name: the upload server of
// CS_RES_MEDIA_UPLOAD_INFO (server name and port) and the download server of the URL in
// CS_RES_MEDIA_DOWNLOAD_INFO. The game server stand-in's loopback listener with its own Serve:
// plain HTTP/1.1, each connection kept for several requests:
//   POST /ftn_handler  an upload block as StreamMediaUpload sends it: the 16-byte header (cmd 1007),
//                      the upload part (check key, file key, size, offset, length), then the data.
//                      The data is written at its offset into the stored file named after the file
//                      key (hex) in <folder>/uploads; the answer is 200 with the next offset, flag 1
//                      once the whole file is in.
//   GET /.../NAME      the stored upload NAME, else the file NAME of the folder, with
//                      Content-Length, then the connection closes; 404 when there is none.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Text;
using IXLANEX;

public class MediaServer : GameServer
{
	const int UploadPartLength = 348;

	readonly string mUploads;

	public MediaServer(int port, string folder) : base(port, folder)
	{
		mUploads = Path.Combine(folder, "uploads");
		Directory.CreateDirectory(mUploads);
	}

	protected override void Serve(TcpClient client)
	{
		try
		{
			NetworkStream stream = client.GetStream();
			string head;
			while ((head = ReadHead(stream)) != null)
			{
				string[] lines = head.Split("\r\n");
				string[] request = lines[0].Split(' ');
				int length = 0;
				foreach (string line in lines)
				{
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
				}
				byte[] body = new byte[length];
				if (!ReadFully(stream, body, length)) break;
				byte[] answer = request[0] == "POST" && request[1] == "/ftn_handler" ? Upload(body) : request[0] == "GET" ? Download(request[1]) : Answer("400 Bad Request", new byte[0]);
				stream.Write(answer, 0, answer.Length);
				if (request[0] == "GET") break;
			}
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
		client.Close();
	}

	byte[] Upload(byte[] body)
	{
		IXLANEX_HTTP_HEADER header = new IXLANEX_HTTP_HEADER();
		header.UnPacked(body);
		if (header.cmd != IXLANEX_PROTO.FTN_HTTP_CMD_UPLOAD_SUPER4G_FILE || body.Length < 16 + UploadPartLength) return Answer("400 Bad Request", new byte[0]);
		ReadOnlySpan<byte> part = body.AsSpan(16, UploadPartLength);
		string fileKey = Convert.ToHexString(part.Slice(308, 20)).ToLowerInvariant();
		ulong fileSize = ((ulong)BinaryPrimitives.ReadUInt32BigEndian(part.Slice(340)) << 32) | BinaryPrimitives.ReadUInt32BigEndian(part.Slice(328));
		ulong offset = ((ulong)BinaryPrimitives.ReadUInt32BigEndian(part.Slice(344)) << 32) | BinaryPrimitives.ReadUInt32BigEndian(part.Slice(332));
		int dataLength = (int)BinaryPrimitives.ReadUInt32BigEndian(part.Slice(336));
		using (FileStream file = new FileStream(Path.Combine(mUploads, fileKey), FileMode.OpenOrCreate))
		{
			file.Seek((long)offset, SeekOrigin.Begin);
			file.Write(body, 16 + UploadPartLength, dataLength);
		}
		ulong next = offset + (ulong)dataLength;
		byte[] reply = new byte[16 + 9];
		header.body_len = 9;
		header.Pack(ref reply);
		reply[16] = (byte)(next >= fileSize ? 1 : 0);
		BinaryPrimitives.WriteUInt32BigEndian(reply.AsSpan(17), (uint)next);
		BinaryPrimitives.WriteUInt32BigEndian(reply.AsSpan(21), (uint)(next >> 32));
		return Answer("200 OK", reply);
	}

	byte[] Download(string target)
	{
		int query = target.IndexOf('?');
		string name = Path.GetFileName(Uri.UnescapeDataString(query < 0 ? target : target.Substring(0, query)));
		foreach (string folder in new[] { mUploads, mReplyFolder })
		{
			string file = Path.Combine(folder, name);
			if (name.Length > 0 && File.Exists(file)) return Answer("200 OK", File.ReadAllBytes(file));
		}
		return Answer("404 Not Found", new byte[0]);
	}

	static byte[] Answer(string status, byte[] body)
	{
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\n\r\n");
		byte[] answer = new byte[head.Length + body.Length];
		head.CopyTo(answer, 0);
		body.CopyTo(answer, head.Length);
		return answer;
	}

	public static string ReadHead(NetworkStream stream)
	{
		StringBuilder head = new StringBuilder();
		int b;
		while ((b = stream.ReadByte()) >= 0)
		{
			head.Append((char)b);
			if (head.Length >= 4 && head[head.Length - 1] == '\n' && head.ToString(head.Length - 4, 4) == "\r\n\r\n") return head.ToString(0, head.Length - 4);
		}
		return null;
	}
}
