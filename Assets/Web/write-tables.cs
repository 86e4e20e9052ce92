// Writes the table files of Table/ from Table/tables.xml: run `dotnet run Assets/Web/write-tables.cs`
// (set BUILD_SLOT to build the game outside the tree). Each row class's own load gives the layout: a
// row is as long as load reads, and each byte goes where load reads it from (found by loading one
// marked byte at a time). File: RecordTable's 140-byte header (row count, row size), rows in key
// order. Each row is loaded back and compared. Also writes Table/VerList.lst.1.asset.
#:project ../../src/Game.csproj
#:property Nullable=disable
#:property PublishAot=false
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using ResTable;

const BindingFlags Inst = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
const int HeadSize = 140, TableVer = 1, LoadTypeTable = 3;
string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(AppContext.GetData("EntryPointFilePath") as string ?? "Assets/Web/write-tables.cs")), "Table");
XmlDocument doc = new XmlDocument();
doc.Load(Path.Combine(dir, "tables.xml"));
StringBuilder verList = new StringBuilder(TableVer + "\n");

foreach (XmlElement te in doc.DocumentElement.SelectNodes("Table"))
{
	string file = te.GetAttribute("file");
	Type type = typeof(ResLevelExp).Assembly.GetType("ResTable." + te.GetAttribute("row"), true);
	int keySize = te.HasAttribute("key") ? int.Parse(te.GetAttribute("key")) : 4;

	int rowSize = 0;
	byte[] zero = new byte[1 << 16];
	Check(New(type).load(ref zero, zero.Length, ref rowSize, 0));
	var layout = new (string leaf, int at)[rowSize];
	Dictionary<string, byte[]> blank = Flatten(New(type));
	for (int i = 0; i < rowSize; i++)
	{
		byte[] probe = new byte[rowSize];
		probe[i] = 0xA5;
		int used = 0;
		Check(New(type).load(ref probe, rowSize, ref used, 0));
		foreach (var kv in Flatten(New(type), probe, rowSize))
			for (int k = 0; k < kv.Value.Length; k++)
				if (kv.Value[k] != blank[kv.Key][k]) layout[i] = (kv.Key, k);
		if (layout[i].leaf == null) throw new Exception(file + ": no field reads byte " + i);
	}

	var rows = new List<byte[]>();
	foreach (XmlElement re in te.SelectNodes("Row"))
	{
		tsf4g_csharp_interface row = New(type);
		Fill(row, re);
		Dictionary<string, byte[]> flat = Flatten(row);
		byte[] bytes = new byte[rowSize];
		for (int i = 0; i < rowSize; i++) bytes[i] = flat[layout[i].leaf][layout[i].at];
		var back = Flatten(New(type), bytes, rowSize);
		foreach (var kv in flat)
			if (!kv.Value.AsSpan().SequenceEqual(back[kv.Key])) throw new Exception(file + ": " + kv.Key + " does not load back (too long?) in " + re.OuterXml);
		rows.Add(bytes);
	}
	rows.Sort((a, b) => Key(a, keySize).CompareTo(Key(b, keySize)));

	using (MemoryStream ms = new MemoryStream())
	{
		ms.Write(BitConverter.GetBytes(rows.Count));
		ms.Write(BitConverter.GetBytes(rowSize));
		ms.Write(new byte[HeadSize - 8]);
		foreach (byte[] r in rows) ms.Write(r);
		File.WriteAllBytes(Path.Combine(dir, file + "." + TableVer + ".asset"), ms.ToArray());
		verList.Append($"Table/{file}*{TableVer}*0*{ms.Length}*{LoadTypeTable}\n");
	}
	Console.WriteLine($"{file}: {rows.Count} rows of {rowSize} bytes");
}
File.WriteAllText(Path.Combine(dir, "VerList.lst." + TableVer + ".asset"), verList.ToString());
File.WriteAllText(Path.Combine(dir, "VerListVer.lst"), TableVer + "\n");

static tsf4g_csharp_interface New(Type t) => (tsf4g_csharp_interface)Activator.CreateInstance(t);

static void Check(tsf4g_tdr_csharp.TdrError.ErrorType e)
{
	if (e != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) throw new Exception("load: " + e);
}

static uint Key(byte[] row, int size) => size == 2 ? BitConverter.ToUInt16(row, 0) : BitConverter.ToUInt32(row, 0);

// Every number a row holds, by path (e.g. "astTarget[1].Targets[2]"), as its bytes in host order.
static Dictionary<string, byte[]> Flatten(object o, byte[] load = null, int size = 0)
{
	if (load != null)
	{
		int used = 0;
		Check(((tsf4g_csharp_interface)o).load(ref load, size, ref used, 0));
	}
	var d = new Dictionary<string, byte[]>();
	Walk(o, "", d);
	return d;
}

static void Walk(object o, string path, Dictionary<string, byte[]> d)
{
	switch (o)
	{
		case null: return;
		case byte b: d[path] = new[] { b }; return;
		case sbyte sb: d[path] = new[] { (byte)sb }; return;
		case short s: d[path] = BitConverter.GetBytes(s); return;
		case ushort us: d[path] = BitConverter.GetBytes(us); return;
		case int i: d[path] = BitConverter.GetBytes(i); return;
		case uint ui: d[path] = BitConverter.GetBytes(ui); return;
		case long l: d[path] = BitConverter.GetBytes(l); return;
		case ulong ul: d[path] = BitConverter.GetBytes(ul); return;
		case float f: d[path] = BitConverter.GetBytes(f); return;
		case double db: d[path] = BitConverter.GetBytes(db); return;
		case Array a:
			for (int i = 0; i < a.Length; i++) Walk(a.GetValue(i), path + "[" + i + "]", d);
			return;
	}
	foreach (FieldInfo f in o.GetType().GetFields(Inst))
		Walk(f.GetValue(o), path.Length == 0 ? f.Name : path + "." + f.Name, d);
}

// Attributes set the fields of that name: numbers, comma lists for number arrays, text (UTF-8) for
// byte arrays. Child elements set nested records: <astTarget i="1" wType="2"/>.
static void Fill(object o, XmlElement e)
{
	foreach (XmlAttribute a in e.Attributes)
	{
		if (a.Name == "i") continue;
		FieldInfo f = o.GetType().GetField(a.Name, Inst) ?? throw new Exception(o.GetType().Name + " has no field " + a.Name);
		object v = f.GetValue(o);
		if (v is byte[] bytes)
		{
			byte[] text = Encoding.UTF8.GetBytes(a.Value);
			if (text.Length >= bytes.Length) throw new Exception(a.Name + " is too long: " + a.Value);
			Array.Copy(text, bytes, text.Length);
		}
		else if (v is Array arr)
		{
			string[] items = a.Value.Split(',');
			for (int i = 0; i < items.Length; i++) arr.SetValue(Convert.ChangeType(items[i].Trim(), arr.GetType().GetElementType(), CultureInfo.InvariantCulture), i);
		}
		else f.SetValue(o, Convert.ChangeType(a.Value, f.FieldType, CultureInfo.InvariantCulture));
	}
	foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
	{
		FieldInfo f = o.GetType().GetField(c.Name, Inst) ?? throw new Exception(o.GetType().Name + " has no field " + c.Name);
		object v = f.GetValue(o);
		Fill(v is Array arr ? arr.GetValue(int.Parse(c.GetAttribute("i"))) : v, c);
	}
}
