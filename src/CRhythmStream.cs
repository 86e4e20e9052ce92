/*
 * Holds a song's notes in grid order, with each note's mIdx kept equal to its list position after
 * every sort. PreSave runs a fixed pipeline before saving. It drops notes past the track length,
 * sorts, counts judges, recomputes times and X positions for the current BPM, collects the used
 * key sounds and derives the maximum score. Clean and CleanCtrls destroy the notes' controller
 * objects, and Initial resets per-note judge state so the same stream can be played again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


/// <summary>
/// 节奏流
/// </summary>
public class CRhythmStream : CTimeStream
{
    public List<CRhyNoteBase> mNotes = new List<CRhyNoteBase>();
    public List<int> mUsedKeySounds = new List<int>();
    /// <summary>
    /// Valid key sound values are 0 to 127; CalUsedKeySound throws on anything outside that range.
    /// </summary>
    public const int sKeyNum = 128;
    public static readonly string[] sKeyHeadMap = new string[] { "C","C#","D","D#","E","F","F#","G","G#","A","A#","B"};
    public string mSongName;
    public int mJudgeCnt;
    public int mTotolScore;

    CRhyNoteBinarySeachComparer mNoteBinarySeachSomparer = new CRhyNoteBinarySeachComparer(0);

    public CRhythmStream()
    {

    }

    public CRhythmStream(string songName)
    {
        mSongName = songName;
    }

    public static string GetKeySoundName(int value)
    {
        // Builds the note name and octave, e.g. 60 gives "C3" (60%12=0, 60/12-2=3) and 0 gives
        // "C-2"; a negative value would index the map out of range.
        return string.Format("{0}{1}",sKeyHeadMap[value%12],value/12 - 2);
    }

    //清空流数据及ctrls
    public void Clean()
    {
        foreach (var note in mNotes)
        {
            if (note.mCtrl != null)
            {
                // mCtrl is not nulled here because the whole list is cleared right after.
                UnityEngine.Object.Destroy(note.mCtrl.gameObject);
            }
        }
        mNotes.Clear();
    }

    //清空ctrls
    public void CleanCtrls()
    {
        foreach (var note in mNotes)
        {
            if (note.mCtrl != null)
            {
                UnityEngine.Object.Destroy(note.mCtrl.gameObject);
                // Nulling the reference keeps later null checks from touching a destroyed object
                // while the notes stay in the list.
                note.mCtrl = null;
            }
        }
    }

    // BPM修改响应
    public void _OnBPMDataModify(CTrackInfo trackInfo)
    {
        foreach (var note in mNotes)
        {
            note._OnBPMDataModify(trackInfo);
        }
    }

    // 更新索引号
    public void _UpdateIdx()
    {
        for (int i = 0;i < mNotes.Count;i++)
        {
            mNotes[i].mIdx = i;
        }
    }

    //note排序（为了减少耗能，只在AddNote和Save时调用，不然应该用avl排序树）
    public void _SortNotes()
    {
        // Orders notes by start grid only. List.Sort is not stable, so notes on the same grid may
        // swap places.
        mNotes.Sort(delegate(CRhyNoteBase note1, CRhyNoteBase note2) 
        {
            if (note1.mGrid > note2.mGrid)
            {
                return 1;
            }
            else if (note1.mGrid == note2.mGrid)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
        // The indices must be refreshed after every sort, since mIdx is the note's list position.
        _UpdateIdx();
    }

    /// <summary>
    /// Every add re-sorts the whole list, so adding n notes one by one costs n sorts.
    /// </summary>
    public void _AddNote(CRhyNoteBase note)
    {
        mNotes.Add(note);
        _SortNotes();
    }

    public IEnumerator<CRhyNoteBase> GetNoteEnumerator(float startTime,float endTime)
    {
        for (int i = 0;i < mNotes.Count;i++)
        {
            // Iteration starts at index 0 and stops at the first note past endTime, so the list
            // must be in time order for this to cover all earlier notes.
            if (mNotes[i].Time > endTime) 
            {
                yield break;
            }
            yield return mNotes[i];
        }
    }

    /// <summary>
    /// 保存前预处理
    /// </summary>
    /// <param name="trackInfo"></param>
	public void PreSave(CTrackInfo trackInfo)
    {
        // The order matters. Sorting before the key-sound pass makes the mIdx in its error message
        // match list positions, and the judge count must be set before CalTotolScore reads it. The
        // range check uses times as they were before the BPM recompute.
        _DelOutOfRangeNotes(trackInfo);
        _SortNotes();
        CalJudgeCnt(trackInfo);
        _OnBPMDataModify(trackInfo);
        CalUsedKeySound();
		CalTotolScore();
    }

    //删除超出的note
    private void _DelOutOfRangeNotes(CTrackInfo trackInfo)
    {
        List<CRhyNoteBase> needDeleteNotes = new List<CRhyNoteBase>();
        for (int i = 0;i < mNotes.Count;i++)
        {
            // A note ending exactly at the track length also counts as out of range.
            if (mNotes[i].EndTime >= trackInfo.mLength)
            {
                needDeleteNotes.Add(mNotes[i]);
            }
            if (i + 1 < mNotes.Count)
            {
                // The check compares only list neighbours in the current order and only logs a
                // warning; nothing is removed.
                if (mNotes[i].Grid == mNotes[i + 1].Grid)
                {
                    Debug.LogWarning(string.Format("Same Grid: {0} {1}",i,i+1));
                }
            }
        }
        // Removal happens after the scan so the list is not changed while it is being indexed.
        foreach (var note in needDeleteNotes)
        {
            mNotes.Remove(note);
        }
    }

    private void CalUsedKeySound()
    {
        HashSet<int> usedKeySoundSet = new HashSet<int>();
        foreach (var note in mNotes)
        {
            if (note.mKeySounds == null)
            {
                continue;
            }
            for (int i = 0;i < note.mKeySounds.Length;i ++)
            {
                SKeySound keySound = note.mKeySounds[i];
                if (keySound.mKeyValue >= sKeyNum || keySound.mKeyValue < 0)
                {
                    Debug.LogError(string.Format("Invaild KeySound Value, noteIdx {0}, keyIdx{1}, keyValue {2}",note.mIdx,i,keySound.mKeyValue));
                    // Throwing here aborts PreSave after the earlier steps have already changed
                    // the notes, and leaves mUsedKeySounds and the score unchanged.
                    throw new Exception();
                }
                if(!usedKeySoundSet.Contains(keySound.mKeyValue))
                {
                    usedKeySoundSet.Add(keySound.mKeyValue);
                }
            }
        }
        // The set is turned into an ascending list, so each key value appears once, in sorted
        // order.
        int[] valueArray = new int[usedKeySoundSet.Count];
        usedKeySoundSet.CopyTo(valueArray);
        mUsedKeySounds = new List<int>(valueArray);
        mUsedKeySounds.Sort();
    }

    //获取一个流，判定总数
    private void CalJudgeCnt(CTrackInfo trackInfo)
    {
        mJudgeCnt = 0;
        foreach (var note in mNotes)
        {
            // Notes of any other type add nothing to the count.
            if (note is CRhyNoteSingle)
            {
                mJudgeCnt ++;
            }
            else if (note is CRhyNoteLong)
            {
                mJudgeCnt += ((CRhyNoteLong)note).CalcJudgeCnt(trackInfo);
            }
        }
    }
	
	//计算总分
	private void CalTotolScore()
	{
        mTotolScore = 0;
        // The score is piecewise by combo stage, each band using index 1 of its score table. For
        // example, with stages 50/100/200 and per-band scores 10/20/30/40, 120 judges give 50*10 +
        // 50*20 + 20*30 = 2100.
        if (mJudgeCnt <= CRhythmGamingCore.cComboStage[0])
        {
		    mTotolScore = mJudgeCnt * CRhythmGamingCore.cHitScore[1];
        }
        else if (mJudgeCnt <= CRhythmGamingCore.cComboStage[1])
        {
            mTotolScore = CRhythmGamingCore.cComboStage[0] * CRhythmGamingCore.cHitScore[1] +
                          (mJudgeCnt - CRhythmGamingCore.cComboStage[0]) * CRhythmGamingCore.cHitScore1[1];
        }
        else if (mJudgeCnt <= CRhythmGamingCore.cComboStage[2])
        {
            mTotolScore = CRhythmGamingCore.cComboStage[0] * CRhythmGamingCore.cHitScore[1] +
                          (CRhythmGamingCore.cComboStage[1] - CRhythmGamingCore.cComboStage[0]) * CRhythmGamingCore.cHitScore1[1] +
                          (mJudgeCnt - CRhythmGamingCore.cComboStage[1]) * CRhythmGamingCore.cHitScore2[1];
        }
        else
        {
            mTotolScore = CRhythmGamingCore.cComboStage[0] * CRhythmGamingCore.cHitScore[1] +
                          (CRhythmGamingCore.cComboStage[1] - CRhythmGamingCore.cComboStage[0]) * CRhythmGamingCore.cHitScore1[1] +
                          (CRhythmGamingCore.cComboStage[2] - CRhythmGamingCore.cComboStage[1]) * CRhythmGamingCore.cHitScore2[1]+
                          (mJudgeCnt - CRhythmGamingCore.cComboStage[2]) * CRhythmGamingCore.cHitScore3[1];
        }
    }

    //重置流状态（结算后返回重用）
    public void Initial()
    {
        // Resets each note's judge state and hit-result array for a new run.
        foreach (var note in mNotes)
        {
            note.Initial();
        }
    }
}
