/*
 * Renders and edits a long-hold slide note in Unity from CNoteLong data. The parts are a tail
 * strip mesh along the path points, a row of ball quads spaced along that path, an end marker, and
 * child objects for the key points. In the editor, dragging the note or a key point writes
 * positions back into mPoints, has the data rebuild its tail, and redraws through UpdateObjByData.
 * During play, setting CurTime moves either the head along the path or the end marker back toward
 * the start, rebuilds both meshes and applies mAlpha to every part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 长按紫色按键 Obj 逻辑
/// </summary>
public class CNoteLongCtrl : CNoteCtrl
{
    /// <summary>
    /// The tail texture repeats once per 64 units of path length.
    /// </summary>
    public const float cTailTexSingleLength = 64; // 尾巴纹理单位长度
    public const float cTailHalfWidth = 10; // 尾巴宽度（长按轨迹宽度）
    const float cBallHalfSize = 14; // 球半宽

    public GameObject mHead; // 长按轨迹走到哪
    public GameObject mEnd; // 长按结尾框
    public GameObject mTail; // 长按轨迹
    public GameObject mTailBall; // 长按轨迹小球
    [NonSerialized]
    public List<CBaseCtrl> mTailPoints = new List<CBaseCtrl>(); // 尾巴的关键点对象
    Mesh mTailMesh; // 尾巴Mesh（重复使用）
    Mesh mTailBallMesh; // 尾巴小球Mesh（重复使用）

    public CNoteLong NoteData
    {
        get
        {
            return (CNoteLong)mNoteData;
        }
    }

    /// <summary>
    /// 在编辑模式里，移动事件，需要把对象的移动同步到数据上
    /// </summary>
    public override void OnMove()
    {
        base.OnMove();
        if (NoteData != null && NoteData.mPoints.Count > 0)
        {
            // Point 0 comes from this object's position, and child i writes index i+1, so mPoints
            // needs one more entry than mTailPoints.
            NoteData.mPoints[0] = new Vector2(transform.position.x, transform.position.y);
            for (int i = 0; i < mTailPoints.Count; ++i)
            {
                NoteData.mPoints[i + 1] = new Vector2(mTailPoints[i].transform.position.x, mTailPoints[i].transform.position.y);
            }
            NoteData.UpdateTail();
            UpdateObjByData();
        }
    }

    /// <summary>
    /// 在编辑模式里，移动事件，需要把对象的移动同步到数据上
    /// </summary>
    public void OnTailMove()
    {
        if (NoteData != null)
        {
            for (int i = 0; i < mTailPoints.Count; ++i)
            {
                NoteData.mPoints[i + 1] = new Vector2(mTailPoints[i].transform.position.x, mTailPoints[i].transform.position.y);
            }
            NoteData.UpdateTail();
            UpdateObjByData();
        }
    }

    /// <summary>
    /// 刷新Obj
    /// </summary>
    public override void UpdateObjByData()
    {
        base.UpdateObjByData();
        // 刷新尾巴关键点
        for (int i = 1; i < NoteData.mPoints.Count; ++i)
        {
            // Key-point objects are created lazily as mPoints grows; e.g. with three points and no
            // children, i = 1 and i = 2 each create one. This loop only extends the list, so
            // children beyond the last point keep their old position.
            if (i > mTailPoints.Count)
            {
                CBaseCtrl ctrl = CreateTailPointObj(NoteData.mPoints[i]);
                mTailPoints.Add(ctrl);
            }
            // Each child keeps its own z, so the depth order is unchanged.
            mTailPoints[i - 1].transform.position = new Vector3(NoteData.mPoints[i].x, NoteData.mPoints[i].y, mTailPoints[i - 1].transform.position.z);
        }
        // 刷新尾巴Mesh
        BuildTailMesh();
        // 刷新尾巴小球Mesh
        BuildTailBallMesh();
        // 刷新结束点（国际惯例）
        Vector3 pos = transform.position;
        // The end marker goes on the last tail point, or on the note itself while the tail is
        // empty.
        if (NoteData.mTailPoints.Count > 0)
        {
            pos = NoteData.mTailPoints[NoteData.mTailPoints.Count - 1];
        }
        mEnd.transform.position = new Vector3(pos.x, pos.y, mEnd.transform.position.z);
    }

    /// <summary>
    /// 生成一个关键点对象给尾巴
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    CBaseCtrl CreateTailPointObj(Vector2 pos)
    {
        // 实例化
        GameObject prefab = (GameObject)Resources.Load("MainGame/PaPaMode/Note/NoteLong/LongTailObj");
        // The prefab is loaded on every call; the instance is parented under the tail object and
        // keeps the prefab's z.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = mTail.transform;
        go.transform.position = new Vector3(pos.x, pos.y, go.transform.position.z);
        CLongTailCtrl ctrl = go.GetComponent<CLongTailCtrl>();
        // This back-reference lets the key-point object reach this control.
        ctrl.mLongCtrl = this;
        return ctrl;
    }

    /// <summary>
    /// 构造尾巴Mesh（可以画出线，做 OpenGL 基础的时候，有这么一个题目）
    /// </summary>
    public void BuildTailMesh()
    {
        MeshFilter meshFilte = mTail.GetComponent<MeshFilter>();
        if (mTailMesh == null)
            mTailMesh = new Mesh();
        Mesh mesh = mTailMesh;
        List<Vector2> points = NoteData.mTailPoints;
        // With fewer than two points there is no segment to draw, and the mesh keeps what it held
        // before.
        if (points.Count < 2)
        {
            return;
        }
        Vector3[] vertexs = new Vector3[points.Count * 2]; // 尾巴宽度两个点，关键点数量X2
        int[] indexs = new int[3 * 2 * (points.Count - 1)];
        Vector3 dir = Vector3.forward;
        Vector3 dirTang;
        Vector2[] uvs = new Vector2[points.Count * 2];
        for (int i = 0; i < points.Count; ++i)
        {
            if (i == 0)
            { // 头往后方向
                // The two end points use their single neighbouring segment. Interior points add
                // the two unit directions to get the bisector, so the strip bends without
                // pinching; e.g. (1,0) and (0,1) give (1,1).
                dir = points[i + 1] - points[i];
            }
            else if (i == points.Count - 1)
            { // 正后方后方往头方向
                dir = points[i] - points[i - 1];
            }
            else
            { // 尾巴中间，各自取 前方-当前 和 当前-后方 的方向值的归一化
                dir = (points[i + 1] - points[i]).normalized + (points[i] - points[i - 1]).normalized;
            }
            // Crossing with +z turns the direction a quarter turn in the xy plane, which gives the
            // strip's side offset.
            dirTang = Vector3.Cross(dir, new Vector3(0, 0, 1)).normalized;
            // Mesh vertices are in the object's local space, so the object's position is
            // subtracted from each path point.
            vertexs[i * 2] = new Vector3(points[i].x, points[i].y) - this.gameObject.transform.position - dirTang * cTailHalfWidth; // 头部1D顶点
            vertexs[i * 2 + 1] = new Vector3(points[i].x, points[i].y) - this.gameObject.transform.position + dirTang * cTailHalfWidth; // 头部2D顶点
            // V grows with path length, so a point 160 units along gets v = 2.5 and the texture
            // tiles instead of stretching.
            uvs[i * 2] = new Vector2(0, NoteData.mTailLengths[i] / cTailTexSingleLength);
            uvs[i * 2 + 1] = new Vector2(1, NoteData.mTailLengths[i] / cTailTexSingleLength);
            if (i < points.Count - 1)
            {
                // Each segment becomes two triangles over vertices 2i to 2i+3, six indices per
                // segment, which fills the 3*2*(n-1) array exactly.
                indexs[i * 6] = 2 * i;
                indexs[i * 6 + 1] = 2 * i + 2;
                indexs[i * 6 + 2] = 2 * i + 1;
                indexs[i * 6 + 3] = 2 * i + 1;
                indexs[i * 6 + 4] = 2 * i + 2;
                indexs[i * 6 + 5] = 2 * i + 3;
            }
        }
        // Clearing first drops the old triangles, so a shorter vertex array never leaves indices
        // pointing past its end.
        mesh.Clear();
        mesh.vertices = vertexs;
        mesh.triangles = indexs;
        mesh.uv = uvs;
        meshFilte.sharedMesh = mesh;
    }

    /// <summary>
    /// 构造尾巴上的小球Mesh
    /// </summary>
    void BuildTailBallMesh()
    {
        // Zero or negative durations are skipped, and the ball mesh stays as it was.
        if (NoteData.EndTime <= NoteData.Time)
        {
            return;
        }
        MeshFilter meshFilte = mTailBall.GetComponent<MeshFilter>();
        if (mTailBallMesh == null)
            mTailBallMesh = new Mesh();
        Mesh mesh = mTailBallMesh;

        // Balls are spaced one per visual grid step along the path; e.g. length 300,
        // GridPerVisualGrid 4 and a 12-grid span give interval 100 and (300/100)+1 = 4 quad slots.
        float interval = NoteData.mTailLength * TrackInfo.GridPerVisualGrid / (NoteData.EndGrid - NoteData.Grid);
        int vertexCount = (int)(NoteData.mTailLength / interval) + 1;
        Vector3[] vertexs = new Vector3[vertexCount * 4];
        int[] indexs = new int[vertexCount * 6];
        Vector2[] uvs = new Vector2[vertexCount * 4];
        float xLeft = 0;
        float xPos = 0;

        int vertexIndex = 0;
        for (int i = 1; i < NoteData.mTailLengths.Count; ++i)
        {
            float dis = NoteData.mTailLengths[i] - NoteData.mTailLengths[i - 1];
            xLeft += dis;
            // The loop walks the segments carrying the leftover distance and places a ball each
            // time a full interval has been covered, so the first ball sits one interval from the
            // start. Slots that are never reached stay zero and form degenerate quads.
            for (; xLeft >= interval && vertexIndex < vertexCount; ++vertexIndex, xLeft -= interval)
            {
                xPos += interval;

                // xPos is measured along the whole path, so subtracting the segment's starting
                // length gives the distance into this segment, and xRect/dis is the fraction along
                // it.
                float xRect = xPos - NoteData.mTailLengths[i - 1];
                Vector2 p1 = NoteData.mTailPoints[i - 1];
                Vector2 p2 = NoteData.mTailPoints[i];
                Vector2 center = Vector2.Lerp(p1, p2, xRect / dis);
                Vector3 point = new Vector3(center.x, center.y, mTailBall.transform.position.z);
                Vector3 dir = new Vector3(p2.x - p1.x, p2.y - p1.y, 0).normalized;
                Vector3 dirTang = Vector3.Cross(dir, new Vector3(0, 0, 1)).normalized;

                // These are the four corners of a square of half size 14, aligned with the segment
                // and moved into the ball object's local space.
                vertexs[vertexIndex * 4] = point - dir * cBallHalfSize - dirTang * cBallHalfSize - mTailBall.transform.position;
                vertexs[vertexIndex * 4 + 1] = point - dir * cBallHalfSize + dirTang * cBallHalfSize - mTailBall.transform.position;
                vertexs[vertexIndex * 4 + 2] = point + dir * cBallHalfSize - dirTang * cBallHalfSize - mTailBall.transform.position;
                vertexs[vertexIndex * 4 + 3] = point + dir * cBallHalfSize + dirTang * cBallHalfSize - mTailBall.transform.position;

                indexs[vertexIndex * 6] = vertexIndex * 4;
                indexs[vertexIndex * 6 + 1] = vertexIndex * 4 + 2;
                indexs[vertexIndex * 6 + 2] = vertexIndex * 4 + 1;
                indexs[vertexIndex * 6 + 3] = vertexIndex * 4 + 1;
                indexs[vertexIndex * 6 + 4] = vertexIndex * 4 + 2;
                indexs[vertexIndex * 6 + 5] = vertexIndex * 4 + 3;

                uvs[vertexIndex * 4] = new Vector2(0, 0);
                uvs[vertexIndex * 4 + 1] = new Vector2(1, 0);
                uvs[vertexIndex * 4 + 2] = new Vector2(0, 1);
                uvs[vertexIndex * 4 + 3] = new Vector2(1, 1);
            }
        }
        mesh.Clear();
        mesh.vertices = vertexs;
        mesh.triangles = indexs;
        mesh.uv = uvs;
        meshFilte.sharedMesh = mesh;
    }

    /// <summary>
    /// 刷新长按按键的动画
    /// </summary>
    public override float CurTime
    {
        set
        {
            base.CurTime = value;
            // A zero-length hold counts as already finished in the progress rate below.
            bool zeroLength = NoteData.EndTime == NoteData.Time;
            // Before the start time the end marker sits on the data's end position.
            if (value < NoteData.Time)
            {
                // 无跟随
                mEnd.transform.position = new Vector3(NoteData.EndPos.x, NoteData.EndPos.y, mEnd.transform.position.z);
            }
            else
            {
                // 头
                mNote.transform.position = new Vector3(NoteData.mPos.x, NoteData.mPos.y, mNote.transform.position.z);
                // Head-follow mode moves the head, note and text from the start toward the end;
                // with Time 2, EndTime 4 and time 3.5, dt is 0.75.
                if (NoteData.mIsHeadFollowType)
                {  // 到达头方式
                    // 尾
                    mEnd.transform.position = new Vector3(NoteData.EndPos.x, NoteData.EndPos.y, mEnd.transform.position.z);

                    float dt = zeroLength ? 1.0f : (value - NoteData.Time) / (NoteData.EndTime - NoteData.Time);
                    Vector2 headPos = NoteData.GetPosAtRate(dt); // 轨迹开始动
                    mHead.transform.position = new Vector3(headPos.x, headPos.y, mHead.transform.position.z);
                    mNote.transform.position = new Vector3(headPos.x, headPos.y, mNote.transform.position.z);
                    mText.transform.position = new Vector3(headPos.x, headPos.y, mText.transform.position.z);
                }
                else
                {
                    // Otherwise the head stays at mPos and the end marker retracts along the path;
                    // the same time gives dt 0.25, and a zero-length hold puts the marker at the
                    // start.
                    float dt = zeroLength ? 0.0f : 1.0f - (value - NoteData.Time) / (NoteData.EndTime - NoteData.Time);
                    Vector2 endPos = NoteData.GetPosAtRate(dt); // 轨迹开始动
                    mEnd.transform.position = new Vector3(endPos.x, endPos.y, mEnd.transform.position.z);
                    mHead.transform.position = new Vector3(NoteData.mPos.x, NoteData.mPos.y, mHead.transform.position.z);
                    mNote.transform.position = new Vector3(NoteData.mPos.x, NoteData.mPos.y, mNote.transform.position.z);
                    mText.transform.position = new Vector3(NoteData.mPos.x, NoteData.mPos.y, mText.transform.position.z);
                }
            }
            // Both meshes are rebuilt on every time update, reusing their Mesh objects.
            BuildTailMesh();
            BuildTailBallMesh();
            mNote.renderer.material.SetFloat("_Alpha", mAlpha);
            mTail.renderer.material.SetFloat("_Alpha", mAlpha);
            mTailBall.renderer.material.SetFloat("_Alpha", mAlpha);
            mHead.renderer.material.SetFloat("_Alpha", mAlpha);
            mEnd.renderer.material.SetFloat("_Alpha", mAlpha);
            mText.renderer.material.color = new Color(1, 1, 1, mAlpha);
        }
    }
}
