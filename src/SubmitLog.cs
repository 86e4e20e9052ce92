/*
 * Saves and loads a list of log submission records as UTF-8 XML using XmlSerializer, through the
 * static Serialize and Deserialize methods.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class CLogSubmitFile
{
	public List<CLogSubmitData> mList;

	public static void Serialize(System.IO.Stream stream, CLogSubmitFile data)
	{
		var serializer = new XmlSerializer(typeof(CLogSubmitFile));
		System.IO.TextWriter writer = new StreamWriter(stream, Encoding.UTF8);
		serializer.Serialize(writer, data);
	}

	public static CLogSubmitFile Deserialize(System.IO.Stream stream)
	{
		var serializer = new XmlSerializer(typeof(CLogSubmitFile));
		var settings = new XmlReaderSettings();
		// With no resolver, the reader does not fetch external entities or DTDs during parsing.
		settings.XmlResolver = null;
		var reader = XmlReader.Create(stream, settings);
		return serializer.Deserialize(reader) as CLogSubmitFile;
	}
}
public class CLogSubmitData
{
	public int mId;
	public byte mVer;
}
