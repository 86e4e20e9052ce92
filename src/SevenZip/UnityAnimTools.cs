/*
 * Decodes a compact binary animation format into Unity AnimationClips. LoadBoneMap reads a bone
 * table and turns it into slash-joined hierarchy paths in boneList. LoadClip reads a shared time
 * table and then per-bone records, and uses each record's 1-based node number to pick its path
 * from that list. Each BoneKeyFrame turns its record into ten curves and binds them into the clip.
 * CAnimLoadSys fills the bone list once in SysEnter, which must run before LoadAnim, and then
 * caches the clips it builds by path. The SevenZip part adds two exception types and a bit-tree
 * decoder over BitDecoder models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SevenZip
{
	internal class DataErrorException : System.ApplicationException
	{
		public DataErrorException() : base("Data Error") { }
	}

	internal class InvalidParamException : System.ApplicationException
	{
		public InvalidParamException() : base("Invalid Parameter") { }
	}
}

namespace SevenZip.Compression.RangeCoder
{
	/// <summary>
	/// Walks a binary tree of probability models. Node index m starts at 1 and each decoded bit is
	/// appended to it, so after n bits m lies in [2^n, 2^(n+1)).
	/// </summary>
	internal struct BitTreeDecoder
	{
		BitDecoder[] Models;
		int NumBitLevels;

		public BitTreeDecoder(int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			// Slot 0 is never used because m starts at 1, which is why Init starts at 1.
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}

		public uint Decode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
		{
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode(rangeDecoder);

			// Strips the leading 1 bit. For n=3 and bits 1,0,1, m goes 1→3→6→13, and 13−8 gives 5.
			return m - (1u << NumBitLevels);
		}

		/// <summary>
		/// Same tree walk, but the first decoded bit becomes the least significant bit of the
		/// symbol. For bits 1,1,0 the symbol is 1+2=3.
		/// </summary>
		public uint ReverseDecode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		/// <summary>
		/// The models live in a shared array at offset startIndex. The highest slot touched is
		/// startIndex + 2^NumBitLevels − 1, so the array must reach that far.
		/// </summary>
		public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
			SevenZip.Compression.RangeCoder.Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[startIndex + m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}

/// <summary>
/// Dequantization pair: a decoded value is raw/mScale + mOffset.
/// </summary>
public class ScaleOffset
{
	public float mScale;
	public float mOffset;
	public ScaleOffset(){}
	public ScaleOffset(float scale, float offset)
	{
		mScale = scale;
		mOffset = offset;
	}
}

public class BoneKeyFrame
{
	private AnimationCurve[] rotate;
	private AnimationCurve[] location;
	private AnimationCurve[] scale;
	public byte node;

	public string path = string.Empty;

	/// <summary>
	/// Tangents are stored as signed 16-bit thousandths, so raw 500 gives 0.5. A value with scale
	/// 100, offset −1 and raw 250 gives 1.5. When the scale is 0, no value bytes are read and the
	/// key is the constant offset, so the bytes consumed depend on the channel's scale.
	/// </summary>
	private Keyframe Read(ref BinaryReader br, bool hasTwoTagent, ScaleOffset scaleOffset)
	{
		Keyframe frame = new Keyframe();
		frame.inTangent = br.ReadInt16()/1000.0f;
		if(hasTwoTagent)
			frame.outTangent = br.ReadInt16()/1000.0f;
		else
			frame.outTangent = frame.inTangent;
		frame.tangentMode = 0;
		if(scaleOffset.mScale!=0)
			frame.value = br.ReadUInt16()/scaleOffset.mScale + scaleOffset.mOffset;
		else
			frame.value = scaleOffset.mOffset;
		return frame;
	}

	/// <summary>
	/// The low 15 bits index timeValues, so 0x8005 gives index 5.
	/// </summary>
	private ushort DecodeTimeInx(ushort timeInx)
	{
		return (ushort)(timeInx&0x7fff);
	}
	
	/// <summary>
	/// The top bit marks a key that stores a separate out-tangent.
	/// </summary>
	private bool HasTwoTagent( ushort timeInx )
	{
		return ((timeInx&0x8000)!=0);
	}

	/// <summary>
	/// Record layout: node byte, then rotation (4 channels), position (3) and scale (3) sections.
	/// Each section is a uint32 key count; if the count is nonzero, a float scale/offset pair per
	/// channel follows, then per key a time index and one quantized keyframe per channel. A count
	/// of zero gives empty curves. A time index past timeValues throws IndexOutOfRangeException.
	/// </summary>
	public void Read(ref BinaryReader br, float[] timeValues, WrapMode preMode, WrapMode postMode)
	{
		node = br.ReadByte();
		rotate = new AnimationCurve[4];
		location = new AnimationCurve[3];
		scale = new AnimationCurve[3];
		ScaleOffset[] scaleOffs = new ScaleOffset[4];
		for(int i=0; i<4; ++i)
		{
			scaleOffs[i] = new ScaleOffset();
		}
		//NOTE:rotate
		uint keyFrameCnt = br.ReadUInt32();
		Keyframe[][] frames = new Keyframe[4][];
		for(int i=0; i<4; ++i)
		{
			frames[i] = new Keyframe[keyFrameCnt];
		}
		if(keyFrameCnt>0)
		{
			for(int i=0; i<4; ++i)
			{
				scaleOffs[i].mScale = br.ReadSingle();
				scaleOffs[i].mOffset = br.ReadSingle();
			}
			for(int i=0; i<keyFrameCnt; ++i)
			{
				ushort timeInx = br.ReadUInt16();
				bool hasTwoTagent = HasTwoTagent(timeInx);
				if(hasTwoTagent)
				{
					// When the flag is clear the index is already below 0x8000, so masking is
					// needed only here.
					timeInx = DecodeTimeInx(timeInx);
				}
				float time = timeValues[timeInx];
				for(int dim=0; dim<4; ++dim)
				{
					frames[dim][i] = Read(ref br, hasTwoTagent, scaleOffs[dim]);
					frames[dim][i].time = time;
				}
			}
		}
		for(int i=0; i<4; ++i)
		{
			rotate[i] = new AnimationCurve();
			rotate[i].keys = frames[i];
			rotate[i].postWrapMode = postMode;
			rotate[i].preWrapMode = preMode;
		}



		//NOTE:location
		keyFrameCnt = br.ReadUInt32();
		frames = new Keyframe[3][];
		for(int i=0; i<3; ++i)
		{
			frames[i] = new Keyframe[keyFrameCnt];
		}
		if(keyFrameCnt>0)
		{
			for(int i=0; i<3; ++i)
			{
				// The scaleOffs entries are reused; only the first three are overwritten, and slot
				// 3 is not read in this section.
				scaleOffs[i].mScale = br.ReadSingle();
				scaleOffs[i].mOffset = br.ReadSingle();
			}
			for(int i=0; i<keyFrameCnt; ++i)
			{
				ushort timeInx = br.ReadUInt16();
				bool hasTwoTagent = HasTwoTagent(timeInx);
				if(hasTwoTagent)
				{
					timeInx = DecodeTimeInx(timeInx);
				}
				float time = timeValues[timeInx];
				for(int dim=0; dim<3; ++dim)
				{
					frames[dim][i] = Read(ref br, hasTwoTagent, scaleOffs[dim]);
					frames[dim][i].time = time;
				}
			}
		}
		for(int i=0; i<3; ++i)
		{
			location[i] = new AnimationCurve();
			location[i].keys = frames[i];
			location[i].postWrapMode = postMode;
			location[i].preWrapMode = preMode;
		}

		//NOTE:scale
		
		keyFrameCnt = br.ReadUInt32();
		// The three rows of the position array are replaced with new arrays, so the key arrays
		// already handed to the position curves are not written into.
		for(int i=0; i<3; ++i)
		{
			frames[i] = new Keyframe[keyFrameCnt];
		}
		if(keyFrameCnt>0)
		{
			for(int i=0; i<3; ++i)
			{
				scaleOffs[i].mScale = br.ReadSingle();
				scaleOffs[i].mOffset = br.ReadSingle();
			}
			for(int i=0; i<keyFrameCnt; ++i)
			{
				ushort timeInx = br.ReadUInt16();
				bool hasTwoTagent = HasTwoTagent(timeInx);
				if (hasTwoTagent)
				{
					// The warning is only logged; the key is still decoded with both tangents.
					Debug.LogWarning ("has tagent!!!!!!!!!!!!!!!!!!!!");
					timeInx = DecodeTimeInx(timeInx);
				}
				float time = timeValues[timeInx];
				for(int dim=0; dim<3; ++dim)
				{
					frames[dim][i] = Read(ref br, hasTwoTagent, scaleOffs[dim]);
					frames[dim][i].time = time;
				}
			}
		}
		for(int i=0; i<3; ++i)
		{
			scale[i] = new AnimationCurve();
			scale[i].keys = frames[i];
			scale[i].postWrapMode = postMode;
			scale[i].preWrapMode = preMode;
		}
	}

	/// <summary>
	/// Maps a channel index to the Transform property name that SetCurve binds. Any other index
	/// logs an error and yields an empty string.
	/// </summary>
	private string GetLocationString(int i)
	{
		switch(i)
		{
		case 0:
			return "m_LocalPosition.x";
		case 1:
			return "m_LocalPosition.y";
		case 2:
			return "m_LocalPosition.z";
		}
		Debug.LogError ("Unknown location string");
		return string.Empty;
	}
	private string GetRotateString(int i)
	{
		switch(i)
		{
		case 0:
			return "m_LocalRotation.x";
		case 1:
			return "m_LocalRotation.y";
		case 2:
			return "m_LocalRotation.z";
		case 3:
			return "m_LocalRotation.w";
		}
		Debug.LogError ("Unknown rotation string");
		return string.Empty;
	}
	private string GetScaleString(int i)
	{
		switch(i)
		{
		case 0:
			return "m_LocalScale.x";
		case 1:
			return "m_LocalScale.y";
		case 2:
			return "m_LocalScale.z";
		}
		Debug.LogError ("Unknown scale string");
		return string.Empty;
	}

	/// <summary>
	/// Must follow Read, because the curve arrays are null until then. Binds all ten curves under
	/// path, relative to the object the clip animates.
	/// </summary>
	public void SetClip(AnimationClip clip)
	{
		for(int i=0; i<3; ++i)
		{
			clip.SetCurve(path, typeof (Transform), GetLocationString(i), location[i]);
		}
		for(int i=0; i<4; ++i)
		{
			clip.SetCurve(path, typeof (Transform), GetRotateString(i), rotate[i]);
		}
		for(int i=0; i<3; ++i)
		{
			clip.SetCurve(path, typeof (Transform), GetScaleString(i), scale[i]);
		}
	}
}

public class BoneInxInfo
{
	public byte parentInx;
	public byte nodeInx;
}

public class BoneInfo
{
	public byte parentInx;
	public string bone = string.Empty;
}

public class AnimationClipReader
{
	public AnimationClipReader(){}

	/// <summary>
	/// Builds the path recursively from the root down; parentInx 0 means a root. For example, bone
	/// 1 "Hip" with parent 0 and bone 2 "Spine" with parent 1 give "Hip/Spine". A missing node or
	/// parent logs an error and yields an empty string, so a parent must be read earlier than its
	/// child.
	/// </summary>
	private static string GetPath(byte nodeInx, Dictionary<byte, BoneInfo> bonesMap)
	{
		if(!bonesMap.ContainsKey(nodeInx))
		{
			Debug.LogError("can not find node:" + nodeInx);
			return string.Empty;
		}

		string path = bonesMap[nodeInx].bone;
		if(bonesMap[nodeInx].parentInx==0)
		{
			return path;
		}

		if(!bonesMap.ContainsKey(bonesMap[nodeInx].parentInx))
		{
			Debug.LogError("can not find parent node:" + bonesMap[nodeInx].parentInx + " node inx:" + nodeInx);
			return string.Empty;
		}
		
		path = GetPath(bonesMap[nodeInx].parentInx, bonesMap) +"/" +path;
		return path;
	}


	/// <summary>
	/// Layout: a count byte (at most 255 bones), then per bone a length-prefixed string, a parent
	/// byte and a node byte. Returns the stream position after the table. Dictionary.Add throws on
	/// a duplicate bone name.
	/// </summary>
	public static long LoadBoneMap(List<string> boneList, Dictionary<string, BoneInxInfo> bonesMap, byte[] stream, long streamPosition)
	{
		MemoryStream ms = new MemoryStream(stream);
		BinaryReader br = new BinaryReader(ms);
		br.BaseStream.Position = streamPosition;
		// Keyed by 1-based read order, not by the node byte, so boneList[k] holds bone k+1's path.
		Dictionary<byte, BoneInfo> tempCache = new Dictionary <byte, BoneInfo> ();
		byte index = 1;
		byte boneCount = br.ReadByte ();
		for (byte i = 0; i < boneCount; ++i) 
		{
			string bone = br.ReadString ();
			byte parentInx = br.ReadByte ();
			byte nodeInx = br.ReadByte ();
			BoneInfo boneInfo = new BoneInfo ();
			boneInfo.bone = bone;
			boneInfo.parentInx = parentInx;
			
			tempCache.Add (index, boneInfo);

			BoneInxInfo inxInfo = new BoneInxInfo ();
			inxInfo.parentInx = parentInx;
			inxInfo.nodeInx = nodeInx;
			bonesMap.Add(bone, inxInfo);

			string path = GetPath (index, tempCache);
			boneList.Add (path);

			index++;
		}
		tempCache.Clear ();
		return br.BaseStream.Position;
	}
	


	/// <summary>
	/// Layout: uint16 wrap mode, uint16 time count and that many floats, uint32 bone count, pre-
	/// and post-wrap bytes, then the bone records.
	/// </summary>
	public static AnimationClip LoadClip(string name, byte[] animStream, long streamPosition, List<string> boneList)
	{
		MemoryStream animStreamMemory = new MemoryStream(animStream);
		BinaryReader br = new BinaryReader(animStreamMemory);
		br.BaseStream.Position = streamPosition;

		WrapMode mode = (WrapMode)br.ReadUInt16();
		ushort timeValueCount = br.ReadUInt16();
		float[] timeValues = new float[timeValueCount];
		for(int i=0; i<timeValueCount; ++i)
		{
			timeValues[i] = br.ReadSingle();
		}
		uint BoneCount = br.ReadUInt32();
		byte preMode = br.ReadByte();
		byte postMode = br.ReadByte();
		Dictionary<string, BoneKeyFrame> BoneKeys = new Dictionary<string, BoneKeyFrame>();
		for(int i=0; i<BoneCount; ++i)
		{
			BoneKeyFrame node = new BoneKeyFrame();
			node.Read(ref br, timeValues, (WrapMode)preMode, (WrapMode)postMode);
			// A node number outside boneList is skipped only after its bytes are read, so the
			// stream stays aligned. Node 0 maps to −1 and is rejected; node 1 maps to boneList[0].
			if(node.node-1<0||node.node-1>=boneList.Count)
			{
				Debug.LogError(string.Format("AnimReader: {0} error node {1}", name, node.node) );
				continue;
			}
			node.path = boneList[node.node-1];
			// Two records that resolve to the same path throw on Add.
			BoneKeys.Add(node.path, node);
		}
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		foreach(KeyValuePair<string, BoneKeyFrame> item in BoneKeys)
		{
			item.Value.SetClip(clip);
		}
		clip.wrapMode = mode;
		br.Close ();
		animStreamMemory.Close ();

		return clip;
	}
}

public class CAnimLoadSys : CGameSystem
{
	private List<string> mBoneList = new List<string>();
	private Dictionary<string, AnimationClip> mLoadedClips = new Dictionary<string, AnimationClip>();
	/// <summary>
	/// Only mBoneList is kept; the name map is local. If the resource is absent, Resources.Load
	/// returns null and reading .bytes throws.
	/// </summary>
	public override bool SysEnter ()
	{
		const string cBonePath = "CompressAnim/BoneData";
		const string cAnimBasePath = "CompressAnim/";

		Dictionary<string, BoneInxInfo>  boneMap = new Dictionary <string, BoneInxInfo> ();

		TextAsset boneDataText = (TextAsset)Resources.Load(cBonePath);
		AnimationClipReader.LoadBoneMap (mBoneList, boneMap, boneDataText.bytes, 0);

		return false;
	}
	
	/// <summary>
	/// Returns the cached clip if one exists. Otherwise it loads "&lt;path&gt;.bytes" and names the
	/// clip after the file, so "Anim/Run" reads "Anim/Run.bytes" and gives clip "Run".
	/// </summary>
	public AnimationClip LoadAnim(string path)
	{
		Log (ELogLevel.Verbose, ELogTag.AnimLoad, "LoadAnim: "+path);
		if (mLoadedClips.ContainsKey(path))
		{
			Log (ELogLevel.Verbose, ELogTag.AnimLoad, "LoadAnim Ret From Map");
			return mLoadedClips[path];
		}
		
		string dataPath = string.Format ("{0}.bytes", path);
		byte[] clipData = (byte[])ResourceSys.LoadResFromCache (ELoadType.Animation, dataPath);
		if (clipData == null)
		{
			Log (ELogLevel.Error, ELogTag.AnimLoad, "LoadAnim clipData == null");
			return null;

		}
		
		
		string clipName = Path.GetFileNameWithoutExtension (path);

		AnimationClip clip = AnimationClipReader.LoadClip (clipName, clipData, 0, mBoneList);
		clipData = null;
		if (clip == null)
		{
			Log (ELogLevel.Error, ELogTag.AnimLoad, "LoadAnim clip == null");
			return null;
		}
		mLoadedClips.Add (path, clip);
		Log (ELogLevel.Verbose, ELogTag.AnimLoad, "LoadAnim Ret From Load");
		return clip;
	}

	/// <summary>
	/// Destroys the clip and drops it from the cache, so the next LoadAnim rebuilds it. Callers
	/// still holding the clip then have a destroyed object. An unknown path is ignored.
	/// </summary>
	public void UnLoadAnim(string path)
	{
		if (mLoadedClips.ContainsKey(path))
		{
			AnimationClip clip = mLoadedClips[path];
			UnityEngine.Object.Destroy(clip);
			
			mLoadedClips[path] = null;
			mLoadedClips.Remove(path);
		}
	}
}
