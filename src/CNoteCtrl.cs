/*
 * Scene controller that keeps one note's GameObject and its note data in step. OnMove carries data
 * toward the note by copying the transform's x and y into it. UpdateObjByData and Pos work the
 * other way: they place the object, name it, label it with the index and rebuild the link strip.
 * The CurTime setter derives fade values from the note's valid window and pushes the link alpha
 * into the link line's material.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CNoteCtrl : CBaseCtrl {
	public GameObject mNoteRoot;
	public GameObject mNote;
	public GameObject mLinkLine;
	public TextMesh mText;
	
	[NonSerialized] public CNoteBase mNoteData;
	
	[XmlIgnore] protected CTrackInfo TrackInfo
	{
		get {return (CGameRoot.GetGameSystem<CTrackDataLoader>()).TrackInfo;}
	}
	
	protected float mCurTime;
	protected float mAlpha = 1.0f;
	
	public override void OnMove()
	{
		base.OnMove();
		if(mNoteData != null)
		{
			Vector2 old = mNoteData.mPos;
			// Only x and y are stored, so the object's z stays on the scene side.
			mNoteData.mPos = new Vector2(this.transform.position.x, this.transform.position.y);
		}
	}
	
	public void OnNoteMove()
	{
	}
	
	public virtual void UpdateObjByData()
	{
		this.name = CBrivoTixCore.GetNodeObjName(mNoteData.NoteType, mNoteData.mIdx);
		
		this.transform.position = new Vector3(mNoteData.mPos.x, mNoteData.mPos.y, this.transform.position.z);
		if(mText != null)
		{
			mText.text = mNoteData.mIdx.ToString();
		}
		
		if(mNoteData.mDrawLink)
		{
			mLinkLine.renderer.enabled = true;
			BuildLinkMesh();
		}
		else
		{
			mLinkLine.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Half-width, so the link strip is 5 units wide.
	/// </summary>
	const float cLinkHalfWidth = 2.5f;
	/// <summary>
	/// Builds a new quad on each call, from the note to its link position. The perpendicular comes
	/// from crossing the direction with +z, and each end is offset by the half-width both ways.
	/// Vertices are made relative to the link line's position. Equal positions give a zero
	/// perpendicular and a flat quad.
	/// </summary>
	void BuildLinkMesh()
	{
		MeshFilter mesh = mLinkLine.GetComponent<MeshFilter>();
		Mesh theMesh = new Mesh();
		Vector3[] verts = new Vector3[4];
		int[] faceList = new int[6];
		Vector2[] uvs = new Vector2[4];
		Vector3 vec = (Vector3)(mNoteData.mLinkPos - mNoteData.mPos);
		Vector3 newVec = Vector3.Cross(vec, new Vector3(0, 0, 1)).normalized;
		
		verts[0] = new Vector3(mNoteData.mPos.x, mNoteData.mPos.y, mLinkLine.transform.position.z) - newVec * cLinkHalfWidth - mLinkLine.transform.position;
		verts[1] = new Vector3(mNoteData.mPos.x, mNoteData.mPos.y, mLinkLine.transform.position.z) + newVec * cLinkHalfWidth - mLinkLine.transform.position;
		verts[2] = new Vector3(mNoteData.mLinkPos.x, mNoteData.mLinkPos.y, mLinkLine.transform.position.z) - newVec * cLinkHalfWidth - mLinkLine.transform.position;
		verts[3] = new Vector3(mNoteData.mLinkPos.x, mNoteData.mLinkPos.y, mLinkLine.transform.position.z) + newVec * cLinkHalfWidth - mLinkLine.transform.position;
		
        uvs[0] = new Vector2(0, 1);
        uvs[1] = new Vector2(0, 0);
        uvs[2] = new Vector2(1, 1);
        uvs[3] = new Vector2(1, 0);

		faceList[0] = 0;
		faceList[1] = 2;
		faceList[2] = 1;
		faceList[3] = 1;
		faceList[4] = 2;
		faceList[5] = 3;
		theMesh.vertices = verts;
		theMesh.triangles = faceList;
		theMesh.uv = uvs;
		mesh.sharedMesh = theMesh;
	}
	
	public void Show()
	{
		// Skips SetActive when the object is already in the wanted state.
		if(this.gameObject.activeSelf)
		{
			return;
		}
		this.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		this.gameObject.SetActive(false);
	}
	
	public float NoteTime 
	{
		get {return mNoteData.Time;}
	}
	public virtual float CurTime
	{
		get {return mCurTime;}
		set 
		{
			mCurTime = value;
			
			// Notes whose hit time is not after the show time leave alpha untouched.
			if(NoteTime - mNoteData.VaildTimeBegin <= 0)
			{
				return ;
			}
			
			mAlpha = 1.0f;
			if(value <= mNoteData.VaildTimeBegin)
			{
				mAlpha = 1.0f * (value - mNoteData.VaildTimeBegin) / CNoteBase.cAlphaFadeInTime;
			}
			// The fade-out spans the last second of the window. The base window ends one second
			// after the hit time, so hit time 10 and value 10.25 give alpha 0.75.
			if(value >= mNoteData.VaildTimeEnd - CNoteBase.cAlphaFadeOutTime)
			{
				mAlpha = 1.0f * (mNoteData.VaildTimeEnd - value) / CNoteBase.cAlphaFadeOutTime;
			}
			
			float linkalpha = 1.0f;
			if(value <= mNoteData.VaildTimeBegin)
			{
				linkalpha = 1.0f * (value - mNoteData.VaildTimeBegin) / CNoteBase.cAlphaFadeInTime;
			}
			// The link fades from the hit time to one second after it, whatever the window is.
			if(value >= mNoteData.Time)
			{
				linkalpha = 1.0f * (mNoteData.Time + 1 -  value) / CNoteBase.cAlphaFadeOutTime;
			}
			if(mLinkLine != null)mLinkLine.renderer.material.SetFloat("_Alpha", linkalpha);
		}
	}
	public virtual Vector2 Pos
	{
		get {return mNoteData.mPos;}
		set 
		{
			mNoteData.mPos = value;
			this.transform.position = new Vector3(value.x, value.y, this.transform.position.z);
		}
	}
}
