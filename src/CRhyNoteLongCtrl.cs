/*
 * Controls a long (held) note made of a head, a tail stretched between the start and end times,
 * and an end cap. Each CurTime update first runs the base key-sound logic. In game configuration
 * it then switches materials and visibility by judge state and pins the head to the judge position
 * while the hold is in progress; in any other configuration it only pins the head. UpdateObjByData
 * places the object through the base class and rebuilds the tail mesh, scaling head and end from
 * the originals stored in Awake.
 */
using UnityEngine;

public class CRhyNoteLongCtrl : CRhyNoteBaseCtrl
{
    public GameObject mHead;
    public GameObject mTail;
    public GameObject mEnd;

    public Material mMatHeadNormal;
    public Material mMatHeadMiss;
    public Material mMatTailNormal;
    public Material mMatTailHitting;
    public Material mMatTailMiss;

    /// <summary>
    /// Casts the shared base-class note; mNoteData must really be a CRhyNoteLong or the cast throws
    /// InvalidCastException.
    /// </summary>
    public CRhyNoteLong NoteData
    {
        get { return (CRhyNoteLong)mNoteData; }
    }

    public override float CurTime
    {
        set
        {
            base.CurTime = value;

            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                if (mNoteData.mJudeState == ERhyNoteJudeState.Miss)
                {
                    // A missed note stays visible with miss materials for cMissGrayTime after its
                    // start, then hides; with Time = 5 it hides once value passes 5.3.
                    if (value > mNoteData.Time + cMissGrayTime)
                    {
                        Hide();
                    }
                    else
                    {
                        mHead.renderer.sharedMaterial = mMatHeadMiss;
                        mTail.renderer.sharedMaterial = mMatTailMiss;
                    }
                }
                else if (mNoteData.mJudeState == ERhyNoteJudeState.LongStartHit)
                {
                    // While the note is held, the end cap is shown and the tail uses the hitting
                    // material.
                    mEnd.SetActive(true);
                    mTail.renderer.sharedMaterial = mMatTailHitting;

                    if (value > mNoteData.EndTime)
                    {
                        Hide();
                    }
                    else if (value > mNoteData.Time && value < mNoteData.EndTime)
                    {
                        // 头部点击开始
                        CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();
                        // Between start and end, the head's world x is set to the judge position
                        // on each update, so the head appears to stay at the judge line while the
                        // tail passes.
                        Vector3 pos = mHead.transform.position;
                        pos.x = gameSystem.GetJudgePos();
                        mHead.transform.position = pos;
                    }
                }
                else
                {
                    // In any other state the end cap stays hidden, and the note hides once its end
                    // time has passed.
                    mEnd.SetActive(false);

                    if (value > mNoteData.EndTime)
                    {
                        Hide();
                    }
                }
            }
            else
            {
                // Outside game configuration there are no state-based material changes or hiding,
                // only the head pinning.
                if (value > mNoteData.Time && value < mNoteData.EndTime)
                {
                    // 头部点击开始
                    CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();
                    Vector3 pos = mHead.transform.position;
                    pos.x = gameSystem.GetJudgePos();
                    mHead.transform.position = pos;
                }
            }
        }
    }

    /// <summary>
    /// Seconds a missed long note stays visible after its start time.
    /// </summary>
    const float cMissGrayTime = 0.3f;

    /// <summary>
    /// Half the tail's height before board scaling; the strip spans ±11.5 × AjustScale in y.
    /// </summary>
    const float cTailHalfHeight = 11.5f;
    /// <summary>
    /// Width of each end section of the tail in local x; unlike the height, it is not multiplied by
    /// AjustScale.
    /// </summary>
    const float cTailEndWidth = 20;

    /// <summary>
    /// These u values split the texture into three bands matching the mesh columns; the two inner
    /// values add up to 1, so both end bands are equally wide.
    /// </summary>
    const float cTailTexU0 = 0;
    const float cTailTexU1 = 0.21978022f;
    const float cTailTexU2 = 0.7802198f;
    const float cTailTexU3 = 1;

    /// <summary>
    /// Hold the scales from Awake, so each rebuild multiplies the original scale rather than
    /// compounding an earlier adjustment.
    /// </summary>
    Vector3 mHeadOriScale;
    Vector3 mEndOriScale;


    public override void UpdateObjByData()
    {
        base.UpdateObjByData();

        BuildTailMesh();
    }

    void Awake()
    {
        mEndOriScale = mEnd.transform.localScale;
        mHeadOriScale = mHead.transform.localScale;
    }


    /// <summary>
    /// Builds a three-section quad strip for the tail in local space, from x 0 at the head to the
    /// end position, and moves and rescales the end cap and head to match.
    /// </summary>
    void BuildTailMesh()
    {
        float ajustScale = CRhyBoardCtrl.AjustScale;
        CRhythmGamingCore gameRoot = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        MeshFilter meshFilter = mTail.GetComponent<MeshFilter>();
        Mesh mesh = meshFilter.mesh;

        // Reuses the filter's mesh when one exists and otherwise creates a new one, which is
        // assigned back at the end.
        if (mesh == null)
        {
            mesh = new Mesh();
        }

        float begin = gameRoot.GetXFromTime(NoteData.BeginTime);
        float end = gameRoot.GetXFromTime(NoteData.EndTime);

        // Tail length is the x distance between the begin and end times; for example, begin at x
        // 100 and end at x 400 give width 300, so the end cap sits at local x 300.
        float width = (end - begin);

        mEnd.transform.localPosition = new Vector3(width, mEnd.transform.localPosition.y, mEnd.transform.localPosition.z);

        Vector3 vec3 = mEndOriScale;
        vec3.x *= ajustScale;
        vec3.y *= ajustScale;
        mEnd.transform.localScale = vec3;
        vec3 = mHeadOriScale;
        vec3.x *= ajustScale;
        vec3.y *= ajustScale;
        mHead.transform.localScale = vec3;

        // Eight vertices form four columns, each with a top and a bottom vertex, at x = 0, 20,
        // width - 20 and width (0, 20, 280, 300 for width 300). The end sections keep a fixed
        // width while the middle stretches.
        mesh.vertices = new Vector3[]
        {
            new Vector3(0, cTailHalfHeight * ajustScale, 0),
            new Vector3(0, -cTailHalfHeight * ajustScale, 0),

            new Vector3(cTailEndWidth, cTailHalfHeight * ajustScale, 0),
            new Vector3(cTailEndWidth, -cTailHalfHeight * ajustScale, 0),

            new Vector3(width - cTailEndWidth, cTailHalfHeight * ajustScale, 0),
            new Vector3(width - cTailEndWidth, -cTailHalfHeight * ajustScale, 0),

            new Vector3(width, cTailHalfHeight * ajustScale, 0),
            new Vector3(width, -cTailHalfHeight * ajustScale, 0),
        };

        // Each column takes the matching u value, with v 1 at the top and v 0 at the bottom, so
        // only the middle band of the texture is stretched.
        mesh.uv = new Vector2[]
        {
            new Vector2(cTailTexU0, 1),
            new Vector2(cTailTexU0, 0),

            new Vector2(cTailTexU1, 1),
            new Vector2(cTailTexU1, 0),

            new Vector2(cTailTexU2, 1),
            new Vector2(cTailTexU2, 0),

            new Vector2(cTailTexU3, 1),
            new Vector2(cTailTexU3, 0),
        };


        // Two triangles per section, six in all, each pairing one column with the next.
        mesh.triangles = new int[]
        {
            1,0,3,
            0,2,3,

            3,2,5,
            2,4,5,

            5,4,7,
            4,6,7,
        };

        // Bounds are recomputed after the vertices change, so they cover the new tail length.
        mesh.RecalculateBounds();

        meshFilter.mesh = mesh;
    }
}
