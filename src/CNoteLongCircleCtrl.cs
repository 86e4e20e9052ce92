/*
 * Draws a long-hold circle note in Unity. Each CurTime update fades the note, head, sweep and text
 * by mAlpha, and scales the head and sweep roots by the core's BPM scale. It also grows the note
 * from its start scale and shows a sweep that fills a square clockwise from the top as the hold
 * proceeds. The sweep is one reusable ten-vertex mesh: a centre, eight points around the square's
 * edge, and a last vertex that BuildCircleMesh slides along the edge while it picks one of nine
 * triangle lists.
 */
using System;
using UnityEngine;

/// <summary>
/// 长按紫色按键 Obj 逻辑
/// </summary>
public class CNoteLongCircleCtrl : CNoteCtrl
{
    public GameObject mHead; // 圆形框
    public GameObject mHeadRoot; // 圆形框的根节点（方便缩放）
    public GameObject mCircle; // 剩余长按轨迹（一个三角形拼出来的圆形）
    public GameObject mCircleRoot; // 剩余长按轨迹的根节点（方便缩放）

    // 一个圆形的制作数据
    Vector3[] mVert = new Vector3[]
     {
         new Vector3(0, 0, 0),
         new Vector3(0, 1, 0),
         new Vector3(1, 1, 0),
         new Vector3(1, 0, 0),
         new Vector3(1, -1, 0),
         new Vector3(0, -1, 0),
         new Vector3(-1, -1, 0),
         new Vector3(-1, 0, 0), 
         new Vector3(-1, 1, 0), 
         new Vector3(0, 0, 0),
     };

    /// <summary>
    /// Each UV maps the matching mVert position from [-1, 1] to [0, 1], e.g. (1, -1) to (1, 0);
    /// slot 9 is rewritten together with vertex 9.
    /// </summary>
    Vector2[] mUV = new Vector2[]
     {
         new Vector2(.5f, .5f),
         new Vector2(.5f, 1),
         new Vector2(1, 1),
         new Vector2(1, 0.5f),
         new Vector2(1, 0),
         new Vector2(.5f, 0),
         new Vector2(0, 0),
         new Vector2(0, .5f),
         new Vector2(0, 1),
         new Vector2(0, 0),
     };

    /// <summary>
    /// Row k holds k full octant triangles that fan from the centre over edge points 1 to k+1, plus
    /// one triangle closing on the moving vertex 9. The last row instead closes back on vertex 1
    /// for the whole square.
    /// </summary>
    static int[][] mTris = new int[][]
    {
        new int[]{0, 1, 9},
        new int[]{0, 1, 2, 0, 2, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 5, 0, 5, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 7, 0, 7, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 7, 0, 7, 8, 0, 8, 9},
        new int[]{0, 1, 2, 0, 2,3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 7, 0, 7, 8, 0, 8, 1},
    };

    /// <summary>
    /// One mesh is reused for every rebuild; the vertex count stays at ten, so every triangle list
    /// indexes inside the vertex array.
    /// </summary>
    Mesh mMesh = new Mesh();

    public CNoteLongCircle NoteData
    {
        get
        {
            return (CNoteLongCircle)mNoteData;
        }
    }

    public override float CurTime
    {
        set
        {
            // base.CurTime is assigned first, before BuildCircleMesh reads mCurTime.
            base.CurTime = value;
            // Outside the editor the sweep shows only once the judge state is LongStartHit. Before
            // the note's start time it is hidden, and from EndTime on it is drawn as the closed
            // square.
            if (mNoteData.mJudeState == EPaPaNoteJudeState.LongStartHit || CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
            {
                if (value < NoteData.Time)
                {
                    mCircle.SetActive(false);
                }
                else if (value < NoteData.EndTime)
                {
                    BuildCircleMesh();
                    mCircle.SetActive(true);
                }
                else
                {
                    mCircle.SetActive(true);
                    BuildCircleMesh();
                }
            }
            else
            {
                mCircle.SetActive(false);
            }
            
            // This is the approach progress from VaildTimeBegin to NoteTime; e.g. begin 1.0,
            // NoteTime 2.0 and time 1.5 give 0.5, and Mathf.Lerp clamps it so the size stays
            // between mStartScale and 1.
            float scale = (value - NoteData.VaildTimeBegin) / (NoteTime - NoteData.VaildTimeBegin);
            mNote.renderer.material.SetFloat("_Alpha", this.mAlpha);
            mHead.renderer.material.SetFloat("_Alpha", mAlpha);
            mCircle.renderer.material.SetFloat("_Alpha", mAlpha);
            if (mText != null)
            {
                mText.renderer.material.color = new Color(1, 1, 1, mAlpha);
            }


            CBrivoTixCore paPaCore = CGameRoot.GetGameSystem<CBrivoTixCore>();
            if (paPaCore != null)
            {
                float size = Mathf.Lerp(NoteData.mStartScale, 1, scale);
                // The head and sweep roots follow the core's BPM scale, and only the note root
                // uses the approach size; nothing is rescaled while no CBrivoTixCore is present.
                mHeadRoot.transform.localScale = new Vector3(paPaCore.CurBpmScale, paPaCore.CurBpmScale, 1);
                mNoteRoot.transform.localScale = new Vector3(size, size, 1);
                mCircleRoot.transform.localScale = new Vector3(paPaCore.CurBpmScale, paPaCore.CurBpmScale, 1);
            }
        }
    }

    void Awake()
    {
        MeshFilter filter = mCircle.GetComponent<MeshFilter>();
        mMesh.vertices = mVert;
        mMesh.uv = mUV;
        // Vertices are set before triangles so the indices are valid, and the full square shows
        // until the first rebuild.
        mMesh.triangles = mTris[8];
        filter.sharedMesh = mMesh;
    }

    void BuildCircleMesh() // 圆形构成算法A
    {
        float allTime = NoteData.EndTime - NoteData.Time;
        // Each of the eight octants takes an eighth of the hold, and radian maps elapsed time onto
        // a full turn; e.g. a 2 s hold at 0.25 s elapsed gives π/4.
        float time = 0.125f * allTime; // 大概剩余长按轨迹一个三角形（顶点.xy∈[-1,1]）画了多少时间
        float deltaTime = mCurTime - NoteData.Time; // 剩余长按轨迹经过多少时间
        float radian = deltaTime * Mathf.PI * 2 / allTime; // 剩余长按轨迹是了多少弧度
        // Before the start the mesh is left as it is; the setter only calls this once the time has
        // reached the start.
        if (deltaTime < 0)
        {
            // 还没开始，隐藏
        }
        else if (deltaTime < time) // 正上方 0-45度
        {
            // The tangent gives where the ray at this angle from straight up meets the top edge;
            // for a 2 s hold at 0.125 s, radian is π/8 and the point is about (0.414, 1).
            float dx = Mathf.Tan(radian);
            mVert[9] = new Vector3(dx, 1, 0);
            mUV[9] = new Vector2(dx * .5f + .5f, 1);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[0];
        }
        else if (deltaTime < 2 * time) // 右上方 45-90度
        {
            // Past 45 degrees the ray meets the right edge, so y uses the angle from the
            // horizontal and falls from 1 to 0 as the sweep nears 90 degrees.
            float dy = Mathf.Tan(Mathf.PI / 2 - radian);
            mVert[9] = new Vector3(1, dy, 0);
            mUV[9] = new Vector2(1, .5f + .5f * dy);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[1];
        }
        else if (deltaTime < 3 * time) // 右下方 90-135度
        {
            float dy = -Mathf.Tan(radian - Mathf.PI / 2);
            mVert[9] = new Vector3(1, dy, 0);
            mUV[9] = new Vector2(1, .5f + .5f * dy);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[2];
        }
        else if (deltaTime < 4 * time) // 正下方 135-180度
        {
            float dx = Mathf.Tan(Mathf.PI - radian);
            mVert[9] = new Vector3(dx, -1, 0);
            mUV[9] = new Vector2(.5f + .5f * dx, 0);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[3];
        }
        else if (deltaTime < 5 * time) // 左下方 180-225度
        {
            float dx = -Mathf.Tan(radian - Mathf.PI);
            mVert[9] = new Vector3(dx, -1, 0);
            mUV[9] = new Vector2(.5f + .5f * dx, 0);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[4];
        }
        else if (deltaTime < 6 * time) // 左正方 225-270度
        {
            float dy = -Mathf.Tan(Mathf.PI * 1.5f - radian);
            mVert[9] = new Vector3(-1, dy, 0);
            mUV[9] = new Vector2(0, .5f + .5f * dy);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[5];
        }
        else if (deltaTime < 7 * time) // 左上方 270-315度
        {
            float dy = Mathf.Tan(radian - Mathf.PI * 1.5f);
            mVert[9] = new Vector3(-1, dy, 0);
            mUV[9] = new Vector2(0, .5f + .5f * dy);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[6];
        }
        else if (deltaTime < 8 * time) // 正上方 315-360度
        {
            // In the last octant x rises from -1 back to 0 as the sweep returns to the top.
            float dx = -Mathf.Tan(Mathf.PI * 2 - radian);
            mVert[9] = new Vector3(dx, 1, 0);
            mUV[9] = new Vector2(.5f + .5f * dx, 1);
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[7];
        }
        else
        { // 一圈画完以后，闭合成圆
            // At or past the end the fan closes on vertex 1, so vertex 9 is no longer used.
            mMesh.vertices = mVert;
            mMesh.uv = mUV;
            mMesh.triangles = mTris[8];
        }
    }
}
