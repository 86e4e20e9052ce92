/*
 * Builds lyric text meshes from the symbol list of a MidiPlay, one mesh per clause. Init first
 * collects every character used and has the font render them. It then copies the font atlas into a
 * readable texture that becomes the material's texture. Next it lays glyph quads along x by each
 * symbol's time, and closes a clause whenever a symbol has bEnd. Each clause's vertices, uvs,
 * colours and triangles stay in mLyricMeshInfoList until AttachLyricMesh2GameObject copies one
 * into a target's MeshFilter. Init must run before attaching, because attaching reads the game
 * core that Init stores.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LyricMesh : MonoBehaviour
{
    /// <summary>
    /// GPU copy target for the font atlas; it is created at the font texture's size on first use
    /// and reused by later builds.
    /// </summary>
    private RenderTexture m_RenderTex;
    /// <summary>
    /// CPU-side copy read back from m_RenderTex; it becomes mMaterial's main texture, so the lyric
    /// meshes sample this snapshot rather than the live font texture.
    /// </summary>
    private Texture2D m_Tex2D;

    public Font mFont;
    
    private Material mMaterial;
    public Shader mShader;

    private MidiPlay mMidiPlay;

    private CSoundGamingCore mSysSoundGameCore;
    /// <summary>
    /// Set once _changeColorX has been pushed to the material; ResetMeshInfoList clears it so the
    /// next build pushes it again.
    /// </summary>
    private bool mbSetColorChange = false;

    /// <summary>
    /// Multiplied with pixelDensity in GetGlyph to scale glyph vertices and advance; for example, 1
    /// and 2 give quads twice the font's size.
    /// </summary>
    static public float fontScale = 1f;
    static public float pixelDensity = 1f;
    /// <summary>
    /// A single shared instance that GetGlyph overwrites on every call, so a returned GlyphInfo is
    /// only valid until the next lookup.
    /// </summary>
    static public GlyphInfo glyph = new GlyphInfo();
    private static CharacterInfo mTempChar;

    [HideInInspector]
    public List<LyricMeshInfo> mLyricMeshInfoList = new List<LyricMeshInfo>();
    public int mFontSize = 35;
    private Color32 mMainColor = Color.white;

    /// <summary>
    /// Geometry and time span of one clause: the quads of all its lyrics in one set of buffers.
    /// </summary>
    public class LyricMeshInfo
    {
        /// <summary>
        /// Starts at infinity so the first Min in ParseSymbol_Time takes the first symbol's start;
        /// mEndTime starts at 0 and only grows through Max.
        /// </summary>
        public float mStartTime = float.PositiveInfinity;
        public float mEndTime;

        public StringBuilder lyricOfOneClause = new StringBuilder();
        public BetterList<MidiPlay.Symbol> symbolsOfOneClause = new BetterList<MidiPlay.Symbol>();

        public BetterList<Vector3> verts = new BetterList<Vector3>();
        public BetterList<Vector2> uvs = new BetterList<Vector2>();
        public BetterList<Color32> cols = new BetterList<Color32>();
        public BetterList<int> triangles = new BetterList<int>();
    }

    public class GlyphInfo
    {
        public Vector2 v0, v1;      // Vertex coordinates (left-bottom and top-right vertices)
        public Vector2 u0, u1;      // Texture coordinates (left-bottom and top-right uv's)
        public float advance;       // How much to progress to the next character.
        public bool rotatedUVs;     // Whether the glyph is flipped in the font texture
    }

    void Awake()
    {

        CreateMaterial();
    }

    void OnDestroy()
    {
        
        ResetMeshInfoList();
        if (null != m_RenderTex)
        {
            Object.Destroy(m_RenderTex);
            m_RenderTex = null;
        }

        if (null != m_Tex2D)
        {
            Object.Destroy(m_Tex2D);
            m_Tex2D = null;
        }

    }


    /// <summary>
    /// Fetches the game core, stores the MidiPlay, rebuilds all clause meshes and tries to set the
    /// colour-change x. It returns false for a null MidiPlay, an empty symbol list, or when no
    /// symbol closes a clause.
    /// </summary>
    public bool Init(MidiPlay midiPlay_)
    {

        if (null == mSysSoundGameCore)
        {
            mSysSoundGameCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        }

        bool initResult = false;

        if (midiPlay_ == null)
        {
        }
        else
        {
            mMidiPlay = midiPlay_;
            initResult = MakeLyricMeshes(midiPlay_.symbolList);

            SetColorChangeX();
        }


        return initResult;
    }

    public int LyricMeshCount
    {
        get
        {
            int count = 0;
            if (mLyricMeshInfoList != null)
            {
                count = mLyricMeshInfoList.Count;
            }

            return count;
        }
    }

    /// <summary>
    /// Ensures the target has a MeshFilter and MeshRenderer, copies clause meshIndex_ into the
    /// filter's mesh and returns the filter. It returns null when the target is null or the index
    /// is out of range.
    /// </summary>
    public MeshFilter AttachLyricMesh2GameObject(GameObject dstGO_, int meshIndex_)
    {
        MeshFilter mMeshFilter = null;

        if (null == dstGO_)
            return mMeshFilter;

        if (
            meshIndex_ < 0 ||
            LyricMeshCount <= 0 ||
            meshIndex_ >= LyricMeshCount
        )
            return mMeshFilter;

        mMeshFilter = CheckMeshExist(dstGO_);
        if (null == mMeshFilter)
            return mMeshFilter;

        CheckMeshRenderExist(dstGO_);

        FillMesh(mMeshFilter.mesh, meshIndex_);
        // Retries the colour-change setup in case the material or sprite were missing during Init;
        // once it has succeeded it does nothing.
        SetColorChangeX();

        return mMeshFilter;
    }


    private bool MakeLyricMeshes(List<MidiPlay.Symbol> symbolList_)
    {
        bool makeStatus = false;

        // Clearing first means a build that finds no clauses leaves no stale ones behind.
        ResetMeshInfoList();

        if (symbolList_.Count == 0)
            return makeStatus;

        DivideLyricMeshesByClause(symbolList_);
        makeStatus = (mLyricMeshInfoList.Count > 0);

        return makeStatus;
    }

    public void ResetMeshInfoList()
    {
        mbSetColorChange = false;
        mLyricMeshInfoList.Clear();
    }

    /// <summary>
    /// Debug aid that logs one line per symbol with its lyric, end and legato flags and time span.
    /// </summary>
    private void DumpSymbolInfo(List<MidiPlay.Symbol> symbolList_)
    {

        for (int iSymbol = 0; iSymbol < symbolList_.Count; iSymbol++)
        {
            Debug.Log(
                string.Format("Index{0}: Lyric:{1},End:{2}, Legato:{3},Time:({4}-{5})",
                    iSymbol,
                    symbolList_[iSymbol].Lryic,
                    symbolList_[iSymbol].bEnd,
                    symbolList_[iSymbol].bLegato,
                    symbolList_[iSymbol].startTime,
                    symbolList_[iSymbol].endTime
                )
            );

        }
    }


    /// <summary>
    /// Walks the symbols in order and appends each lyric to the current clause. A clause is stored
    /// only when a symbol with bEnd closes it, and its triangles are built at that point.
    /// </summary>
    private void DivideLyricMeshesByClause(List<MidiPlay.Symbol> symbolList_)
    {
        // The atlas is filled before any glyph lookup, so GetCharacterInfo finds every character
        // and its uvs match the copied texture.
        PrepareLyricTexture(symbolList_);

        LyricMeshInfo thisMeshInfo = new LyricMeshInfo();
        float posOfEveryCharacter = 0;
        

        int symbolCount = symbolList_.Count;
        for (int iRef = 0; iRef < symbolCount; iRef++)
        {
            // The span is updated before the distance is computed, so the clause's first symbol
            // lands at x 0.
            ParseSymbol_Time(symbolList_[iRef], thisMeshInfo);
            
            // Lyric x follows time. With a clause start of 10, a symbol start of 10.5 and
            // timeToPos 100, the lyric goes at 50. If the previous lyric ended at 70, the Max
            // pushes it to 70 so glyphs do not overlap.
            float curDistance = (symbolList_[iRef].startTime - thisMeshInfo.mStartTime) * mMidiPlay.timeToPos;
            curDistance = Mathf.Max(curDistance, posOfEveryCharacter);
            posOfEveryCharacter = MergeOneLyric(
                symbolList_[iRef].Lryic,
                curDistance, 
                thisMeshInfo.verts, 
                thisMeshInfo.uvs, 
                thisMeshInfo.cols
            );

            if (symbolList_[iRef].bEnd)
            {
                //fill triangles
                for (int i = 0; i < thisMeshInfo.verts.size; i += 4)
                {
                    // Each visible glyph added four vertices, so every step of 4 covers one quad,
                    // split into triangles (i, i+1, i+2) and (i+2, i+3, i).
                    thisMeshInfo.triangles.Add(i);
                    thisMeshInfo.triangles.Add(i + 1);
                    thisMeshInfo.triangles.Add(i + 2);
                    thisMeshInfo.triangles.Add(i + 2);
                    thisMeshInfo.triangles.Add(i + 3);
                    thisMeshInfo.triangles.Add(i);
                }

                mLyricMeshInfoList.Add(thisMeshInfo);

                // A fresh info and a pen reset to 0 start the next clause.
                thisMeshInfo = new LyricMeshInfo();
                posOfEveryCharacter = 0;
            }
        }

    }
    

    /// <summary>
    /// Gathers the distinct characters of all lyrics (the dictionary keys drop duplicates) and asks
    /// the font to rasterise them at mFontSize. It then snapshots the font texture into m_Tex2D
    /// through the render texture.
    /// </summary>
    private void PrepareLyricTexture(List<MidiPlay.Symbol> symbolList_)
    {

        Dictionary<char, int> charSet = new Dictionary<char, int>();

        int symbolCount = symbolList_.Count;
        for (int iRef = 0; iRef < symbolCount; iRef++)
        {
            if (symbolList_[iRef].Lryic == null || symbolList_[iRef].Lryic.Length == 0)
                continue;

            int lyricLength = symbolList_[iRef].Lryic.Length;
            for (int iChar = 0; iChar < lyricLength; iChar++)
            {
                charSet[symbolList_[iRef].Lryic[iChar]] = 0;
            }
        }

        StringBuilder charText = new StringBuilder(string.Empty);
        IEnumerator etor = charSet.Keys.GetEnumerator();
        while (etor.MoveNext())
        {
            charText.Append(etor.Current);
        }

        if (mFont != (Font)null)
        {

            mFont.RequestCharactersInTexture(charText.ToString(), mFontSize, FontStyle.Normal);
            if (null == m_RenderTex)
            {
                m_RenderTex = new RenderTexture(mFont.material.mainTexture.width, mFont.material.mainTexture.height, 24);
                m_RenderTex.name = "renderLyric";
            }

            // The copy follows the request because requesting characters can rebuild a dynamic
            // font's texture, and an earlier copy could miss the new glyphs.
            Graphics.Blit(mFont.material.mainTexture, m_RenderTex);
            mMaterial.mainTexture = GetRTPixels(m_RenderTex);
        }
        
    }

    /// <summary>
    /// ReadPixels reads from the active render texture, so rt is made active for the read and the
    /// previous active one is restored afterwards. Apply uploads the read pixels, and m_Tex2D is
    /// created once at rt's size.
    /// </summary>
    private Texture2D GetRTPixels(RenderTexture rt)
    {
        RenderTexture currentActiveRT = RenderTexture.active;
        RenderTexture.active = rt;
        if (null == m_Tex2D)
        {
            m_Tex2D = new Texture2D(rt.width, rt.height);
            m_Tex2D.name = "pixelLyric";
        }

        m_Tex2D.ReadPixels(new Rect(0, 0, m_Tex2D.width, m_Tex2D.height), 0, 0);
        m_Tex2D.Apply();
        RenderTexture.active = currentActiveRT;

        return m_Tex2D;
    }


    /// <summary>
    /// Widens the clause's time span to include the symbol; null arguments are ignored.
    /// </summary>
    private void ParseSymbol_Time(MidiPlay.Symbol _symbol, LyricMeshInfo meshInfo_)
    {
        if (null != _symbol && null != meshInfo_)
        {
            meshInfo_.mStartTime = Mathf.Min(meshInfo_.mStartTime, _symbol.startTime);
            meshInfo_.mEndTime = Mathf.Max(meshInfo_.mEndTime, _symbol.endTime);
        }
        
    }
    
    /// <summary>
    /// Returns the object's MeshFilter, adding one with a new dynamic mesh only when none exists;
    /// an existing filter keeps its mesh.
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
    /// Adds a MeshRenderer when one is missing and gives only that newly added renderer mMaterial;
    /// an existing renderer keeps its own material.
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
    /// Replaces the mesh's data with the stored clause and recalculates bounds so they match the
    /// new vertices. A null mesh or an out-of-range index leaves the mesh unchanged.
    /// </summary>
    private void FillMesh(Mesh mesh_, int indexOfMesh_)
    {

        if (null == mesh_)
            return;

        if (this.mLyricMeshInfoList.Count == 0)
            return;

        if (indexOfMesh_ < 0 || indexOfMesh_ >= this.mLyricMeshInfoList.Count)
            return;

        mesh_.Clear();
        mesh_.vertices = mLyricMeshInfoList[indexOfMesh_].verts.buffer;
        mesh_.uv = mLyricMeshInfoList[indexOfMesh_].uvs.buffer;
        mesh_.colors32 = mLyricMeshInfoList[indexOfMesh_].cols.buffer;
        mesh_.triangles = mLyricMeshInfoList[indexOfMesh_].triangles.ToArray();

        mesh_.RecalculateBounds();

    }


    /// <summary>
    /// Looks up the character at mFontSize and returns null when there is no font or the glyph is
    /// not available. Vertices come out as v0 = (xMin, yMax) for the top-left and v1 = (xMax, yMin)
    /// for the bottom-right, then are scaled by fontScale * pixelDensity.
    /// </summary>
    public GlyphInfo GetGlyph(int ch)
    {
        
        if (
            mFont != (Font)null 
            && mFont.GetCharacterInfo((char)ch, out mTempChar, mFontSize, FontStyle.Normal)
        )
        {
            glyph.v0.x = mTempChar.vert.xMin;
            glyph.v1.x = glyph.v0.x + mTempChar.vert.width;

            glyph.v0.y = mTempChar.vert.yMax;
            glyph.v1.y = glyph.v0.y - mTempChar.vert.height;

            glyph.u0.x = mTempChar.uv.xMin;
            glyph.u0.y = mTempChar.uv.yMin;
            glyph.u1.x = mTempChar.uv.xMax;
            glyph.u1.y = mTempChar.uv.yMax;

            glyph.advance = mTempChar.width;
            glyph.rotatedUVs = mTempChar.flipped;

            float scale = fontScale * pixelDensity;
            if (scale != 1f)
            {
                glyph.v0 *= scale;
                glyph.v1 *= scale;
                glyph.advance *= scale;
            }
            return glyph;
        }

        return null;
    }

    /// <summary>
    /// Appends one quad per visible character of text, starting at x distance_, and returns the x
    /// where the next lyric may start. Control characters, unavailable glyphs and spaces add
    /// nothing and do not advance the pen. verts must not be null; uvs and cols may be.
    /// </summary>
    public float MergeOneLyric(
        string text, 
        float distance_, 
        BetterList<Vector3> verts, 
        BetterList<Vector2> uvs, 
        BetterList<Color32> cols
        )
    {
        float posOfNextLyric = distance_;

        if (string.IsNullOrEmpty(text))
        {
            return posOfNextLyric;
        }

        int textLength = text.Length;

        for (int i = 0; i < textLength; ++i)
        {

            if (text[i] < 32) 
                continue;

            GlyphInfo glyphInfo = GetGlyph(text[i]);
            if (glyphInfo == null) continue;

            if (text[i] == ' ') continue;


            if (uvs != null)
            {
                // Flipped glyphs use a different corner order so their uvs still line up with the
                // fixed vertex order.
                if (glyphInfo.rotatedUVs)
                {
                        uvs.Add(glyphInfo.u0);
                        uvs.Add(new Vector2(glyphInfo.u1.x, glyphInfo.u0.y));
                        uvs.Add(glyphInfo.u1);
                        uvs.Add(new Vector2(glyphInfo.u0.x, glyphInfo.u1.y));
                }
                else
                {
                        uvs.Add(glyphInfo.u0);
                        uvs.Add(new Vector2(glyphInfo.u0.x, glyphInfo.u1.y));
                        uvs.Add(glyphInfo.u1);
                        uvs.Add(new Vector2(glyphInfo.u1.x, glyphInfo.u0.y));
                }
            }
            
            if (cols != null)
            {
                for (int colIndex = 0; colIndex < 4; colIndex++)
                {
                    cols.Add(mMainColor);
                }
            }

            // Quad corners go top-left, bottom-left, bottom-right, top-right, shifted by the pen
            // x; the triangle pattern built in DivideLyricMeshesByClause assumes this order.
            verts.Add(new Vector3(glyphInfo.v0.x + distance_, glyphInfo.v0.y));
            verts.Add(new Vector3(glyphInfo.v0.x + distance_, glyphInfo.v1.y));
            verts.Add(new Vector3(glyphInfo.v1.x + distance_, glyphInfo.v1.y));
            verts.Add(new Vector3(glyphInfo.v1.x + distance_, glyphInfo.v0.y));

            // For example, a glyph with advance 20 at distance 50 moves the pen to 70.
            distance_ += glyphInfo.advance;
        }

        posOfNextLyric = distance_;

        return posOfNextLyric;
    }
    
    /// <summary>
    /// mShader must be assigned before Awake; without it mMaterial stays null and new renderers get
    /// no material.
    /// </summary>
    private void CreateMaterial()
    {
        if (null != mShader)
        {
            //materal
            mMaterial = new Material(mShader);
            mMaterial.renderQueue = 3100;
        }
    }

    /// <summary>
    /// Pushes the x of the left surveyor sprite's world corner 2 to the shader's _changeColorX. The
    /// flag is set only when both the material and the sprite exist, so a failed attempt is
    /// repeated on the next call.
    /// </summary>
    private void SetColorChangeX()
    {
        if (!mbSetColorChange)
        {
            UISprite mMidiSurveyorL = mSysSoundGameCore.m_MidiUICtrl.m_SurveyorLeft;

            if (null != mMaterial && null != mMidiSurveyorL)
            {
                float changeColorX = mMidiSurveyorL.worldCorners[2].x;

                mMaterial.SetVector("_changeColorX", new Vector4(changeColorX, 0f, 0f, 1f));
                mbSetColorChange = true;
            }
        }
    }
}
