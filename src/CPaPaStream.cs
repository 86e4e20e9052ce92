/*
 * Keeps a chart's notes, camera keys and sections in lists sorted by grid and renumbered after
 * every sort, and answers timeline queries over them. Range enumerators and camera lookups
 * binary-search with shared comparer objects whose mTime is set just before each search. Camera
 * keys are interpolated into a position and half-height size. Other helpers clamp camera frames to
 * the canvas for drag and resize handling. PreSave runs the sort, retime, link, judge-count, score
 * and overlap passes in the order each one depends on.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CPaPaStream : CTimeStream
{
    public float mStartDelay = 0.025f;
    #region LoadNoteCode
    public List<CNoteBase> mNotes = new List<CNoteBase>();
    public Vector2 mCanvasSize = new Vector2(1136, 640);//如果修改，一定需要修改资源坐标
    public List<CNoteCamData> mCamList = new List<CNoteCamData>();
    public List<CSectionData> mSectionList = new List<CSectionData>();
    public string mSongName;
    public int mJudgeCnt;
    public int mTotolScore;
    public float mDefaultCamSize = 320;
    /// <summary>
    /// Width-to-height ratio for camera frames: a frame of size s (half its height) spans s * 1.775
    /// to each side of its centre.
    /// </summary>
    public const float cMaxScreenRatio = 1.775f;
    public const float cMinScreenRatio = 1.333333333f;
    public float mPosGridSize = 20f;
    public bool mKeepOnGrid = true;
    public bool mShowGrid = true;
    public bool mShowBG = true;
    public bool mFixCamSize;

    public CPaPaStream() { }

    public CPaPaStream(string songName) {
        mSongName = songName;
    }

    /// <summary>
    /// Destroys every scene control and empties all three lists, whereas CleanCtrls keeps the data
    /// and drops only the controls. GameObject.Destroy takes effect at the end of the frame.
    /// </summary>
    public void Clean() {
        foreach (CNoteBase note in mNotes) {
            if (note.mNoteCtrl != null)
            {
                GameObject.Destroy(note.mNoteCtrl.gameObject);   
            }
        }
        mNotes.Clear();
        foreach (CNoteCamData cam in mCamList) {
            if (cam.mNoteCamCtrl != null) {
                GameObject.Destroy(cam.mNoteCamCtrl.gameObject);
            }
        }
        mCamList.Clear();
        foreach (CSectionData section in mSectionList) {
            if (section.mCtrl != null) {
                GameObject.Destroy(section.mCtrl.gameObject);
            }
        }
        mSectionList.Clear();
    }

    /// <summary>
    /// Each reference is nulled after its object is destroyed, so later null checks treat the item
    /// as having no scene object.
    /// </summary>
    public void CleanCtrls() {
        foreach (CNoteBase note in mNotes) {
            if (note.mNoteCtrl != null) {
                GameObject.Destroy(note.mNoteCtrl.gameObject);
                note.mNoteCtrl = null;
            }
        }
        foreach (CNoteCamData cam in mCamList) {
            if (cam.mNoteCamCtrl != null) {
                GameObject.Destroy(cam.mNoteCamCtrl.gameObject);
                cam.mNoteCamCtrl = null;
            }
        }
        foreach (CSectionData section in mSectionList) {
            if (section.mCtrl != null) {
                GameObject.Destroy(section.mCtrl.gameObject);
                section.mCtrl = null;
            }
        }
    }
    
    public float DefaultCamSize {
        get {
            return mDefaultCamSize;
        }
        set {
            // This is the largest half-height whose frame fits the canvas both ways. With a 1136 x
            // 640 canvas both limits are 320 (640 / 2 and 1136 / 1.775 / 2), so setting 400 stores
            // 320 and setting -5 stores 0.
            float maxSize = Mathf.Min(mCanvasSize.y / 2f, mCanvasSize.x / cMaxScreenRatio / 2f);
            mDefaultCamSize = Mathf.Max(0f, Mathf.Min(maxSize, value));
        }
    }

    /// <summary>
    /// Re-derives each item's time from its grid after the tempo data changes. Sections receive the
    /// track info directly, while camera keys look it up themselves.
    /// </summary>
    public void _OnBPMDataModify(CTrackInfo trackInfo) {
        foreach (CNoteBase note in mNotes) {
            note._OnBPMDataModify();
        }
        foreach (CNoteCamData cam in mCamList) {
            cam._OnBPMDataModify();
        }
        foreach (CSectionData section in mSectionList) {
            section._OnBPMDataModify(trackInfo);
        }
    }

    /// <summary>
    /// Sets each mIdx to the item's list position without re-sorting. Sections get plain positions
    /// here rather than the per-type numbering that _SortSections gives.
    /// </summary>
    public void _UpdateIdx() {
        for (int i = 0; i < mNotes.Count; ++i) {
            mNotes[i].mIdx = i;
        }
        for (int i = 0; i < mCamList.Count; ++i) {
            mCamList[i].mIdx = i;
        }
        for (int i = 0; i < mSectionList.Count; ++i) {
            mSectionList[i].mIdx = i;
        }
    }

    /// <summary>
    /// Orders notes by the grid where they start showing, mGrid minus mShowNoteGridLength. A note
    /// at grid 100 shown 20 early (key 80) comes before one at grid 90 shown 5 early (key 85).
    /// List.Sort is not stable, so notes with equal keys may swap places; indices are renumbered
    /// afterwards.
    /// </summary>
    public void _SortNotes() {
        mNotes.Sort(delegate(CNoteBase note1, CNoteBase note2) {
            if (note1.mGrid - note1.mShowNoteGridLength > note2.mGrid - note2.mShowNoteGridLength) {
                return 1;
            } else if (note1.mGrid - note1.mShowNoteGridLength == note2.mGrid - note2.mShowNoteGridLength) { 
                return 0;
            } else {
                return -1;
            }
        });
        for (int i = 0; i < mNotes.Count; ++i) {
            mNotes[i].mIdx = i;
        }
    }

    /// <summary>
    /// Orders camera keys by grid and renumbers them; the time-based binary searches depend on this
    /// order.
    /// </summary>
    public void _SortCams() {
        mCamList.Sort(delegate(CNoteCamData cam1, CNoteCamData cam2) {
            if (cam1.mGrid > cam2.mGrid) {
                return 1;
            } else if (cam1.mGrid == cam2.mGrid) {
                return 0;
            } else {
                return -1;
            }
        });
        for (int i = 0; i < mCamList.Count; ++i) {
            mCamList[i].mIdx = i;
        }
    }

    public void _SortSections() {
        mSectionList.Sort(delegate(CSectionData sec1, CSectionData sec2) {
            if (sec1.mGrid > sec2.mGrid) {
                return 1;
            } else if (sec1.mGrid == sec2.mGrid) {
                return 0;
            } else {
                return -1;
            }
        });
        // Numbers sections separately per type, so types 0, 1, 0 in grid order get indices 0, 0,
        // 1. The two-slot counter means mSectionType must cast to 0 or 1.
        int[] typeSectionIdxCounter = new int[2];
        for (int i = 0; i < mSectionList.Count; ++i) {
            mSectionList[i].mIdx = typeSectionIdxCounter[(int)mSectionList[i].mSectionType];
            ++typeSectionIdxCounter[(int)mSectionList[i].mSectionType];
        }
    }

    /// <summary>
    /// Each insertion re-sorts the whole list, so the mIdx of existing notes may shift.
    /// </summary>
    public void _AddNote(CNoteBase note) {
        mNotes.Add(note);
        _SortNotes();
    }

    public void _AddCam(CNoteCamData data) {
        mCamList.Add(data);
        _SortCams();
    }

    public void _AddSection(CSectionData data) {
        mSectionList.Add(data);
        _SortSections();
    }

    /// <summary>
    /// These comparers are reused across queries; each query writes its key time into mTime just
    /// before searching.
    /// </summary>
    private CCamDataBinarySeachComparer mCamDataBinarySeachComparer = new CCamDataBinarySeachComparer(0f);
    private CNoteBinarySeachComparer mNoteBinarySeachSomparer = new CNoteBinarySeachComparer(0f);
    private CSectionBinarySeachComparer mSectionBinarySeachComparer = new CSectionBinarySeachComparer(0f);

    public IEnumerator<CNoteBase> GetNoteEnumerator(float startTime, float endTime) {
        // The iterator body runs on the first MoveNext, so the key is set and the search done
        // then, not when the enumerator is created.
        mNoteBinarySeachSomparer.mTime = startTime;
        // The comparer ignores its second argument and compares each element against the key time,
        // so null stands in for the search key.
        int startIdx = mNotes.BinarySearch(null, mNoteBinarySeachSomparer);
        // A miss returns the complement of the first element past the key, so -3 becomes 2; a hit
        // may land on any note with exactly that end time. The search relies on VaildTimeEnd
        // rising along the list's order, so it starts at the first note still valid at startTime.
        if (startIdx < 0) {
            startIdx = -startIdx - 1;
        }
        // Stops at the first note whose Time is past endTime, so notes are yielded in list order
        // and endTime itself is included.
        for (int i = startIdx; i < mNotes.Count; ++i) {
            if (mNotes[i].Time > endTime) {
                break;
            }
            yield return mNotes[i];
        }
    }

    /// <summary>
    /// Uses the same scheme as for notes but keyed on each camera key's Time, so the first key
    /// yielded is at or after startTime.
    /// </summary>
    public IEnumerator<CNoteCamData> GetCamEnumerator(float startTime, float endTime) {
        mCamDataBinarySeachComparer.mTime = startTime;
        int startIdx = mCamList.BinarySearch(null, mCamDataBinarySeachComparer);
        if (startIdx < 0) {
            startIdx = -startIdx - 1;
        }
        for (int i = startIdx; i < mCamList.Count; ++i) {
            if (mCamList[i].Time > endTime) {
                break;
            }
            yield return mCamList[i];
        }
    }

    /// <summary>
    /// Keyed on each section's EndTime, so the range starts with a section that ends at or after
    /// startTime.
    /// </summary>
    public IEnumerator<CSectionData> GetSectionEnumerator(float startTime, float endTime) {
        mSectionBinarySeachComparer.mTime = startTime;
        int startIdx = mSectionList.BinarySearch(null, mSectionBinarySeachComparer);
        if (startIdx < 0) {
            startIdx = -startIdx - 1;
        }
        for (int i = startIdx; i < mSectionList.Count; ++i) {
            if (mSectionList[i].Time > endTime) {
                break;
            }
            yield return mSectionList[i];
        }
    }

    /// <summary>
    /// Finds the camera keys on either side of time. With keys at 1, 2 and 3 s and time 2.5, the
    /// search misses with complement 2, so start is the 2 s key and end is the 3 s key. On an exact
    /// hit, end is the matching key and start is the one before it. Either one is null past the
    /// ends of the list, and both are null when the list is empty.
    /// </summary>
    public void GetStartEndCamByTime(float time, out CNoteCamData start, out CNoteCamData end) {
        start = null;
        end = null;
        mCamDataBinarySeachComparer.mTime = time;
        int startIdx = mCamList.BinarySearch(null, mCamDataBinarySeachComparer);
        if (startIdx < 0) {
            startIdx = -startIdx - 1;
        }
        if (startIdx - 1 >= 0 && startIdx - 1 < mCamList.Count) {
            start = mCamList[startIdx - 1];
        }
        if (startIdx < mCamList.Count)
        {
            end = mCamList[startIdx];
        }
    }

    public void GetCamDataByTime(float time, out Vector2 pos, out float size) {
        Vector3 pre, post;
        GetCamDataByTime(time, out pos, out size, out pre, out post);
    }
    /// <summary>
    /// Blends the camera between the keys on either side of time. Before the first key it starts
    /// from the canvas centre at the default size at time 0. After the last key, end copies start,
    /// so the camera holds still until mLength.
    /// </summary>
    public void GetCamDataByTime(float time, out Vector2 pos, out float size, out Vector3 preCam, out Vector3 postCam) {
        mCamDataBinarySeachComparer.mTime = time;
        int startIdx = mCamList.BinarySearch(null, mCamDataBinarySeachComparer);
        if (startIdx < 0) {
            startIdx = -startIdx - 1;
        }
        Vector2 startPos = new Vector2(mCanvasSize.x / 2, mCanvasSize.y / 2);
        float startSize = mDefaultCamSize;
        float startTime = 0;
        if (startIdx - 1 >= 0 && startIdx - 1 < mCamList.Count) {
            startPos = mCamList[startIdx - 1].mPos;
            startSize = mCamList[startIdx - 1].mSize;
            startTime = mCamList[startIdx - 1].Time;
        }
        Vector2 endPos = startPos;
        float endSize = startSize;
        float endTime = mLength;
        if (startIdx < mCamList.Count) {
            endPos = mCamList[startIdx].mPos;
            endSize = mCamList[startIdx].mSize;
            endTime = mCamList[startIdx].Time;
        }
        
        // Equal times, such as two keys on one tick or a key at 0 with none before it, would
        // divide by zero, so the end key is taken as is.
        if (endTime == startTime) {
            pos = endPos;
            size = endSize;
        } else {
            // Keys at 2 s (pos 500,300, size 200) and 4 s (pos 700,300, size 300) give, at time 3,
            // a percent of 0.5, pos 600,300 and size 250. Unity's Lerp clamps percent to 0..1.
            float percent = (time - startTime) / (endTime - startTime);
            pos = Vector2.Lerp(startPos, endPos, percent);
            size = Mathf.Lerp(startSize, endSize, percent);
        }
        // preCam and postCam pack each neighbouring key as x, y, and size in z.
        preCam.x = startPos.x;
        preCam.y = startPos.y;
        preCam.z = startSize;
        postCam.x = endPos.x;
        postCam.y = endPos.y;
        postCam.z = endSize;
    }

    /// <summary>
    /// With a fixed size, only the exact default size passes. Otherwise the frame (half-height
    /// size, half-width size * 1.775) must lie inside the canvas, so size 200 needs x in 355..781
    /// and y in 200..440.
    /// </summary>
    public bool IsVaildCamPosSize(Vector2 pos, float size) {
        if (mFixCamSize && size != this.mDefaultCamSize) {
            return false;
        }
        return size > 0 
                && pos.x - size * cMaxScreenRatio >= 0
                && pos.x + size * cMaxScreenRatio <= mCanvasSize.x
                && pos.y - size >= 0
                && pos.y + size <= mCanvasSize.y;
    }

    /// <summary>
    /// Handles a size edit. With a fixed size it forces the default size, pulls pos into the range
    /// that size allows and reports the edit as refused. A size that fits the canvas is kept and
    /// pos is pulled in to fit it. A size too big for the canvas is cut to the largest frame around
    /// the current pos and reported as refused: pos 300,200 with size 400 gives min(200, 300 /
    /// 1.775) ≈ 169.
    /// </summary>
    public bool _IsVaildCamSizeChange(ref float size , ref Vector2 pos ) {
        if (mFixCamSize) {
            size = mDefaultCamSize;
            pos.x = Mathf.Max(mDefaultCamSize * cMaxScreenRatio, Mathf.Min(mCanvasSize.x - mDefaultCamSize * cMaxScreenRatio, pos.x));
            pos.y = Mathf.Max(mDefaultCamSize, Mathf.Min(mCanvasSize.y - mDefaultCamSize, pos.y));
            return false;
        } else {
            if (size > 0 && size <= mCanvasSize.y / 2 && size * cMaxScreenRatio <= mCanvasSize.x / 2) {
                pos.x = Mathf.Max(size * cMaxScreenRatio, Mathf.Min(mCanvasSize.x - size * cMaxScreenRatio, pos.x));
                pos.y = Mathf.Max(size, Mathf.Min(mCanvasSize.y - size, pos.y));
                return true;
            } else {
                float pY = Mathf.Min(pos.y, mCanvasSize.y - pos.y);
                float pX = Mathf.Min(pos.x, mCanvasSize.x - pos.x);
                size = Mathf.Min(size, Mathf.Min (pY, pX / cMaxScreenRatio));
                return false;
            }
        }
    }

    /// <summary>
    /// Handles a move, as used by CNoteCamCtrl.OnMove. With a fixed size, pos is clamped and the
    /// move is accepted. Otherwise any pos strictly inside the canvas is accepted unchanged and the
    /// size is shrunk to the largest frame around it: pos 100,320 with size 200 gives 100 / 1.775 ≈
    /// 56.3. A pos on or past an edge is refused and nothing changes.
    /// </summary>
    public bool _IsVaildCamPosChange(ref Vector2 pos, ref float size) {
        if (mFixCamSize) {
            size = mDefaultCamSize;
            pos.x = Mathf.Max(mDefaultCamSize * cMaxScreenRatio, Mathf.Min(mCanvasSize.x - mDefaultCamSize * cMaxScreenRatio, pos.x));
            pos.y = Mathf.Max(mDefaultCamSize, Mathf.Min(mCanvasSize.y - mDefaultCamSize, pos.y));
            return true;
        } else {
            if (pos.x > 0 && pos.x < mCanvasSize.x && pos.y > 0 && pos.y < mCanvasSize.y) {
                float pY = Mathf.Min(pos.y, mCanvasSize.y - pos.y);
                float pX = Mathf.Min(pos.x, mCanvasSize.x - pos.x);
                size = Mathf.Min(size, Mathf.Min(pY, pX / cMaxScreenRatio));
                return true;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// Snaps to a grid of spacing mPosGridSize centred on the canvas middle, rounding each offset
    /// to the nearest multiple with halves rounded away from the centre. With spacing 20, an offset
    /// of 35 gives (int)(70 / 20) = 3, which is odd, so 2 steps or 40. An offset of 29 gives 2,
    /// which is even, so 1 step or 20. z is kept.
    /// </summary>
    public Vector3 GetNearestPosGrid(Vector3 point) {
        float pX = point.x - 0.5f * mCanvasSize.x, pY = point.y - 0.5f * mCanvasSize.y;
        
        int gridX = (int)((2 * Mathf.Abs(pX)) / mPosGridSize);
        if (gridX % 2 == 0) {
            gridX /= 2;
        } else {
            gridX = gridX / 2 + 1;
        }
        int gridY = (int)((2 * Mathf.Abs(pY)) / mPosGridSize);
        if (gridY % 2 == 0) {
            gridY /= 2;
        } else {
            gridY = gridY / 2 + 1;
        }
        pX = (pX > 0 ? 1 : -1) * (gridX * mPosGridSize);
        pY = (pY > 0 ? 1 : -1) * (gridY * mPosGridSize);
        return new Vector3(0.5f * mCanvasSize.x + pX, 0.5f * mCanvasSize.y + pY, point.z);
    }

    public void _UpdateArrowAndLink() {
        // 连击线和箭头
        if (mNotes.Count > 0) {
            // linkList holds one group per run of adjacent notes with equal Grid: a header slot
            // holding the position of the next header (-1 for the last group), followed by the
            // group's note indices. Grids 10, 10, 20 give 3, 0, 1, -1, 2. Only notes that are
            // neighbours in list order are grouped.
            List<int> linkList = new List<int>();
            List<Vector2> arrowPosList = new List<Vector2>();
            int profGrid = -1;
            int prevGridFirstElement = -1;
            for (int i = 0; i < mNotes.Count; ++i) {
                if (profGrid == -1 || mNotes[i].Grid != profGrid) {
                    if (prevGridFirstElement != -1) {
                        // Closing a group stores where the next header sits, then records the
                        // average position of the group's notes in arrowPosList.
                        linkList[prevGridFirstElement] = linkList.Count;
                        Vector2 sumPos = Vector2.zero;
                        for (int j = prevGridFirstElement + 1; j < linkList[prevGridFirstElement]; ++j) {
                            sumPos += mNotes[linkList[j]].mPos;
                        }
                        int count = linkList[prevGridFirstElement] - prevGridFirstElement - 1;
                        sumPos /= (float)count;
                        arrowPosList.Add(sumPos);
                    }
                    prevGridFirstElement = linkList.Count;
                    linkList.Add(-1);
                    linkList.Add(i);
                    profGrid = mNotes[i].Grid;
                } else {
                    linkList.Add(i);
                }
            }
            // The last group has no following header, so it keeps -1 and its notes run to the end
            // of linkList.
            if (prevGridFirstElement != -1) {
                Vector2 sumPos = Vector2.zero;
                for (int j = prevGridFirstElement + 1; j < linkList.Count; ++j) {
                    sumPos += mNotes[linkList[j]].mPos;
                }
                int count = linkList.Count - prevGridFirstElement - 1;
                sumPos /= (float)count;
                arrowPosList.Add(sumPos);
            }

            // Walks the groups by following headers from slot 0 until a -1 header. NoteType must
            // cast to 0..5 to index the six-slot table.
            prevGridFirstElement = 0;
            int[] preNoteIdxUseForCalIsDouble = new int[6];
            while (prevGridFirstElement != -1) {
                for (int i = 0; i < 6; ++i) {
                    preNoteIdxUseForCalIsDouble[i] = -1;
                }
                int stepLen = linkList[prevGridFirstElement] == -1 ? linkList.Count : linkList[prevGridFirstElement];

                for (int j = prevGridFirstElement + 1; j < stepLen; ++j) {
                    int noteIdx = linkList[j];
                    CNoteBase note = mNotes[noteIdx];
                    int type = (int)note.NoteType;
                    // Within a group, each note links back from the previous note of the same
                    // type. The earlier note gets mDrawLink, mIsDouble, and the later note's
                    // position and mIdx. The later note is marked double with no link, until a
                    // third note of that type links from it in turn. A type seen only once stays
                    // single.
                    if (preNoteIdxUseForCalIsDouble[type] != -1) {
                        mNotes[preNoteIdxUseForCalIsDouble[type]].mDrawLink = true;
                        mNotes[preNoteIdxUseForCalIsDouble[type]].mIsDouble = true;
                        mNotes[preNoteIdxUseForCalIsDouble[type]].mLinkPos = note.mPos;
                        mNotes[preNoteIdxUseForCalIsDouble[type]].mLinkNoteIdx = note.mIdx;
                        note.mDrawLink = false;
                        note.mLinkNoteIdx = -1;
                        note.mIsDouble = true;
                    } else {
                        note.mDrawLink = false;
                        note.mIsDouble = false;
                        note.mLinkNoteIdx = -1;
                    }
                    preNoteIdxUseForCalIsDouble[type] = (noteIdx);

                }
                prevGridFirstElement = linkList[prevGridFirstElement];
            }

        }

    }

    /// <summary>
    /// Order matters here. Sorting first makes mIdx match the list positions used by the link and
    /// overlap passes. Retiming gives the times the overlap pass compares. The judge count must
    /// exist before the score is computed.
    /// </summary>
    public void PreSave(CTrackInfo trackInfo) {
        _SortNotes();
        _SortCams();
        _SortSections();
        _OnBPMDataModify(trackInfo);
        _UpdateArrowAndLink();
        _CalJudgeCnt();
        CalTotolScore();
        FindSamePosNotes();
    }

    /// <summary>
    /// Sums points in tiers by judgement count: the first cComboStage[0] judgements use
    /// cHitScore[1], those up to cComboStage[1] use cHitScore1[1], those up to cComboStage[2] use
    /// cHitScore2[1], and the rest use cHitScore3[1]. With stages 10, 20, 30 and those values 1, 2,
    /// 3, 4, 25 judgements give 10*1 + 10*2 + 5*3 = 45.
    /// </summary>
    private void CalTotolScore() {
        mTotolScore = 0;
        if (mJudgeCnt <= CBrivoTixCore.cComboStage[0]) {
            mTotolScore = mJudgeCnt * CBrivoTixCore.cHitScore[1];
        } else if (mJudgeCnt <= CBrivoTixCore.cComboStage[1]) {
            mTotolScore = (CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore[1] + (mJudgeCnt - CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore1[1];
        } else if (mJudgeCnt <= CBrivoTixCore.cComboStage[2]) {
            mTotolScore = (CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore[1] + (CBrivoTixCore.cComboStage[1] - CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore1[1] + (mJudgeCnt - CBrivoTixCore.cComboStage[1]) * CBrivoTixCore.cHitScore2[1];
        } else {
            mTotolScore = (CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore[1] + (CBrivoTixCore.cComboStage[1] - CBrivoTixCore.cComboStage[0]) * CBrivoTixCore.cHitScore1[1] + (CBrivoTixCore.cComboStage[2] - CBrivoTixCore.cComboStage[1]) * CBrivoTixCore.cHitScore2[1] + (mJudgeCnt - CBrivoTixCore.cComboStage[2]) * CBrivoTixCore.cHitScore3[1];
        }
    }

    /// <summary>
    /// For each note, looks back over the 20 most recent earlier notes, newest first. It seeks one
    /// whose valid window ends after this note's window begins and whose position is within 3
    /// units. The match's mIdx goes into mSamePosPreNoteIdx, or -1 when none matches; older notes
    /// are not checked.
    /// </summary>
    private void FindSamePosNotes() {
        LinkedList<CNoteBase> arr = new LinkedList<CNoteBase>();
        foreach (CNoteBase cur in mNotes) {
            bool find = false;
            foreach (CNoteBase note in arr) {
                if (note.VaildTimeEnd > cur.VaildTimeBegin) {
                    if ((note.mPos - cur.mPos).magnitude < 3f) {
                        find = true;
                        cur.mSamePosPreNoteIdx = note.mIdx;
                        break;
                    }
                }
            }
            if (!find) {
                cur.mSamePosPreNoteIdx = -1;
            }
            arr.AddFirst(cur);
            if (arr.Count > 20) {
                arr.RemoveLast();
            }
            
        }
    }

    /// <summary>
    /// Single and slide notes count one judgement each, and the long kinds supply their own counts.
    /// The type tests run in this order, the first match wins, and any other note type throws.
    /// </summary>
    public void _CalJudgeCnt() {
        mJudgeCnt = 0;
        foreach (CNoteBase note in mNotes) {
            if (note is CNoteSingle) {
                mJudgeCnt += 1;
            } else if (note is CNoteSlide) {
                mJudgeCnt += 1;
            } else if (note is CNoteLongCircle) {
                mJudgeCnt += ((CNoteLongCircle)note).CalcJudgeCnt();
            } else if (note is CNoteLong) {
                mJudgeCnt += ((CNoteLong)note).CalcJudgeCnt();
            } else if (note is CNoteLongSlide) {
                mJudgeCnt += ((CNoteLongSlide)note).CalcJudgeCnt();
            } else {
                throw new System.Exception();
            }
        }
    }
    #endregion LoadNoteCode
}

public class CCamDataBinarySeachComparer : IComparer<CNoteCamData>
{
    public float mTime;
    public CCamDataBinarySeachComparer(float time)
    {
        mTime = time;
    }

    /// <summary>
    /// One side is the null search key; the sign is reversed because mTime plays the role of the
    /// item being searched for. The runtime may hand the item as x, so the call is turned round.
    /// </summary>
    public int Compare(CNoteCamData x, CNoteCamData y)
    {
        if (y == null)
        {
            return -Compare(y, x);
        }
        if (y.Time > mTime)
        {
            return -1;
        }
        else if (y.Time == mTime)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}

public class CNoteBinarySeachComparer : IComparer<CNoteBase>
{
    public float mTime;
    public CNoteBinarySeachComparer(float time)
    {
        mTime = time;
    }

    /// <summary>
    /// x is the list element and y is the null key. The result is negative when the note's
    /// VaildTimeEnd is before mTime, zero when equal and positive after.
    /// </summary>
    public int Compare(CNoteBase x, CNoteBase y)
    {
        if (x.VaildTimeEnd < mTime)
        {
            return -1;
        }
        else if (x.VaildTimeEnd == mTime)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}

public class CSectionBinarySeachComparer : IComparer<CSectionData>
{
    public float mTime;
    public CSectionBinarySeachComparer(float time)
    {
        mTime = time;
    }

    /// <summary>
    /// Works like the note comparer but uses each section's EndTime.
    /// </summary>
    public int Compare(CSectionData x, CSectionData y)
    {
        if (x.EndTime < mTime)
        {
            return -1;
        }
        else if (x.EndTime == mTime)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
