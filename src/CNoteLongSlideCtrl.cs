/*
 * Drives the scene objects of a long slide note from its CNoteLongSlide data and writes edits back
 * to that data. When the note or a tail point is dragged, OnMove or OnTailMove copies world
 * positions into NoteData.mPoints, calls NoteData.UpdateTail, then calls UpdateObjByData.
 * UpdateObjByData creates any missing tail point objects, repositions them, rebuilds the tail
 * strip mesh from NoteData.mTailPoints and places mEnd on its last point. During play the CurTime
 * setter moves mNote along the path, pushes mAlpha into each part's material and scrolls the tail
 * texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class CNoteLongSlideCtrl : CNoteCtrl
{
    public GameObject mHead;
    public GameObject mEnd;

    /// <summary>
    /// Texture repeat length along the tail: the V coordinate is the length value divided by this,
    /// so a length of 128 gives V = 2.
    /// </summary>
    public const float cTailTexSingleLength = 64f;
    /// <summary>
    /// Half the strip width: each tail point yields two vertices this far on either side of the
    /// path.
    /// </summary>
    public const float cTailHalfWidth = 36f;

    public GameObject mTail;
    [System.NonSerialized]
    public List< CBaseCtrl > mTailPoints = new List<CBaseCtrl>();

	public CNoteLongSlideCtrl()
	{
	}

    public CNoteLongSlide NoteData
    {
        get
        {
            return mNoteData as CNoteLongSlide;
        }
    }

    public override void OnMove()
    {
        base.OnMove();

        // Assumes mPoints holds at least mTailPoints.Count + 1 entries, as UpdateObjByData
        // arranges; the head goes to index 0 and the tail controls fill from index 1.
        if (NoteData != null && NoteData.mPoints.Count > 0)
        {
            NoteData.mPoints[0] = new Vector2(transform.position.x, transform.position.y);
            for (int i = 0; i < mTailPoints.Count; ++i)
            {
                NoteData.mPoints[i + 1] = new Vector2(mTailPoints[i].transform.position.x,
                    mTailPoints[i].transform.position.y);
            }
            NoteData.UpdateTail();

            UpdateObjByData();
        }

    }

    /// <summary>
    /// Runs the same tail copy as OnMove but leaves the head point and the base movement untouched.
    /// </summary>
    public void OnTailMove()
    {
        if (NoteData != null)
        {
            for (int i = 0; i < mTailPoints.Count; ++i)
            {
                NoteData.mPoints[i + 1] = new Vector2(mTailPoints[i].transform.position.x,
                    mTailPoints[i].transform.position.y);
            }
            NoteData.UpdateTail();
            UpdateObjByData();
        }
    }

    public override void UpdateObjByData()
    {
        base.UpdateObjByData();

        for( int i = 1; i < NoteData.mPoints.Count; ++i )
        {
            // Creates a tail point object only when mPoints outgrows the list, e.g. 4 points with
            // 2 controls creates a third at i = 3; surplus controls are never removed here.
            if (i > mTailPoints.Count )
            {
                CBaseCtrl tailPoint = CreateTailPointObj(NoteData.mPoints[i]);
                mTailPoints.Add(tailPoint);
            }
            mTailPoints[i-1].transform.position = new Vector3(NoteData.mPoints[i].x, NoteData.mPoints[i].y, mTailPoints[i-1].transform.position.z);
        }

        BuildTailMesh();

        Vector3 posEnd = transform.position;
        // With no computed tail the end marker sits on the head; the Vector2 converts with z = 0,
        // but only x and y are used.
        if (NoteData.mTailPoints.Count > 0)
            posEnd = NoteData.mTailPoints[NoteData.mTailPoints.Count - 1];

        mEnd.transform.position = new Vector3(posEnd.x, posEnd.y, mEnd.transform.position.z);
    }

    CBaseCtrl CreateTailPointObj(Vector2 pos)
    {
        // The prefab is loaded on each call, and the copy is parented under mTail.
        GameObject prefab = Resources.Load("MainGame/PaPaMode/Note/NoteLongSlide/LongSlideTail") as GameObject;
        GameObject tail = Object.Instantiate(prefab) as GameObject;
        tail.transform.parent = mTail.transform;
        tail.transform.position = new Vector3(pos.x, pos.y, tail.transform.position.z);
        CLongSlideTailCtrl tailCtrl = tail.GetComponent<CLongSlideTailCtrl>();
        // Gives the new tail point a reference back to this controller.
        tailCtrl.mSlideCtrl = this;
        return tailCtrl;
    }

    public void BuildTailMesh()
    {
        MeshFilter filter = mTail.GetComponent<MeshFilter>();


        Mesh mesh = new Mesh();

        List<Vector2> points = NoteData.mTailPoints;
        
        // Fewer than two points form no segment, so an empty mesh replaces the old one.
        if(points.Count < 2 )
        {
            mesh.vertices = new Vector3[0];
            mesh.triangles = new int[0];
            mesh.uv = new Vector2[0];
            filter.sharedMesh = mesh;
            return;
        }

        // Two vertices per point and two triangles per segment: 3 points give 6 vertices and 12
        // indices.
        Vector3[] vex = new Vector3[points.Count * 2];
        int[] tri = new int[(points.Count-1)*6];
        Vector3 dir = Vector3.forward;
        Vector3 norm;
        Vector2[] uv = new Vector2[points.Count*2];
        for(int i = 0; i < points.Count ; ++ i )
        {
            if(i ==0)
            {
                dir = points[i+1] - points[i];
            }
            else if( i == points.Count -1 )
            {
                dir = points[i] - points[i-1];
            }
            else
            {
                // Interior points use the sum of the unit directions of both adjoining segments,
                // so the strip bends along their bisector.
                dir = (points[i+1]- points[i]).normalized + (points[i] - points[i-1]).normalized;
            }

            // Perpendicular in the XY plane: a direction of (1,0,0) crossed with +z gives
            // (0,-1,0).
            norm = Vector3.Cross(dir, new Vector3(0f,0f,1f) ).normalized;

            // Positions are taken relative to this object, so the mesh is built around its origin.
            vex[i*2] = new Vector3(points[i].x, points[i].y) - gameObject.transform.position - norm * cTailHalfWidth;
            vex[i*2+1] = new Vector3(points[i].x, points[i].y) - gameObject.transform.position + norm * cTailHalfWidth;

            uv[i*2] = new Vector2(0f, NoteData.mTailLengths[i]/cTailTexSingleLength )  ;
            uv[i*2+1] = new Vector2(1f,NoteData.mTailLengths[i] / cTailTexSingleLength);


            if( i < points.Count-1 )
            {
                // Segment i joins vertices 2i to 2i+3; for i = 0 the triangles are (0,2,1) and
                // (1,2,3).
                tri[i*6] = 2*i;
                tri[i*6+1] = 2*i+2;
                tri[i*6+2] = 2*i+1;

                tri[i*6+3] = 2*i+1;
                tri[i*6+4] = 2*i+2;
                tri[i*6+5] = 2*i+3;
            }

        }

        mesh.vertices = vex;
        mesh.triangles = tri;
        mesh.uv = uv;

        filter.sharedMesh = mesh;
    }

    public override float CurTime
    {
        set
        {
            base.CurTime = value;

            // Skips everything when either time span is zero, which also keeps the rate division
            // below from dividing by zero.
            if( (NoteTime - NoteData.VaildTimeBegin) == 0 || (NoteData.EndTime - NoteData.Time) == 0 )
                return;

            if( value >= NoteData.Time )
            {
                // Progress along the path once the head time is reached, e.g. Time 10, EndTime 14
                // and value 11 give 0.25; it is not clamped, so past EndTime it exceeds 1.
                float rate = (value - NoteData.Time) / (NoteData.EndTime - NoteData.Time);

                Vector2 usPos = NoteData.GetPosAtRate(rate);

                mNote.transform.position = new Vector3(usPos.x, usPos.y, mNote.transform.position.z);
            }

            mNote.renderer.material.SetFloat("_Alpha", mAlpha);

            mTail.renderer.material.SetFloat("_Alpha", mAlpha);

            mHead.renderer.material.SetFloat("_Alpha", mAlpha);

            mEnd.renderer.material.SetFloat("_Alpha", mAlpha);

            mText.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, mAlpha);

            float texOffset = 0;
            // The tail texture scrolls by the elapsed time only between head and end, e.g. value
            // 11 with Time 10 gives -1; outside that range it resets to 0.
            if(value >= NoteData.Time && value <= NoteData.EndTime )
            {
                // 在头尾之间，有偏移
                texOffset = -(value - NoteData.Time);

            }
          

            mTail.renderer.material.SetFloat("_TexOffset", texOffset);

        }
    }
}
