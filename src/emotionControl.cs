using UnityEngine;
using System.Xml;

/// <summary>
/// Plays a facial expression by stepping the eye material's atlas offset through an XML file.
/// main@r is the frame rate, eye@x and eye@y the grid, and each anim gives a start frame s and a
/// tile id e.
/// </summary>
public class emotionControl : MonoBehaviour
{
	
	public TextAsset xmlFile;
	public int animId= -1 ;
	public bool loop=true;
	private XmlNodeList animNodes ;
	
	float framerate=30f;
	float timestamp= 0;
	Vector2 v2_eyebrow = new Vector2(0, 0);
	Vector2 v2_eye = new Vector2(0, 0);
	Vector2 v2_mouth= new Vector2(0, 0);
	private Material[] mats;
	
	private int matEyebrow;
	private int matEye;
	private int matMouth;
	
	bool mPlay=false;
	
	/// <summary>
	/// Calc offset for a Tile UV.
	/// </summary>
	/// <param name="xy">disturbition of Tiles,x*y like 16x8(x=16,y=8)</param>
	/// <param name="id">ID of Tiles.id start with 1 because a utility method of unity had left a a pitfall.</param>
	/// <returns>Offset</returns>
	Vector2 GetOffsetFromID(Vector2 xy,float id)
	{
		Vector2 offset = new Vector2(0, 0);
		// Ids are 1-based, left to right, top row first. On a 16x8 grid, id 1 gives (0, 0.875), id
		// 16 gives (0.9375, 0.875) and id 17 gives (0, 0.75).
		float yy = Mathf.Floor(id / xy.x);
		float xx=id % xy.x;
		// A remainder of 0 means the last column of the previous row.
		if (xx == 0)
		{
			yy -= 1; xx = xy.x;
		}
		offset.x = 1 / xy.x * (xx - 1);
		offset.y = 1 / xy.y * (xy.y - yy - 1);
		
		return offset;
	}
	
	void SetMaterialOffset(int animId)
	{
		float eyeOffset = System.Convert.ToSingle(animNodes.Item(animId).Attributes["e"].Value);
		// An e of 0 or less leaves the current eye tile in place.
		if (eyeOffset > 0)
		{
			mats[matEye].SetTextureOffset("_MainTex", GetOffsetFromID(v2_eye, eyeOffset));
		}
	}
	public void SetXMLFile(TextAsset text)
	{
		// Restarts from the first keyframe of the new file. A null file stops Update.
		animId = 0;
		timestamp = 0;
		xmlFile = text;
		if (xmlFile)
		{
			PostStart();
		}
		else
		{
			mPlay = false;
		}
	}
	// Use this for initialization
	void Start ()
	{
		if (xmlFile)
		{
			PostStart();
		}
		else
		{
			mPlay = false;
		}
		
	}
	
	void PostStart()
	{
		mPlay = true;
		
		// mPlay is already true here. These early returns happen before animNodes is assigned.
		if (renderer == null)
		{
			return;
		}
		mats = renderer.materials;
		if (mats.Length <= 0)
		{
			return;
		}
		
		for (int v = 0; v < mats.Length; v++)
		{
			// This is a substring match; a name containing "eyebrow" is not taken as "eye". Each
			// index ends at the last matching material, or stays 0 if none matches.
			if (mats[v].name.IndexOf ("eyebrow") >= 0)
			{
				matEyebrow = v;
			}
			else if (mats[v].name.IndexOf ("eye") >= 0)
			{
				matEye = v;
			}
			if (mats[v].name.IndexOf ("mouth") >= 0)
			{
				matMouth = v;
			}
		}
		
		XmlDocument doc = new XmlDocument();
		// With no resolver, external references in the XML are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(xmlFile.text);
		XmlElement main = (XmlElement)doc.SelectSingleNode("//main");
		if(main == null)
		{
			return;
		}
		framerate = System.Convert.ToSingle(main.GetAttribute("r"));
		
		XmlElement eyeba = (XmlElement)doc.SelectSingleNode("//eye");
		v2_eye.x = System.Convert.ToSingle(eyeba.GetAttribute("x"));
		v2_eye.y = System.Convert.ToSingle(eyeba.GetAttribute("y"));
		// The scale is one grid cell, matching the offsets from GetOffsetFromID.
		mats[matEye].SetTextureScale("_MainTex", new Vector2(1/v2_eye.x, 1/v2_eye.y));
		
		
		animNodes = doc.SelectNodes("//anim");
		
	}
	// Update is called once per frame
	void Update ()
	{
		if (!mPlay)
		{
			return;
		}
		if (animId >= 0 && animNodes != null && animNodes.Count > 0)
		{
			// Advances only while a next keyframe exists. The wait is the gap in s divided by r,
			// for example s values 0 and 15 at r 30 wait 0.5 s.
			if (animId < (animNodes.Count - 1))
			{
				// Reapplied on every frame spent at keyframe 0, so a restart or loop shows the
				// first tile.
				if (animId == 0)
				{
					SetMaterialOffset(0);
				}
				float delay = (System.Convert.ToSingle(animNodes.Item(animId + 1).Attributes["s"].Value) - System.Convert.ToSingle(animNodes.Item(animId).Attributes["s"].Value)) / framerate;
				if (timestamp >= delay)
				{
					animId++;
					SetMaterialOffset(animId);
					timestamp = 0;
				}
				else
				{
					timestamp += Time.deltaTime;
				}
			}
			
			if (loop == true)
			{
				// The last anim only marks the end. With loop on, play returns to keyframe 0 on
				// the same frame it is reached, and without loop it stays there.
				if (animId >= (animNodes.Count - 1))
				{
					animId = 0;
					timestamp = 0;
				}
			}
		}
	}
}
