/*
 * Applies per-session attribute bonuses during rhythm play: a limited number of misses are raised
 * to Great, a limited number of Greats to Prefect, and every combo that is a multiple of a set
 * step adds extra score. SetData and SetSoundData load the limits, SysEnter zeroes the accumulated
 * extra score, and SysLeave clears the limits while leaving ExtraScore readable.
 */
using UnityEngine;

public class CGamingAttrSys : CGameSystem
{
    /// <summary>
    /// Remaining upgrades; each successful conversion consumes one.
    /// </summary>
    private int mMissToGreatCnt = 0;
    private int mGreatToPerfectCnt = 0;
    private uint mExtraScore;
    private int mAddExtraScoreCombo;
    private uint mComboAddExtraScore;
    private int mTeacherTurnAddScore;
    
    public uint ExtraScore
    {
        get
        {
            return this.mExtraScore;
        }
    }

    public void SetData(ushort miss2Great, ushort great2Perfect, ushort addExtraScoreCombo, uint comboAddExtraScore)
    {
        this.mMissToGreatCnt = miss2Great;
        this.mGreatToPerfectCnt = great2Perfect;
        this.mAddExtraScoreCombo = addExtraScoreCombo;
        this.mComboAddExtraScore = comboAddExtraScore;
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.RhythmPlay, string.Format("GamingAttrSys SetData: {0} {1} {2} {3}", miss2Great, great2Perfect, addExtraScoreCombo, comboAddExtraScore));
    }

    public int TeacherTurnAddScore
    {
        get
        {
            return this.mTeacherTurnAddScore;
        }
    }

    public void SetSoundData(int teacherTurnAddScore)
    {
        this.mTeacherTurnAddScore = teacherTurnAddScore;
    }

    public override bool SysEnter()
    {
        this.mExtraScore = 0;
        return false;
    }
    
    public override void SysLeave()
    {
        this.mMissToGreatCnt = 0;
        this.mGreatToPerfectCnt = 0;
        this.mAddExtraScoreCombo = 0;
        this.mComboAddExtraScore = 0;
        this.mTeacherTurnAddScore = 0;
    }

    /// <summary>
    /// The checks run in sequence, so with both counters above 0 a Miss becomes Prefect in one call
    /// and uses one of each. Example: with counters 1 and 1, a Miss ends as Prefect and both reach
    /// 0.
    /// </summary>
    public void HiteResultModify(ref ERhyHitResult hitResult)
    {
        if (hitResult == ERhyHitResult.Miss
            && this.mMissToGreatCnt > 0)
        {
            hitResult = ERhyHitResult.Great;
            this.mMissToGreatCnt--;
        }
        if (hitResult == ERhyHitResult.Great
            && this.mGreatToPerfectCnt > 0)
        {
            hitResult = ERhyHitResult.Prefect;
            this.mGreatToPerfectCnt--;
        }
    }

    /// <summary>
    /// Same rules for the other hit-result type, sharing the same counters.
    /// </summary>
    public void HiteResultModify(ref EPaPaHitResult hitResult)
    {
        if (hitResult == EPaPaHitResult.Miss
            && this.mMissToGreatCnt > 0)
        {
            hitResult = EPaPaHitResult.Great;
            this.mMissToGreatCnt--;
        }
        if (hitResult == EPaPaHitResult.Great
            && this.mGreatToPerfectCnt > 0)
        {
            hitResult = EPaPaHitResult.Prefect;
            this.mGreatToPerfectCnt--;
        }
    }

    /// <summary>
    /// Adds mComboAddExtraScore whenever combo is a multiple of mAddExtraScoreCombo; with a step of
    /// 50, combos 50 and 100 add score and 75 does not. A step of 0 or less disables it and avoids
    /// a modulo by zero.
    /// </summary>
    public void AddCombo(int combo)
    {
        if (this.mAddExtraScoreCombo <= 0)
        {
            return;
        }
        if (combo % this.mAddExtraScoreCombo == 0)
        {
            this.mExtraScore += this.mComboAddExtraScore;
        }
    }
}
