/*
 * Builds note-bar meshes from a MIDI symbol list, one mesh per clause. For each symbol it poses
 * three child template makers found by name (Normal, Star, bEnd) and harvests their geometry. Each
 * step collects the legato run starting there, widens gaps that are too steep and places this
 * object by time and pitch. It then sizes the Normal bar and appends Normal, Star and End geometry
 * into the current MeshInfo. On a closing symbol the vertices are mapped into this object's local
 * space and the clause is stored until AttachMesh2GameObject copies it into a target. mWarbleInfo
 * is shared scratch state rewritten for every symbol.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshMakerMgr : MonoBehaviour
{

    //for mesh
    private CMeshmaker mMeshMakerNormal;
    /// <summary>
    /// Together with mMeshMakerNormal, these are the template makers looked up in
    /// PrepareTemplateGameObjectInfo; a null maker's part is left out of the meshes.
    /// </summary>
    private CMeshmaker mMeshMakerStar;
    private CMeshmaker mMeshMakerEnd;

    /// <summary>
    /// Child transforms that are repositioned per symbol. This object carries the time and pitch
    /// position, and the children are offsets within it.
    /// </summary>
    private Transform mTransformNormal;
    private Transform mTransformStar;
    private Transform mTransformEnd;

    private MidiPlay mMidiPlay;
    private Material mMaterial;

    public Shader mShader;

    [HideInInspector]
    public List<MeshInfo> mMeshInfoList = new List<MeshInfo>();

    /// <summary>
    /// Must be assigned before Awake; CreateMaterial builds the material only when it is set,
    /// copying its main and _AlphaTex textures.
    /// </summary>
    [HideInInspector][SerializeField] public UIAtlas mAtlas;
    
    //for warble
    public BetterList<WarbleInfo> mWarbleInfo = new BetterList<WarbleInfo>();

    public class MeshInfo
    {
        /// <summary>
        /// Starts at infinity so the first Min takes the first symbol's start; that clause start is
        /// the x origin used by ParseSymbol_Main.
        /// </summary>
        public float mStartTime = float.PositiveInfinity;
        public float mEndTime;
        
        //for assemble
        public BetterList<Vector3> verts = new BetterList<Vector3>();
        public BetterList<Vector2> uvs = new BetterList<Vector2>();
        public BetterList<Color32> cols = new BetterList<Color32>();
        public BetterList<int> triangles = new BetterList<int>();
    }

    /// <summary>
    /// One legato link between a symbol and the next. vDistance is the signed pitch step in pixels,
    /// hDistance the horizontal gap of at least 5, and durWidth the next note's bar width.
    /// SlopeCompensate may move units from durWidth into hDistance.
    /// </summary>
    public class WarbleInfo
    {
        public float vDistance;
        public float hDistance;
        public float durWidth;
    }

    /// <summary>
    /// Stores the MidiPlay and rebuilds every clause mesh. Returns false when it is null, the list
    /// is empty, or no symbol closes a clause.
    /// </summary>
    public bool Init(MidiPlay midiPlay_)
    {

        bool initResult = false;

        if (midiPlay_ == null)
        {
            return initResult;
        }
        else
        {
            mMidiPlay = midiPlay_;
            initResult = MakeNewMeshes(midiPlay_.symbolList);
        }

        return initResult;
    }

    public int MeshCount
    {
        get
        {
            int count = 0;
            if (mMeshInfoList != null)
                count = mMeshInfoList.Count;

            return count;
        }
    }

    /// <summary>
    /// Returns false when the target is null or the index is out of range. Otherwise it ensures a
    /// MeshFilter and MeshRenderer exist and loads the clause into the filter's mesh.
    /// </summary>
    public bool AttachMesh2GameObject(GameObject dstGO_, int meshIndex_)
    {
        bool attachResult = false;
        if (null == dstGO_)
            return attachResult;

        if (
            meshIndex_ < 0 ||
            MeshCount <= 0 ||
            meshIndex_ >= MeshCount
        )
            return attachResult;

        MeshFilter mMeshFilter = CheckMeshExist(dstGO_);
        if (null == mMeshFilter)
            return attachResult;

        CheckMeshRenderExist(dstGO_);

        FillMesh(mMeshFilter.mesh, meshIndex_);

        attachResult = true;

        return attachResult;
    }

    /// <summary>
    /// Also moves this object back to the local origin, since building moves it per symbol.
    /// </summary>
    public void ResetMeshInfoList()
    {
        mMeshInfoList.Clear();
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }

    void Awake()
    {

        CreateMaterial();
    }

    /// <summary>
    /// Does nothing without mAtlas; when mAtlas is set, mShader must be set too.
    /// </summary>
    private void CreateMaterial()
    {
        if (null != mAtlas)
        {
            //materal
            mMaterial = new Material(mShader);
            mMaterial.mainTexture = mAtlas.spriteMaterial.mainTexture;
            mMaterial.SetTexture("_AlphaTex", mAtlas.spriteMaterial.GetTexture("_AlphaTex"));

            mMaterial.renderQueue = 3100;
        }
    }

    private bool MakeNewMeshes(List<MidiPlay.Symbol> symbolList_)
    {
        bool makeStatus = false;

        ResetMeshInfoList();

        if (symbolList_.Count == 0)
            return makeStatus;

        DivideMeshesByClause(symbolList_);
        makeStatus = (mMeshInfoList.Count > 0);

        return makeStatus;
    }

    /// <summary>
    /// Debug aid that logs each symbol's lyric, flags, time span and width.
    /// </summary>
    private void DumpSymbolInfo(List<MidiPlay.Symbol> symbolList_)
    {

        for (int iSymbol = 0; iSymbol < symbolList_.Count; iSymbol++)
        {
            Debug.Log(
                string.Format("Index{0}: Lyric:{1},End:{2}, Legato:{3},Time:({4}-{5}, Durwidth:{6})",
                    iSymbol,
                    symbolList_[iSymbol].Lryic,
                    symbolList_[iSymbol].bEnd,
                    symbolList_[iSymbol].bLegato,
                    symbolList_[iSymbol].startTime,
                    symbolList_[iSymbol].endTime,
                    symbolList_[iSymbol].nDurwidth
                )
            );
            
        }
    }

    /// <summary>
    /// Each outer step handles a whole legato run and skips past it at the end.
    /// </summary>
    private void DivideMeshesByClause(List<MidiPlay.Symbol> symbolList_)
    {
        
        PrepareTemplateGameObjectInfo();
        UniformTransform();
        
        MeshInfo thisMeshInfo = new MeshInfo();
        

        for (int iRef = 0; iRef < symbolList_.Count; iRef++)
        {
            // Rebuilt each step. The inner loop stops at the first non-legato symbol, so size
            // counts the legato links and the run's last symbol is iRef + size. A non-legato
            // symbol gives size 0, and the Count-1 bound guarantees jRef+1 exists.
            mWarbleInfo.Clear();

            for (int jRef = iRef; jRef < symbolList_.Count-1; jRef++)
            {
                if (!symbolList_[jRef].bLegato)
                    break;

                WarbleInfo oneInfo = new WarbleInfo();

                oneInfo.vDistance = 0;
                oneInfo.hDistance = 0;
                oneInfo.durWidth = 0;

                GetLegatoInfo(symbolList_[jRef], symbolList_[jRef+1], ref oneInfo.vDistance, ref oneInfo.hDistance, ref oneInfo.durWidth);

                mWarbleInfo.Add(oneInfo);
            }

            ParseSymbol_Time(symbolList_[iRef], thisMeshInfo);
            int normalWidth = symbolList_[iRef].nDurwidth;
            if (mWarbleInfo.size != 0)
            {
                // The clause's time span also covers the run's last symbol.
                ParseSymbol_Time(symbolList_[iRef + mWarbleInfo.size], thisMeshInfo);
                // The head width may shrink here to open steep gaps; SlopeCompensate also edits
                // the entries in place, and those edits are read later by ParseSymbol_End and
                // FillData.
                normalWidth = SlopeCompensate(mWarbleInfo, normalWidth);
            }

            // Sets this object's position for this symbol before the makers fill their data.
            ParseSymbol_Main(symbolList_[iRef], thisMeshInfo);

            ParseSymbol_Normal(normalWidth);
            // The closing flag is read from the run's last symbol, since a clause can only end
            // where the run ends.
            bool bHeadComplete = ParseSymbol_End(symbolList_[iRef + mWarbleInfo.size], normalWidth);

            MergeOneNoramlSymbolIntoMeshInfo(symbolList_[iRef].bLegato, mWarbleInfo, thisMeshInfo);

            // The Star head is added only when the previous symbol is not legato, that is, for a
            // lone note or the first note of a run.
            if (!(iRef >0 && symbolList_[iRef-1].bLegato))
            {
                MergeOneStarSymbolIntoMeshInfo(thisMeshInfo);
            }

            if (bHeadComplete)
            {
                MergeOneEndSymbolIntoMeshInfo(thisMeshInfo);
            }

            // On clause end, positions are reset, vertices are mapped with this object's
            // world-to-local matrix, and the clause is stored before a new one begins.
            if (bHeadComplete)
            {
                UniformTransform();

                AdjustTransform(thisMeshInfo);

                mMeshInfoList.Add(thisMeshInfo);

                thisMeshInfo = new MeshInfo();
            }

            // Skips the symbols already drawn in this run. Example: with legato at 3 and 4 but not
            // at 5, size is 2 and notes 3 to 5 are drawn together; the loop's ++ then makes the
            // next iRef 6.
            if (symbolList_[iRef].bLegato)
            {
                iRef += mWarbleInfo.size;
            }
        }

    }

    /// <summary>
    /// For each link whose horizontal gap is shorter than its pitch rise, widens the gap one unit
    /// at a time. It takes units from the next note's durWidth and from the width before, neither
    /// going below 10. Example: hDistance 5 and vDistance -12 give a deficit of 7. Both sources can
    /// give in one pass, so the gap can grow one unit more than the deficit. Returns the head width
    /// after the first link; later links use the previous link's durWidth as their width before.
    /// </summary>
    private int SlopeCompensate(BetterList<WarbleInfo> warbleInfo_, int normalWidth_)
    {
        int nResWidth = normalWidth_;

        if (warbleInfo_ == null)
            return nResWidth;

        int nPrevWidth = nResWidth;

        for (int i = 0; i < warbleInfo_.size; i++)
        {
            // The cast truncates toward zero, so -6.5 becomes -6.
            int nSlopedWidth = (int)(warbleInfo_[i].hDistance - Mathf.Abs(warbleInfo_[i].vDistance));
            if (nSlopedWidth >= 0)
                continue;

            int nAbsSloped = Mathf.Abs(nSlopedWidth);
            int j = 0;
            while (j < nAbsSloped)
            {
                // Both sources are at their floor of 10, so the loop stops even if the deficit
                // remains.
                if (nPrevWidth <= 10 && warbleInfo_[i].durWidth <= 10 )// Not enough to compression any more
                {
                    break;
                }

                if (warbleInfo_[i].durWidth > 10)
                {
                    warbleInfo_[i].durWidth -= 1;
                    warbleInfo_[i].hDistance += 1;
                    ++j;
                }

                if (nPrevWidth > 10)
                {
                    --nPrevWidth;
                    warbleInfo_[i].hDistance += 1;
                    ++j;
                }
            }

            if (i == 0)
            {
                nResWidth = nPrevWidth;
            }

            nPrevWidth = (int)warbleInfo_[i].durWidth;
        }

        return nResWidth;
    }

    /// <summary>
    /// Puts this object and the Normal and End children at the origin and Star at its fixed offset,
    /// so each clause starts from the same layout.
    /// </summary>
    private void UniformTransform()
    {
        if (null != this.transform)
        {
            this.transform.localPosition = new Vector3(0, 0, 0);
        }
        if (null != mTransformNormal)
        {
            mTransformNormal.localPosition = new Vector3(0, 0, 0);
        }
        if (null != mTransformStar)
        {
            mTransformStar.localPosition = new Vector3(-12, -7, 0);
        }
        if (null != mTransformEnd)
        {
            mTransformEnd.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Looks up the template children by name; a missing child leaves its maker null.
    /// </summary>
    private void PrepareTemplateGameObjectInfo()
    {
        mTransformNormal = this.gameObject.transform.FindChild("Normal");
        if (null != mTransformNormal)
        {
            mMeshMakerNormal = mTransformNormal.gameObject.GetComponent<CMeshmaker>();
        }

        mTransformStar = this.gameObject.transform.FindChild("Star");
        if (null != mTransformStar)
        {
            mMeshMakerStar = mTransformStar.gameObject.GetComponent<CMeshmaker>();
        }

        mTransformEnd = this.gameObject.transform.FindChild("bEnd");
        if (null != mTransformEnd)
        {
            mMeshMakerEnd = mTransformEnd.gameObject.GetComponent<CMeshmaker>();
        }
    }

    private void ParseSymbol_Time(MidiPlay.Symbol _symbol, MeshInfo meshInfo_)
    {
        if (null != _symbol && null != meshInfo_)
        {
            meshInfo_.mStartTime = Mathf.Min(meshInfo_.mStartTime, _symbol.startTime);
            meshInfo_.mEndTime = Mathf.Max(meshInfo_.mEndTime, _symbol.endTime);
        }

    }

    /// <summary>
    /// Places this object with x from the symbol's time after the clause start and y from pitch
    /// above m_MidiLow. Example: musical 64, m_MidiLow 60, midiinterval 8 and minheight 10 give y
    /// 42.
    /// </summary>
    private void ParseSymbol_Main(MidiPlay.Symbol _symbol, MeshInfo meshInfo_)
    {
        float posX = (_symbol.startTime - meshInfo_.mStartTime) * mMidiPlay.timeToPos + mMidiPlay.midideviation;
        float posY = mMidiPlay.minheight + (_symbol.musical - mMidiPlay.m_MidiLow) * mMidiPlay.midiinterval;
        this.transform.localPosition = new Vector3(posX, posY, 0);
    }

    /// <summary>
    /// Negative widths are ignored, leaving the previous width in place.
    /// </summary>
    private void ParseSymbol_Normal(float durWidth)
    {
        if (null != mMeshMakerNormal && durWidth >= 0)
        {
            mMeshMakerNormal.width = (int)durWidth;
        }
    }

    /// <summary>
    /// On a closing symbol, moves End to the run's total length and cancels this object's y, so
    /// End's y relative to this object's parent is zero when there is no scaling. Returns whether
    /// the clause ends. Example: width 40 plus one link with hDistance 5 and durWidth 30 puts End
    /// at x 75.
    /// </summary>
    private bool ParseSymbol_End(MidiPlay.Symbol _symbol,int normalWidth_)
    {
        bool bComplete = false;
        if (null == _symbol)
            return bComplete;

        if (_symbol.bEnd)
        {
            float posX = normalWidth_;
            for (int i = 0; i < mWarbleInfo.size; i++)
            {
                posX += mWarbleInfo[i].hDistance;
                posX += mWarbleInfo[i].durWidth;
            }

            Vector3 localPos = mTransformEnd.localPosition;
            localPos.x = posX;
            localPos.y = -this.transform.localPosition.y;

            mTransformEnd.localPosition = localPos;

            bComplete = true;
        }

        return bComplete;
    }

    /// <summary>
    /// vDistance is the signed pitch step times midiinterval. hDistance is the absolute pixel
    /// length of the gap from this note's end to the next note's start, at least 5. A null next
    /// symbol leaves all three values as they were passed in.
    /// </summary>
    private void GetLegatoInfo(MidiPlay.Symbol symbol_,MidiPlay.Symbol symbolNext_,ref float vDistance_,ref float hDistance_,ref float durWidthNext_)
    {
        if (symbol_ == null)
            return;

        if (symbolNext_ != null)
        {
            durWidthNext_ = symbolNext_.nDurwidth;
            vDistance_ = (symbolNext_.note.Number - symbol_.note.Number) * mMidiPlay.midiinterval;
            hDistance_ = Mathf.Abs(mMidiPlay.ToPos(symbolNext_.note.StartTime - symbol_.note.EndTime, symbolNext_.fPerTickTime));
            hDistance_ = Mathf.Max(hDistance_, 5f);
        }
    }

    /// <summary>
    /// Each merge fills the maker, appends its geometry to the clause, then ReSet clears the maker
    /// for the next symbol.
    /// </summary>
    private void MergeOneNoramlSymbolIntoMeshInfo(bool bLegato, BetterList<WarbleInfo> warbleInfo_, MeshInfo meshInfo_)
    {
        if (null != mMeshMakerNormal)
        {
            mMeshMakerNormal.FillData(bLegato, warbleInfo_);
            CopyRenderDataFromOneMeshMaker(mMeshMakerNormal, meshInfo_);
            mMeshMakerNormal.ReSet();
        }
    }

    private void MergeOneStarSymbolIntoMeshInfo(MeshInfo meshInfo_)
    {
        if (null != mMeshMakerStar)
        {
            mMeshMakerStar.FillData(false, null);
            CopyRenderDataFromOneMeshMaker(mMeshMakerStar, meshInfo_);
            mMeshMakerStar.ReSet();
        }
    }

    private void MergeOneEndSymbolIntoMeshInfo(MeshInfo meshInfo_)
    {
        if (null != mMeshMakerEnd)
        {
            mMeshMakerEnd.FillData(false, null);
            CopyRenderDataFromOneMeshMaker(mMeshMakerEnd, meshInfo_);
            mMeshMakerEnd.ReSet();
        }

    }
    
    /// <summary>
    /// Appends the maker's vertices, uvs and colours to the clause buffers and lets the maker write
    /// its triangle indices; a maker with no vertices adds nothing.
    /// </summary>
    private void CopyRenderDataFromOneMeshMaker(CMeshmaker meshMaker_, MeshInfo meshInfo_)
    {

        if (null == meshMaker_)
            return;

        UIGeometry geometry = meshMaker_.mGeometry;

        if (geometry != null && geometry.hasVertices)
        {
            geometry.WriteToBuffers(meshInfo_.verts, meshInfo_.uvs, meshInfo_.cols, null, null);
            meshMaker_.WriteTriangles(meshInfo_.triangles,meshInfo_);
        }
    }

    /// <summary>
    /// Maps each collected vertex through this object's world-to-local matrix, which is taken after
    /// UniformTransform has reset this object.
    /// </summary>
    private void AdjustTransform(MeshInfo meshInfo_)
    {
        if (null != meshInfo_ && null != this.transform)
        {
            for (int i = 0; i < meshInfo_.verts.size; i++)
            {
                meshInfo_.verts[i] = this.transform.worldToLocalMatrix.MultiplyPoint3x4(meshInfo_.verts[i]);
            }
        }
    }


    /// <summary>
    /// Adds a MeshFilter with a fresh dynamic mesh only when none exists; an existing filter keeps
    /// its mesh.
    /// </summary>
    private MeshFilter CheckMeshExist(GameObject gameobject_)
    {
        MeshFilter mMeshFilter = null;

        if (null != gameobject_)
        {

            mMeshFilter = gameobject_.GetComponent<MeshFilter>();
            if (null == mMeshFilter)
            {
                mMeshFilter = gameobject_.AddComponent<MeshFilter>();

                Mesh mesh = new Mesh();
                mesh.hideFlags = HideFlags.DontSave;
                mesh.name = "Mesh";
                mesh.MarkDynamic();
                mesh.Clear();

                mMeshFilter.mesh = mesh;
            }

        }

        return mMeshFilter;
    }

    /// <summary>
    /// Only a newly added renderer receives mMaterial; an existing renderer keeps its own material.
    /// </summary>
    private void CheckMeshRenderExist(GameObject gameobject_)
    {

        if (null != gameobject_)
        {

            MeshRenderer mMeshRender = gameobject_.GetComponent<MeshRenderer>();
            if (mMeshRender == null)
            {
                mMeshRender = gameobject_.AddComponent<MeshRenderer>();

                //materal
                if (null != mMaterial)
                {
                    mMeshRender.sharedMaterial = mMaterial;
                }
            }

        }


    }


    /// <summary>
    /// Replaces the mesh's data with the stored clause and recalculates bounds; a null mesh or an
    /// invalid index leaves the mesh unchanged.
    /// </summary>
    private void FillMesh(Mesh mesh_, int indexOfMesh_)
    {

        if (null == mesh_)
            return;

        if (this.mMeshInfoList.Count == 0)
            return;

        if (indexOfMesh_ < 0 || indexOfMesh_ >= this.mMeshInfoList.Count)
            return;

        mesh_.Clear();
        mesh_.vertices = mMeshInfoList[indexOfMesh_].verts.buffer;
        mesh_.uv = mMeshInfoList[indexOfMesh_].uvs.buffer;
        mesh_.colors32 = mMeshInfoList[indexOfMesh_].cols.buffer;
        mesh_.triangles = mMeshInfoList[indexOfMesh_].triangles.ToArray();

        mesh_.RecalculateBounds();
    }

}
