/*
 * Wrapper that serializes a song array under an Items element.
 */
using csproto;
using UnityEngine;
using System.Xml.Serialization;

public class LocalSongSeriArry 
{
	[XmlArray("Items")]
	public LocalSongInfo[] mSongArry;
}
