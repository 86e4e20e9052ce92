/*
 * Collects per-round play statistics and copies them into an outgoing protocol request when the
 * round ends. BeginRhythm creates a fresh CRhythmLogData and records the start times; until it has
 * run, every recording method returns without effect because mData is null. During play, callers
 * report pauses and resumes, frame times, health changes, combo gains, score gains and short or
 * long inputs, each folded into counters, extremes or sampled lists. EndRoomRhythm and EndRhythm
 * write the same field set into two different message sections, adding hit-result counts and the
 * current HP read from the rhythm core.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Running totals for one round. The three minimum fields start at short.MaxValue so the first
/// reported value replaces them; if nothing is reported they keep that value. Most counters are
/// short, so a total past 32767 wraps.
/// </summary>
public class CRhythmLogData
{
    public int mStartTime;
    public short mInitialCombo;
    public short mComboTotal;
    public short mMaxCombo;
    public int mIntialScore;
    public short mScoreAddCount;
    public short mScoreAddMax;
    public short mScoreAddMin = short.MaxValue;
    public List<int> mScoreAddDetail = new List<int>();
    public short mSecPauseTime1;
    public short mSecPauseTime2;
    public List<int> mPauseTimeDetail = new List<int>();
    public List<int> mPauseTimeIntervalDetail = new List<int>();
    public short mUserClickCount1;
    public short mUserClickCount2;
    public short mStartHealthPoint;
    public short mAllHurtCount;
    public short mSuccessHurtCount;
    public short mSuccessHurtTotal;
    public short mMaxHurt;
    public short mMinHurt = short.MaxValue;
    public short mAllHealthCount;
    public short mSuccessHealthCount;
    public short mSuccessHealthTotal;
    public short mMaxHealth;
    public short mMinHealth = short.MaxValue;
    /// <summary>
    /// Twenty frame-time buckets filled by AddCountTime.
    /// </summary>
    public short[] mCountTime = new short[20];
}

public class CRhythmLog : CGameSystem
{
    public CRhythmLogData mData;
    /// <summary>
    /// mPauseTime holds whole epoch seconds and mPauseTimeF the realtime clock at the last Pause;
    /// mGameStartTime is the realtime clock at BeginRhythm, used to place each pause within the
    /// round.
    /// </summary>
    private int mPauseTime;
    private float mGameStartTime;
    private float mPauseTimeF;

    public void BeginRhythm()
    {
        // A new object replaces any previous round's data, so every statistic restarts from its
        // defaults.
        mData = new CRhythmLogData();
        mData.mStartTime = GetEpochTime();
        mGameStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Leaves msg untouched when BeginRhythm has not run. List.CopyTo throws unless each
    /// destination array is at least as long as its list; the matching count fields tell the
    /// receiver how many entries are valid.
    /// </summary>
    public void EndRoomRhythm(csproto.CSMsgReqBody msg)
    {
        if (mData == null)
        {
            return;
        }
        CRhythmGamingCore core = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        msg.stRoomGameEndScore.chHasRoundFlow = 1;
        msg.stRoomGameEndScore.stRoundFlow.iGameStartTime = mData.mStartTime;
        msg.stRoomGameEndScore.stRoundFlow.iGameEndTime = GetEpochTime();
        msg.stRoomGameEndScore.stRoundFlow.nInitialCombo = mData.mInitialCombo;
        msg.stRoomGameEndScore.stRoundFlow.nTotalCombo = mData.mComboTotal;
        msg.stRoomGameEndScore.stRoundFlow.nMaxCombo = mData.mMaxCombo;
        msg.stRoomGameEndScore.stRoundFlow.iInitialScore = mData.mIntialScore;
        msg.stRoomGameEndScore.stRoundFlow.nScoreAddCount = mData.mScoreAddCount;
        msg.stRoomGameEndScore.stRoundFlow.nScoreAddMax = mData.mScoreAddMax;
        msg.stRoomGameEndScore.stRoundFlow.nScoreAddMin = mData.mScoreAddMin;
        mData.mScoreAddDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.ScoreAddDetail);
        msg.stRoomGameEndScore.stRoundFlow.nScoreAddDetailCount = (short)mData.mScoreAddDetail.Count;
        msg.stRoomGameEndScore.stRoundFlow.nPauseTime1 = mData.mSecPauseTime1;
        msg.stRoomGameEndScore.stRoundFlow.nPauseTime2 = mData.mSecPauseTime2;
        mData.mPauseTimeDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.PauseTimeDetail);
        msg.stRoomGameEndScore.stRoundFlow.nPauseCount = (short)mData.mPauseTimeDetail.Count;
        mData.mPauseTimeIntervalDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.PauseTimeIntervalDetail);
        msg.stRoomGameEndScore.stRoundFlow.nPauseTimeIntervalCount = (short)mData.mPauseTimeIntervalDetail.Count;
        // Hit counts and end HP are read from the core rather than from mData, so they reflect the
        // core's state at the moment of the call.
        msg.stRoomGameEndScore.stRoundFlow.nAmazing = (short)core.GetHitResultCnt(ERhyHitResult.Amazing);
        msg.stRoomGameEndScore.stRoundFlow.nPerfect = (short)core.GetHitResultCnt(ERhyHitResult.Prefect);
        msg.stRoomGameEndScore.stRoundFlow.nGreat = (short)core.GetHitResultCnt(ERhyHitResult.Great);
        msg.stRoomGameEndScore.stRoundFlow.nMiss = (short)core.GetHitResultCnt(ERhyHitResult.Miss);
        msg.stRoomGameEndScore.stRoundFlow.nUserClickCount1 = mData.mUserClickCount1;
        msg.stRoomGameEndScore.stRoundFlow.nUserClickCount2 = mData.mUserClickCount2;
        msg.stRoomGameEndScore.stRoundFlow.nStartHealthPoint = mData.mStartHealthPoint;
        msg.stRoomGameEndScore.stRoundFlow.nEndHealthPoint = (short)core.HP;
        msg.stRoomGameEndScore.stRoundFlow.nAllHurtCount = mData.mAllHurtCount;
        msg.stRoomGameEndScore.stRoundFlow.nSuccessHurtCount = mData.mSuccessHurtCount;
        msg.stRoomGameEndScore.stRoundFlow.nSuccessHurtTotal = mData.mSuccessHurtTotal;
        msg.stRoomGameEndScore.stRoundFlow.nMaxHurt = mData.mMaxHurt;
        msg.stRoomGameEndScore.stRoundFlow.nMinHurt = mData.mMinHurt;
        msg.stRoomGameEndScore.stRoundFlow.nAllHealthCount = mData.mAllHealthCount;
        msg.stRoomGameEndScore.stRoundFlow.nSuccessHealthCount = mData.mSuccessHealthCount;
        msg.stRoomGameEndScore.stRoundFlow.nSuccessHealthTotal = mData.mSuccessHealthTotal;
        // Health extremes are narrowed to sbyte; with no heal recorded, mMinHealth is still
        // short.MaxValue and the cast gives -1, while mMaxHealth stays 0.
        msg.stRoomGameEndScore.stRoundFlow.chMaxHealth = (sbyte)mData.mMaxHealth;
        // The first line writes chMaxHealth and the second writes chMinHealth.
        msg.stRoomGameEndScore.stRoundFlow.chMinHealth = (sbyte)mData.mMinHealth;
        // The twenty buckets map one to one onto nCountTime0 to nCountTime19.
        msg.stRoomGameEndScore.stRoundFlow.nCountTime0 = mData.mCountTime[0];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime1 = mData.mCountTime[1];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime2 = mData.mCountTime[2];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime3 = mData.mCountTime[3];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime4 = mData.mCountTime[4];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime5 = mData.mCountTime[5];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime6 = mData.mCountTime[6];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime7 = mData.mCountTime[7];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime8 = mData.mCountTime[8];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime9 = mData.mCountTime[9];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime10 = mData.mCountTime[10];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime11 = mData.mCountTime[11];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime12 = mData.mCountTime[12];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime13 = mData.mCountTime[13];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime14 = mData.mCountTime[14];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime15 = mData.mCountTime[15];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime16 = mData.mCountTime[16];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime17 = mData.mCountTime[17];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime18 = mData.mCountTime[18];
        msg.stRoomGameEndScore.stRoundFlow.nCountTime19 = mData.mCountTime[19];
    }

    /// <summary>
    /// Writes the same field set as EndRoomRhythm, into stFinishRhythmFloor instead of
    /// stRoomGameEndScore; the two methods differ only in the message section they fill.
    /// </summary>
    public void EndRhythm(csproto.CSMsgReqBody msg)
    {
        if (mData == null)
        {
            return;
        }
        CRhythmGamingCore core = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        msg.stFinishRhythmFloor.chHasRoundFlow = 1;
        msg.stFinishRhythmFloor.stRoundFlow.iGameStartTime = mData.mStartTime;
        msg.stFinishRhythmFloor.stRoundFlow.iGameEndTime = GetEpochTime();
        msg.stFinishRhythmFloor.stRoundFlow.nInitialCombo = mData.mInitialCombo;
        msg.stFinishRhythmFloor.stRoundFlow.nTotalCombo = mData.mComboTotal;
        msg.stFinishRhythmFloor.stRoundFlow.nMaxCombo = mData.mMaxCombo;
        msg.stFinishRhythmFloor.stRoundFlow.iInitialScore = mData.mIntialScore;
        msg.stFinishRhythmFloor.stRoundFlow.nScoreAddCount = mData.mScoreAddCount;
        msg.stFinishRhythmFloor.stRoundFlow.nScoreAddMax = mData.mScoreAddMax;
        msg.stFinishRhythmFloor.stRoundFlow.nScoreAddMin = mData.mScoreAddMin;
        mData.mScoreAddDetail.CopyTo(msg.stFinishRhythmFloor.stRoundFlow.ScoreAddDetail);
        msg.stFinishRhythmFloor.stRoundFlow.nScoreAddDetailCount = (short)mData.mScoreAddDetail.Count;
        msg.stFinishRhythmFloor.stRoundFlow.nPauseTime1 = mData.mSecPauseTime1;
        msg.stFinishRhythmFloor.stRoundFlow.nPauseTime2 = mData.mSecPauseTime2;
        mData.mPauseTimeDetail.CopyTo(msg.stFinishRhythmFloor.stRoundFlow.PauseTimeDetail);
        msg.stFinishRhythmFloor.stRoundFlow.nPauseCount = (short)mData.mPauseTimeDetail.Count;
        mData.mPauseTimeIntervalDetail.CopyTo(msg.stFinishRhythmFloor.stRoundFlow.PauseTimeIntervalDetail);
        msg.stFinishRhythmFloor.stRoundFlow.nPauseTimeIntervalCount = (short)mData.mPauseTimeIntervalDetail.Count;
        msg.stFinishRhythmFloor.stRoundFlow.nAmazing = (short)core.GetHitResultCnt(ERhyHitResult.Amazing);
        msg.stFinishRhythmFloor.stRoundFlow.nPerfect = (short)core.GetHitResultCnt(ERhyHitResult.Prefect);
        msg.stFinishRhythmFloor.stRoundFlow.nGreat = (short)core.GetHitResultCnt(ERhyHitResult.Great);
        msg.stFinishRhythmFloor.stRoundFlow.nMiss = (short)core.GetHitResultCnt(ERhyHitResult.Miss);
        msg.stFinishRhythmFloor.stRoundFlow.nUserClickCount1 = mData.mUserClickCount1;
        msg.stFinishRhythmFloor.stRoundFlow.nUserClickCount2 = mData.mUserClickCount2;
        msg.stFinishRhythmFloor.stRoundFlow.nStartHealthPoint = mData.mStartHealthPoint;
        msg.stFinishRhythmFloor.stRoundFlow.nEndHealthPoint = (short)core.HP;
        msg.stFinishRhythmFloor.stRoundFlow.nAllHurtCount = mData.mAllHurtCount;
        msg.stFinishRhythmFloor.stRoundFlow.nSuccessHurtCount = mData.mSuccessHurtCount;
        msg.stFinishRhythmFloor.stRoundFlow.nSuccessHurtTotal = mData.mSuccessHurtTotal;
        msg.stFinishRhythmFloor.stRoundFlow.nMaxHurt = mData.mMaxHurt;
        msg.stFinishRhythmFloor.stRoundFlow.nMinHurt = mData.mMinHurt;
        msg.stFinishRhythmFloor.stRoundFlow.nAllHealthCount = mData.mAllHealthCount;
        msg.stFinishRhythmFloor.stRoundFlow.nSuccessHealthCount = mData.mSuccessHealthCount;
        msg.stFinishRhythmFloor.stRoundFlow.nSuccessHealthTotal = mData.mSuccessHealthTotal;
        msg.stFinishRhythmFloor.stRoundFlow.chMaxHealth = (sbyte)mData.mMaxHealth;
        msg.stFinishRhythmFloor.stRoundFlow.chMinHealth = (sbyte)mData.mMinHealth;
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime0 = mData.mCountTime[0];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime1 = mData.mCountTime[1];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime2 = mData.mCountTime[2];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime3 = mData.mCountTime[3];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime4 = mData.mCountTime[4];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime5 = mData.mCountTime[5];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime6 = mData.mCountTime[6];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime7 = mData.mCountTime[7];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime8 = mData.mCountTime[8];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime9 = mData.mCountTime[9];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime10 = mData.mCountTime[10];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime11 = mData.mCountTime[11];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime12 = mData.mCountTime[12];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime13 = mData.mCountTime[13];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime14 = mData.mCountTime[14];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime15 = mData.mCountTime[15];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime16 = mData.mCountTime[16];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime17 = mData.mCountTime[17];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime18 = mData.mCountTime[18];
        msg.stFinishRhythmFloor.stRoundFlow.nCountTime19 = mData.mCountTime[19];
    }

    public void Pause()
    {
        if (mData == null)
        {
            return;
        }
        // Stamps both clocks; a second Pause before Resume overwrites the first stamp.
        mPauseTime = GetEpochTime();
        mPauseTimeF = Time.realtimeSinceStartup;
    }

    public void Resume()
    {
        if (mData == null)
        {
            return;
        }
        int now = GetEpochTime();
        // The interval is in whole epoch seconds. A non-negative interval adds to mSecPauseTime1;
        // a negative one, which happens if the system clock moved backwards during the pause, adds
        // its magnitude to mSecPauseTime2.
        int interval = now - mPauseTime;
        if (interval >= 0)
        {
            mData.mSecPauseTime1 += (short)interval;
        }
        else
        {
            mData.mSecPauseTime2 += (short)(-interval);
        }
        // Pause position in milliseconds since BeginRhythm on the realtime clock, e.g. start at
        // 5.0 s and pause at 65.25 s gives 60250.
        mData.mPauseTimeDetail.Add((int)((mPauseTimeF - mGameStartTime) * 1000));
        // Pause length in milliseconds on the realtime clock, clamped at 0; resuming at 68.75 s
        // after that pause gives 3500.
        mData.mPauseTimeIntervalDetail.Add((int)Mathf.Max(0, (Time.realtimeSinceStartup - mPauseTimeF) * 1000));
    }

    private int GetEpochTime()
    {
        // Seconds since the Unix epoch, truncated to int.
        return (int)(DateTime.UtcNow - (new DateTime(1970, 1, 1))).TotalSeconds;
    }

    public void AddCountTime(float deltaTime)
    {
        if (mData == null)
        {
            return;
        }
        // Abs counts a negative delta by its magnitude, and the int cast truncates, so 0.0167 s
        // becomes 16 ms.
        int dt_ms = (int)Mathf.Abs(deltaTime * 1000);
        int idx = 0;
        // Buckets are 10 ms wide up to 100 ms (0 to 9), 25 ms wide up to 200 ms (10 to 13), 50 ms
        // wide up to 450 ms (14 to 18), and anything above 450 ms lands in 19. Upper bounds are
        // inclusive: 16 ms and 20 ms both give 1, 110 ms gives 10.
        if (dt_ms <= 10)
        {
            idx = 0;
        }
        else if (dt_ms <= 20)
        {
            idx = 1;
        }
        else if (dt_ms <= 30)
        {
            idx = 2;
        }
        else if (dt_ms <= 40)
        {
            idx = 3;
        }
        else if (dt_ms <= 50)
        {
            idx = 4;
        }
        else if (dt_ms <= 60)
        {
            idx = 5;
        }
        else if (dt_ms <= 70)
        {
            idx = 6;
        }
        else if (dt_ms <= 80)
        {
            idx = 7;
        }
        else if (dt_ms <= 90)
        {
            idx = 8;
        }
        else if (dt_ms <= 100)
        {
            idx = 9;
        }
        else if (dt_ms <= 125)
        {
            idx = 10;
        }
        else if (dt_ms <= 150)
        {
            idx = 11;
        }
        else if (dt_ms <= 175)
        {
            idx = 12;
        }
        else if (dt_ms <= 200)
        {
            idx = 13;
        }
        else if (dt_ms <= 250)
        {
            idx = 14;
        }
        else if (dt_ms <= 300)
        {
            idx = 15;
        }
        else if (dt_ms <= 350)
        {
            idx = 16;
        }
        else if (dt_ms <= 400)
        {
            idx = 17;
        }
        else if (dt_ms <= 450)
        {
            idx = 18;
        }
        else
        {
            idx = 19;
        }
        // Each call increments exactly one bucket, so the buckets together count the calls since
        // BeginRhythm.
        mData.mCountTime[idx]++;
    }

    public void AddLive(int hp, int delta)
    {
        if (mData == null)
        {
            return;
        }
        // Start HP is taken from the hp passed with the first negative delta; heals before that do
        // not set it.
        if (mData.mAllHurtCount <= 0 && delta < 0)
        {
            mData.mStartHealthPoint = (short)hp;
        }
        // A delta of zero takes the healing branch.
        if (delta < 0)
        {
            mData.mAllHurtCount++;
            // A hurt counts as successful only while hp is positive, and the credited amount is
            // capped at hp: hp 300 with delta -500 adds 300.
            if (hp > 0)
            {
                mData.mSuccessHurtCount++;
                mData.mSuccessHurtTotal += (short)Mathf.Min(hp, -delta);
            }
            // The extremes use the full amount, not the capped one.
            mData.mMaxHurt = (short)Mathf.Max(mData.mMaxHurt, -delta);
            mData.mMinHurt = (short)Mathf.Min(mData.mMinHurt, -delta);
        }
        else
        {
            mData.mAllHealthCount++;
            // Healing is capped against 10000: hp 9800 with delta 500 adds 200, and hp at or above
            // 10000 credits nothing.
            if (hp < 10000)
            {
                mData.mSuccessHealthCount++;
                mData.mSuccessHealthTotal += (short)Mathf.Min(10000 - hp, delta);
            }
            mData.mMaxHealth = (short)Mathf.Max(mData.mMaxHealth, delta);
            mData.mMinHealth = (short)Mathf.Min(mData.mMinHealth, delta);
        }
    }

    public void AddCombo(int combo)
    {
        if (mData == null)
        {
            return;
        }
        // The combo passed on the first call becomes the initial combo.
        if (mData.mComboTotal <= 0)
        {
            mData.mInitialCombo = (short)combo;
        }
        mData.mComboTotal++;
        // combo + 1 is compared, so a call with combo 4 makes the recorded maximum at least 5.
        mData.mMaxCombo = (short)Mathf.Max(combo + 1, mData.mMaxCombo);
    }

    public void LoseCombo(int combo)
    {
    }

    public void AddScore(int score, int scoreAdd)
    {
        if (mData == null)
        {
            return;
        }
        // Non-positive gains are ignored entirely; they affect neither the count nor the extremes.
        if (scoreAdd <= 0)
        {
            return;
        }
        // The first positive gain records the score it was added to.
        if (mData.mScoreAddCount <= 0)
        {
            mData.mIntialScore = score;
        }
        mData.mScoreAddCount++;
        mData.mScoreAddMax = (short)Mathf.Max(mData.mScoreAddMax, scoreAdd);
        mData.mScoreAddMin = (short)Mathf.Min(mData.mScoreAddMin, scoreAdd);
        // Every tenth gain samples the resulting total, e.g. score 900 plus a gain of 100 on the
        // 10th call appends 1000, and the next sample comes on the 20th.
        if (mData.mScoreAddCount % 10 == 0)
        {
            mData.mScoreAddDetail.Add(score + scoreAdd);
        }
    }

    /// <summary>
    /// AddShortCnt feeds mUserClickCount1 and AddLongCnt feeds mUserClickCount2, and both are sent
    /// unchanged at round end.
    /// </summary>
    public void AddShortCnt()
    {
        if (mData == null)
        {
            return;
        }
        mData.mUserClickCount1++;
    }

    public void AddLongCnt()
    {
        if (mData == null)
        {
            return;
        }
        mData.mUserClickCount2++;
    }
}
