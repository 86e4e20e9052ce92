// Stands in for the game server: not a game server, no game rules. It listens on loopback, reads
// each frame (CSMsgHead + request body) with the game's own csproto classes and answers each
// request with its response command (the CS_RES_* named like the CS_REQ_* in csprotoMacros),
// result 0 and empty fields. A reply file <folder>/<CS_REQ_NAME>.xml replaces that answer: its
// root <reply> holds elements named after commands (CS_RES_*, CS_NOTIFY_*), each sent in order,
// with child elements in the csproto field names filled in by reflection (repeated elements fill
// an array; a byte array given as one element takes its text as a C string, given as repeated
// elements takes one number each, e.g. <szPositionList>1</szPositionList><szPositionList>2</szPositionList>).
// An element <close/> closes the connection after the frames before it. An element that names no
// command, or one holding a field that its message lacks, is reported on standard error and not sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using csproto;
using tsf4g_tdr_csharp;

public class GameServer
{
	const int HeadLength = 12;
	const uint CutVersion = 8;

	static readonly Dictionary<string, int> sCommandIds = new Dictionary<string, int>();
	static readonly Dictionary<int, string> sCommandNames = new Dictionary<int, string>();

	readonly TcpListener mListener;
	protected readonly string mReplyFolder;
	readonly List<TcpClient> mClients = new List<TcpClient>();
	readonly List<int> mRequests = new List<int>();

	static GameServer()
	{
		foreach (FieldInfo field in typeof(csprotoMacros).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.Name.StartsWith("CS_") && field.FieldType == typeof(int))
			{
				int id = (int)field.GetValue(null);
				sCommandIds[field.Name] = id;
				if (!sCommandNames.ContainsKey(id)) sCommandNames[id] = field.Name;
			}
		}
	}

	public GameServer(int port, string replyFolder)
	{
		mReplyFolder = replyFolder;
		mListener = new TcpListener(IPAddress.Loopback, port);
	}

	// Whether a request with this command id has come in.
	public bool Received(int cmdId)
	{
		lock (mRequests) return mRequests.Contains(cmdId);
	}

	public void Start()
	{
		mListener.Start();
		new Thread(AcceptLoop) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		mListener.Stop();
		lock (mClients)
		{
			foreach (TcpClient client in mClients) client.Close();
		}
	}

	void AcceptLoop()
	{
		try
		{
			while (true)
			{
				TcpClient client = mListener.AcceptTcpClient();
				client.NoDelay = true;
				lock (mClients) mClients.Add(client);
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
	}

	protected virtual void Serve(TcpClient client)
	{
		try
		{
			NetworkStream stream = client.GetStream();
			byte[] head = new byte[HeadLength];
			while (ReadFully(stream, head, HeadLength))
			{
				CSMsgHead reqHead = new CSMsgHead();
				int used = 0;
				reqHead.unpack(ref head, HeadLength, ref used, CutVersion);
				int bodyLength = (int)reqHead.dwPkgLength - HeadLength;
				byte[] body = new byte[Math.Max(bodyLength, 1)];
				if (bodyLength < 0 || !ReadFully(stream, body, bodyLength)) break;
				CSMsgReqBody reqBody = new CSMsgReqBody();
				reqBody.construct(reqHead.iCmdID);
				used = 0;
				reqBody.unpack(reqHead.iCmdID, ref body, bodyLength, ref used, CutVersion);
				lock (mRequests) mRequests.Add(reqHead.iCmdID);
				foreach (byte[] frame in Answer(reqHead))
				{
					if (frame == null) throw new IOException("closed by the reply");
					stream.Write(frame, 0, frame.Length);
				}
			}
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
		client.Close();
	}

	protected static bool ReadFully(NetworkStream stream, byte[] buffer, int count)
	{
		int got = 0;
		while (got < count)
		{
			int n = stream.Read(buffer, got, count - got);
			if (n <= 0) return false;
			got += n;
		}
		return true;
	}

	List<byte[]> Answer(CSMsgHead reqHead)
	{
		List<byte[]> frames = new List<byte[]>();
		string reqName;
		sCommandNames.TryGetValue(reqHead.iCmdID, out reqName);
		string file = reqName == null ? null : Path.Combine(mReplyFolder, reqName + ".xml");
		if (file != null && File.Exists(file))
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (!(node is XmlElement)) continue;
				int cmdId;
				if (node.Name == "close") frames.Add(null);
				else if (!sCommandIds.TryGetValue(node.Name, out cmdId)) Console.Error.WriteLine("game server stand-in: " + file + ": no command " + node.Name);
				else
				{
					try { frames.Add(Frame(cmdId, (XmlElement)node, reqHead.dwMsgSeq)); }
					catch (InvalidDataException e) { Console.Error.WriteLine("game server stand-in: " + file + ": " + e.Message); }
				}
			}
		}
		else if (reqName != null && reqName.StartsWith("CS_REQ_") && sCommandIds.ContainsKey("CS_RES_" + reqName.Substring(7)))
		{
			frames.Add(Frame(sCommandIds["CS_RES_" + reqName.Substring(7)], null, reqHead.dwMsgSeq));
		}
		return frames;
	}

	static byte[] Frame(int cmdId, XmlElement fields, uint seq)
	{
		CSMsgResponse response = new CSMsgResponse();
		response.construct();
		response.stHead.iCmdID = cmdId;
		response.stHead.dwMsgSeq = seq;
		response.stBody.construct(cmdId);
		object body = response.stBody.select(cmdId);
		if (fields != null && body != null) Fill(body, fields);
		byte[] buffer = new byte[262144];
		int used = 0;
		response.pack(ref buffer, buffer.Length, ref used, CutVersion);
		response.stHead.dwPkgLength = (uint)used;
		used = 0;
		response.pack(ref buffer, buffer.Length, ref used, CutVersion);
		byte[] frame = new byte[used];
		Array.Copy(buffer, frame, used);
		return frame;
	}

	static void Fill(object target, XmlElement element)
	{
		Dictionary<string, int> arrayIndex = new Dictionary<string, int>();
		foreach (XmlNode node in element.ChildNodes)
		{
			XmlElement child = node as XmlElement;
			if (child == null) continue;
			FieldInfo field = target.GetType().GetField(child.Name);
			if (field == null) throw new InvalidDataException(target.GetType().Name + " has no field " + child.Name);
			Type type = field.FieldType;
			if (type == typeof(byte[]) && element.SelectNodes(child.Name).Count == 1)
			{
				field.SetValue(target, TdrString((byte[])field.GetValue(target), child.InnerText));
			}
			else if (type.IsArray)
			{
				Array array = (Array)field.GetValue(target);
				int index;
				arrayIndex.TryGetValue(child.Name, out index);
				arrayIndex[child.Name] = index + 1;
				array.SetValue(Value(type.GetElementType(), array.GetValue(index), child), index);
			}
			else
			{
				field.SetValue(target, Value(type, field.GetValue(target), child));
			}
		}
	}

	static object Value(Type type, object current, XmlElement element)
	{
		if (type.IsPrimitive || type.IsEnum)
		{
			string text = element.InnerText.Trim();
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
		}
		object value = current ?? Activator.CreateInstance(type);
		Fill(value, element);
		return value;
	}

	static byte[] TdrString(byte[] current, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		byte[] result = current != null && current.Length > bytes.Length ? current : new byte[bytes.Length + 1];
		Array.Clear(result, 0, result.Length);
		Array.Copy(bytes, result, bytes.Length);
		return result;
	}

	public static void Main(string[] args)
	{
		GameServer server = new GameServer(int.Parse(args[0]), args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "replies"));
		server.Start();
		Console.WriteLine("game server stand-in on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
