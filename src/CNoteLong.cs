/*
 * Hold note whose tail follows a path through control points. mPoints is serialized. The sampled
 * tail points and their cumulative lengths are rebuilt by UpdateTail, either as circle arcs or as
 * a spline, and a preview point is added while the note is being drawn. Start and end grids move
 * together, and each converts to millisecond ticks through the track info. GetPosAtRate maps a 0-1
 * fraction to a point by arc length. UpdateObjByData pushes changes to the attached controller.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class CNoteLong : CNoteBase {
	
	const float cTailMeshDensity = 10.0f;
	const float cCicleTailMeshDensity = 20.0f;
	public const float cTailMinPixelPerGrid = 5.0f;
	
    public bool mIsCircleClockwise = true;
	public bool mIsCircleTail = false;
	
	public List<Vector2> mPoints = new List<Vector2>();
	[XmlIgnore] public List<Vector2> mTailPoints = new List<Vector2>();
	[XmlIgnore] public List<float> mTailLengths = new List<float>();
	
	public float mTailLength;
	
	public int mEndGrid;
	public int mEndTick;
	public bool mIsHeadFollowType;
	
	[XmlIgnore] public bool mIsCreating = false;
	[XmlIgnore] public Vector2 mCreatingPoint;
	
	public int mJudgeCnt;
	
	[XmlIgnore] public override EPaPaNoteType NoteType {get {return EPaPaNoteType.Long;}}
	[XmlIgnore] public override int Grid
	{
		get {return mGrid;}
		set 
		{
			// Shifts the end by the delta before base.Grid changes mGrid, which keeps the length:
			// grid 100 with end 148, set to 120, gives end 168.
			EndGrid += value - Grid;
			base.Grid = value;
		}
	}
	
	public CNoteLong()
	{
	}
	
	public CNoteLong(Vector2 pos)
	{
		mPoints.Add(pos);
		mPos = pos;
	}
	
	public void AddPoint(Vector2 point)
	{
		mPoints.Add(point);
		if(mNoteCtrl != null)
		{
			mNoteCtrl.mNoteData = this;
			mNoteCtrl.UpdateObjByData();
		}
	}
	
	[XmlIgnore] public Vector2 EndPos
	{
		// Needs a built tail; an empty tail list throws.
		get {return mTailPoints[mTailPoints.Count - 1];}
	}
	
	[XmlIgnore] public float EndTime {get {return 1.0f* mEndTick / 1000;} set {mEndTick = (int)(value * 1000);}}
	[XmlIgnore] public virtual int EndGrid
	{
		get {return mEndGrid;}
		set 
		{
			mEndGrid = value;
			EndTime = TrackInfo.GetTimeFromGrid(value);
			if(mNoteCtrl != null)
			{
				mNoteCtrl.mNoteData = this;
				mNoteCtrl.UpdateObjByData();
			}
		}
	}
	
	[XmlIgnore] public override float VaildTimeEnd
	{
		get {return EndTime + 1.0f;}
	}
	
	
	public override void MoveGrid(int grid)
	{
		int oldGrid = Grid;
		base.MoveGrid(grid);
		EndGrid += grid - oldGrid;
	}
	
	public override void _OnBPMDataModify()
	{
		base._OnBPMDataModify();
		EndTime = TrackInfo.GetTimeFromGrid(mEndGrid);
	}
	
	public void UpdateTail()
	{
		BuildTailPoints();
	}
	
	void BuildTailPoints()
	{
		mTailPoints.Clear();
		float dLen = 1.0f / (mPoints.Count-1) / cTailMeshDensity;
		if(mIsCreating)
		{
			// Works on a copy, so the preview point never enters mPoints.
			List<Vector2> points = new List<Vector2>(mPoints);
			points.Add(mCreatingPoint);
			
			if(mIsCircleTail)
			{
				CCircleSpline.DrawCircle(points, cCicleTailMeshDensity, mIsCircleClockwise, mTailPoints);
			}
			else
			{
				if(points.Count == 2)
				{
					mTailPoints.Clear();
					mTailPoints.AddRange(points);
				}
				else
				{
					points.Add(mCreatingPoint);
					CQuasiBSpline.DrawQuasiB3(points, dLen, mTailPoints);
				}
			}
		}
		else
		{
			if(mIsCircleTail)
			{
				CCircleSpline.DrawCircle(mPoints, cCicleTailMeshDensity, mIsCircleClockwise, mTailPoints);
			}
			else
			{
				if(mPoints.Count == 2)
				{
					mTailPoints.Clear();
					mTailPoints.AddRange(mPoints);
				}
				else
				{
					CQuasiBSpline.DrawQuasiB3(mPoints, dLen, mTailPoints);
				}
			}
		}
		
		// mTailLengths[i] is the distance along the tail to point i. Points (0,0), (3,4), (3,10)
		// give 0, 5, 11 and mTailLength 11.
		mTailLength = 0;
		mTailLengths.Clear();
		mTailLengths.Add(0);
		for(int i=0; i<mTailPoints.Count; ++i)
		{
			if(i < mTailPoints.Count - 1)
			{
				mTailLength += (mTailPoints[i+1] - mTailPoints[i]).magnitude;
				mTailLengths.Add(mTailLength);
			}
		}
	}
	
	public void CalcEndGridOnCreating()
	{
		// A tail length of 130 gives 26 grids. With 12 grids per visual grid that rounds down to
		// 24, so EndGrid becomes Grid plus 24.
		int length = (int)(mTailLength / CNoteLong.cTailMinPixelPerGrid);
		int oneLen = length / TrackInfo.GridPerVisualGrid;
		EndGrid = oneLen * TrackInfo.GridPerVisualGrid + Grid;
	}
	
	public void UpdateObjByData()
	{
		if(mNoteCtrl != null)
		{
			mNoteCtrl.mNoteData = this;
			mNoteCtrl.UpdateObjByData();
		}
	}
	
	public Vector2 GetPosAtRate(float rate)
	{
		float curLen = rate * mTailLength;
		// BinarySearch returns the index on a match, or the complement of the insertion index on a
		// miss, which -index-1 recovers. With lengths 0, 5, 11, rate 0.5 seeks 5.5, lands at index
		// 2 and lerps 1/12 of the way from point 1 to point 2. Rates beyond 1 clamp to the last
		// point.
		int index = mTailLengths.BinarySearch(curLen);
		
		if(index < 0) 
		{
			index = -index - 1;
		}
		if(index == 0)
		{
			return mTailPoints[0];
		}
		else if(index >= mTailPoints.Count)
		{
			return mTailPoints[mTailPoints.Count-1];
		}
		else
		{
			Vector2 p0 = mTailPoints[index-1];
			Vector2 p1 = mTailPoints[index];
			float subRate = (curLen - mTailLengths[index - 1]) / (mTailLengths[index] - mTailLengths[index - 1]);
			return Vector2.Lerp(p0, p1, subRate);
		}
	}
	
	public int CalcJudgeCnt()
	{
		// One judgement per visual grid, both ends included: grid 0 and end 48 with 12 grids per
		// visual grid give 5.
		mJudgeCnt = (mEndGrid - mGrid) / TrackInfo.GridPerVisualGrid + 1;
		return mJudgeCnt;
	}
	
	public override CNoteBase NewCopy()
	{
		CNoteLong newOne = new CNoteLong();
		newOne.CopyFrom(this);
		return newOne;
	}
	
	protected override void CopyFrom(CNoteBase noteBase)
	{
		base.CopyFrom(noteBase);
		
		CNoteLong longNote = (CNoteLong)noteBase;
		mEndGrid = longNote.mEndGrid;
		mEndTick = longNote.mEndTick;
		mIsCircleClockwise = longNote.mIsCircleClockwise;
		mIsCircleTail = longNote.mIsCircleTail;
		mIsHeadFollowType = longNote.mIsHeadFollowType;
		// Uses a new list so copies do not share control points, then rebuilds the tail from them.
		mPoints = new List<Vector2>(longNote.mPoints);
		
		UpdateTail();
	}
	
	public override void MovePos(Vector2 move)
	{
		base.MovePos(move);
		for(int i=0; i<mPoints.Count; ++i)
		{
			mPoints[i] += move;
		}
		
		UpdateTail();
	}
}
