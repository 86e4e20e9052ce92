/*
 * Holds the serializable config record for one behaviour, plus a list wrapper that is read from
 * and written to XML with XmlSerializer.
 */
using System.Collections.Generic;

[System.Serializable]
public class CBehavData
{
	public uint mID;
	public EBehavType mBehavType;
	public EBehavClass mBehavClass;
	public List<EBehavDomain> mDomains; //behav domain determin assert in resourece;
	/// <summary>
	/// Durations are read by index per phase: Hold and Once use the first entry for the start
	/// phase, Hold uses the second for leaving, and Idles uses one entry per animation index.
	/// </summary>
	public List<float> mDurations;
	public List<string> mMaleAniPaths;
	public List<string> mFemaleAniPaths;
	public List<string> mMaleExpPaths;
	public List<string> mFemaleExpPaths;
}

[System.Serializable]
public class CBehavCfg
{
	public List<CBehavData> mList = new List<CBehavData> ();
	
	public static CBehavCfg Load (System.IO.Stream stream)
	{
		System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer (typeof(CBehavCfg));
		return serializer.Deserialize (stream) as CBehavCfg;
	}
	
	public static void Save (System.IO.Stream stream, CBehavCfg behavCfg)
	{
		System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer (typeof(CBehavCfg));
		// The writer is flushed but not disposed, so the caller's stream stays open after saving.
		System.IO.TextWriter writer = new System.IO.StreamWriter (stream, System.Text.Encoding.UTF8);
		serializer.Serialize (writer, behavCfg);
		writer.Flush ();
	}
}
