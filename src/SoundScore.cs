/*
 * Scores a pitch-matching performance note by note. CanEvaluate splits the current note into tick
 * windows so a held note is judged once per window, and Jude and GetRotation compare a pitch with
 * that note. GetEvaluat maps a numeric score to a Vote, updating the tallies, the running combo
 * and the combo effect on CSoundGamingCore, and CalSkillScore adds combo and teacher bonuses. Four
 * TeacherCondition objects, rebuilt by SetTeacherCondition, track per-teacher goals fed through
 * SetTeacherNote; the list stays empty until Clear or the AllNote setter runs. SetQuarter must
 * receive a nonzero value before any note is judged.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundScore
{
    public enum ScorePhase
    {
        One = 1,
        Two,
        Three,
        Four,
        Five        
    }

    const int nAmazingScore = 430;
    const int nPerfectScore = 351;
    const int nGreatScore = 177;
    const int nMissScroe = 0;

    /// <summary>
    /// Ticks per quarter note; while it is zero, CanEvaluate returns false.
    /// </summary>
    int m_Quarter = 0;
    ScorePhase m_CurPhase = ScorePhase.One;
    /// <summary>
    /// The note whose windows sit in m_ComboList; a different note reference triggers a rebuild.
    /// </summary>
    MidiNote m_CurNote = null;
    
    List<Combo> m_ComboList = new List<Combo>();
    int curIndexCombo = 0;
    
    /// <summary>
    /// One judging window in ticks, with an inclusive start and an exclusive end; bJudge marks the
    /// window as already used.
    /// </summary>
    class Combo //连击
    {
        public int StartTime;
        public int EndTime;
        public bool bJudge;
    }



    /// <summary>
    /// The best combo run seen so far; m_MaxCombo below is the current unbroken run, reset to zero
    /// on each Miss.
    /// </summary>
    TssSdtInt m_HighMaxCombo = 0;
    TssSdtInt m_MaxCombo = 0;
    TssSdtInt m_TotalAmazing = 0;
    TssSdtInt m_TotalPrefect = 0;
    TssSdtInt m_TotalGreat = 0;    
    TssSdtInt m_TotalMiss = 0;
    TssSdtInt m_AllNote = 0;
    /// <summary>
    /// Votes stored as ints in the order AddNoteVote received them; Clear empties the list.
    /// </summary>
    List<int> m_NoteVoteList = new List<int>();


    TssSdtInt m_AllCombo = 0;
   public TssSdtInt m_nSkillSocre = 0;
   public int m_nTeacherNum = 0;
   float m_fCharmvalue = 0f;



   List<TeacherCondition> m_ConditonList = new List<TeacherCondition>();

    public SoundScore() { }

    public void SetQuarter(int quarter)
    {
        m_Quarter = quarter;
    }

    /// <summary>
    /// Returns true at most once per window, because a window is marked used when curPlayTick first
    /// enters it. Example with quarter 480 and a 1200-tick note starting at S: durTick is 120 and
    /// offsets 120 to 840 are skipped, giving windows [S, S+960), [S+960, S+1080) and [S+1080,
    /// end), so the note can be judged three times.
    /// </summary>
    public bool CanEvaluate(MidiNote note, int curPlayTick)
    {

        if (m_Quarter == 0)
        {
            return false;
        }

        bool retEvaluate = false;

        //音符变化时，重建连击时间段
        if (m_CurNote != note)
        {
            m_ComboList.Clear();
            curIndexCombo = 0;
           
            m_CurNote = note;
            int durTick = m_Quarter / 4;
            // Notes for which this rounds to zero get a single window covering the whole note.
            if( Mathf.RoundToInt( m_CurNote.Duration / ( m_Quarter * 2 ) ) != 0 )
            {
                int addTick = Mathf.RoundToInt(m_Quarter / 4);
                for (int durs = 0; durs < m_CurNote.Duration;durs += durTick)
                {
                    // After the first window, offsets below two quarters are skipped because that
                    // first window already spans them.
                    if (durs >= durTick && durs < m_Quarter * 2 )
                        continue;

                    Combo tmpCombo = new Combo();

                    if (durs >= 0 && durs < durTick)
                    {
                        tmpCombo.StartTime = m_CurNote.StartTime;
                        tmpCombo.EndTime = m_CurNote.StartTime + m_Quarter*2;
                    }
                    else
                    {
                        tmpCombo.StartTime = m_CurNote.StartTime + durs;
                        // The final slice runs to the note's EndTime instead of a fixed quarter/4
                        // length.
                        if (durs + (m_Quarter / 4) < m_CurNote.Duration)
                            tmpCombo.EndTime = m_CurNote.StartTime + durs + addTick;
                        else
                            tmpCombo.EndTime = m_CurNote.EndTime;
                    }

                    tmpCombo.bJudge = false;

                    m_ComboList.Add(tmpCombo);
                }
            }
            else
            {
                Combo tmpCombo = new Combo();

                tmpCombo.StartTime = m_CurNote.StartTime;
                tmpCombo.EndTime = m_CurNote.EndTime;
                tmpCombo.bJudge = false;

                m_ComboList.Add(tmpCombo);
            }
                

        }

        for (int i = 0; i < m_ComboList.Count; i++)
        {
            if (curPlayTick >= m_ComboList[i].StartTime && curPlayTick < m_ComboList[i].EndTime && m_ComboList[i].bJudge == false )
            {
                m_ComboList[i].bJudge = true;
                retEvaluate = true;
            }
        }
       
        return retEvaluate;
    }

    //计算单个音符的得分
    public int NoteScore(Vote etype)
    {
        // Any vote other than the four listed scores zero, like Miss.
        int score = 0;

        switch (etype)
        {
            case Vote.Amazing:
                score = nAmazingScore;
                break;
            case Vote.Prefect:
                score = nPerfectScore;
                break;
            case Vote.Great:
                score = nGreatScore;
                break;
            case Vote.Miss:
                score = nMissScroe;
                break;
            default:
                score = nMissScroe;
                break;
        }

        return score;
    }

    /// <summary>
    /// Unlike Jude, this stores the result so GetCurPhase returns it.
    /// </summary>
    public ScorePhase JudeScore(int Pitch)
    {
        ScorePhase tmpPhase = Jude(Pitch);
        m_CurPhase = tmpPhase;

        return tmpPhase;
    }



    /// <summary>
    /// Compares pitch classes (value mod 12), wrapped to the nearer side so the distance is 0 to 6:
    /// 0–1 gives Five, 2 gives Four, 3 gives Three, 4 gives Two, and 5–6 give One. Example: note 60
    /// and pitch 71 give classes 0 and 11; 11 shifts to -1, the distance is 1, and the result is
    /// Five. Pitch -1 or no current note gives One.
    /// </summary>
    public ScorePhase Jude(int Pitch)
    {
        ScorePhase eScorePhase = ScorePhase.One;

        if (Pitch == -1)
        {
            return eScorePhase;
        }

        if (m_CurNote != null)
        {
            int curNote = m_CurNote.Number % 12;
            int Piche = Pitch % 12;
            if (Piche - curNote > 6) Piche -= 12;
            else if (curNote - Piche > 6) Piche += 12;
            if (Mathf.Abs(curNote - Piche) <= 1)
            {
                eScorePhase = ScorePhase.Five;
            }
            else if (Mathf.Abs(curNote - Piche) <= 2)
            {
                eScorePhase = ScorePhase.Four;
            }
            else if (Mathf.Abs(curNote - Piche) <= 3)
            {
                eScorePhase = ScorePhase.Three;
            }
            else if (Mathf.Abs(curNote - Piche) <= 4)
            {
                eScorePhase = ScorePhase.Two;
            }
        }

        return eScorePhase;
    }

    /// <summary>
    /// Uses the raw pitch difference, not pitch classes, and the sign is negative when Pitch is
    /// below the note. Example: note 60 and pitch 55 differ by 5, giving -10. Differences above 8
    /// fall back to 0.
    /// </summary>
    public float GetRotation(int Pitch)
    {
        float fRotaiton = 0f;
        if (m_CurNote != null)
        {

            if (Mathf.Abs(m_CurNote.Number - Pitch) <= 2)
            {
                fRotaiton = 0f;
            }
            else if (Mathf.Abs(m_CurNote.Number - Pitch) <= 4)
            {
                if (m_CurNote.Number > Pitch)
                {
                    fRotaiton = -5f;
                }
                else
                {
                    fRotaiton = 5f;
                }
            }
            else if (Mathf.Abs(m_CurNote.Number - Pitch) <= 6)
            {
                if (m_CurNote.Number > Pitch)
                {
                    fRotaiton = -10f;
                }
                else
                {
                    fRotaiton = 10f;
                }
            }
            else if (Mathf.Abs(m_CurNote.Number - Pitch) <= 8)
            {
                if (m_CurNote.Number > Pitch)
                {
                    fRotaiton = -15f;
                }
                else
                {
                    fRotaiton = 15f;
                }
            }
        }
        
        return fRotaiton;
    }

    public ScorePhase GetCurPhase()
    {
        return m_CurPhase;
    }

    public void Clear()
    {
        // Clearing the note forces CanEvaluate to rebuild windows for the next note.
        m_CurNote = null;
        CSoundGamingCore soundGamedata = CGameRoot.GetGameSystem<CSoundGamingCore>();
        soundGamedata.SetComboEffect( -1 );//初始化连击特效的显示

        m_TotalAmazing = 0;
        m_TotalPrefect = 0;
        m_TotalGreat = 0;
        m_TotalMiss = 0;

        m_HighMaxCombo = 0;
        m_MaxCombo = 0;
        m_AllCombo = 0;
        m_AllNote = 0;

        m_nTeacherNum = 0;

        m_nSkillSocre = 0;

        m_NoteVoteList.Clear();

        // Runs with m_AllNote just zeroed, so every teacher target is zero until the AllNote
        // setter rebuilds the list. m_Quarter, m_fCharmvalue and m_CurPhase keep their values
        // through Clear.
        SetTeacherCondition();

    }

    /// <summary>
    /// Write-only; each assignment rebuilds the teacher conditions and discards their progress.
    /// </summary>
    public int AllNote
    {
        set {
            m_AllNote = value;
            SetTeacherCondition();
        }
    }

    public int AllCombo
    {
        set { m_AllCombo = value; }
    }

   	/// <summary>
   	/// The assigned value is ignored: each assignment adds one teacher, up to four.
   	/// </summary>
   	public int TeacherNum
    {
        set
        {
            if (m_nTeacherNum < 4)
            {
                m_nTeacherNum += 1;
            }
        }
        get { return m_nTeacherNum; }
    }

    public void AddNoteVote(Vote eNote)
    {
        m_NoteVoteList.Add((int)eNote);
    }

    public List<int> NoteVoteList
    {
        get { return m_NoteVoteList; }
    }
    /// <summary>
    /// Thresholds: 70 and up is Amazing, 40 is Prefect, 4 is Great, and below 4 is Miss. A Miss
    /// saves the current run into m_HighMaxCombo if it is longer, then resets the run. Any other
    /// vote extends the run, and at runs of 5, 10 and 15 the combo effect index becomes 0, 1 and 2;
    /// longer runs change nothing further.
    /// </summary>
    public Vote GetEvaluat(int curScore)
    {
        Vote voteRet = Vote.Miss;
        if (curScore >= 70)
        {
            voteRet = Vote.Amazing;
            m_TotalAmazing += 1;
        }
        else if (curScore >= 40)
        {
            voteRet = Vote.Prefect;
            m_TotalPrefect += 1;
        }
        else if (curScore >= 4)
        {
            voteRet = Vote.Great;
            m_TotalGreat += 1;
        }
        else
        {
            m_TotalMiss += 1;
        }

        CSoundGamingCore soundGamedata = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (voteRet == Vote.Miss)
        {
            if (m_MaxCombo > m_HighMaxCombo)
            {
                m_HighMaxCombo = m_MaxCombo;
            }
            m_MaxCombo = 0;

            soundGamedata.SetComboEffect(-1);
        }
        else
        {

            m_MaxCombo += 1;

            //连击加倍特效判断
            int tmpComboIndex = 0;
            if (m_MaxCombo == 5 || m_MaxCombo == 10 || m_MaxCombo == 15)
            {
                tmpComboIndex = Mathf.RoundToInt(m_MaxCombo / 5) - 1;
                soundGamedata.SetComboEffect(tmpComboIndex);
            }

        }

        return voteRet;
    }

    public int GetVoteCount(Vote vote)
    {
        switch (vote)
        {
            case Vote.Amazing:
                return m_TotalAmazing;
            case Vote.Prefect:
                return m_TotalPrefect;
            case Vote.Great:
                return m_TotalGreat;
            case Vote.Miss:
                return m_TotalMiss;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Returns the current unbroken run, not the best one.
    /// </summary>
    public int GetMaxCombo()
    {
        return m_MaxCombo;
    }

    /// <summary>
    /// Divides by the score of every note being Amazing plus 5%; for example, 100 notes give 100 ×
    /// 430 × 1.05 = 45150.
    /// </summary>
    public float GetScoreEval()
    {
        float fTpmScore = m_AllNote * NoteScore(Vote.Amazing) * 1.05f;

        return m_nSkillSocre / fTpmScore;
    }

    public int CalSkillScore//最高星计算
    {
        get { return m_nSkillSocre; }
        // The assigned value is the base score. curMiss counts non-miss votes, and once it reaches
        // m_AllCombo the bonus is 5%. Otherwise the best run as a percentage of m_AllCombo gives
        // 3% from 60 and 1% from 30. With m_AllCombo zero, the first branch is always taken, so
        // the division never sees zero. Example: base 10000, m_AllCombo 100 and a best run of 65
        // give 10300.
        set
        {

            int curscore = value;
            int curMiss = m_TotalAmazing + m_TotalPrefect + m_TotalGreat;
            int Itemp = 0;

            int nComboPercentBonus = 0;//max combo percent bonus
            if (curMiss >= m_AllCombo)//无miss的情况下获得全分
            {
                nComboPercentBonus = 5;
            }
            else
            {
                if (m_MaxCombo > m_HighMaxCombo) m_HighMaxCombo = m_MaxCombo;
                Itemp = m_HighMaxCombo * 100 / m_AllCombo;
                if (Itemp >= 60)
                {
                    nComboPercentBonus = 3;//3%
                }
                else if (Itemp >= 30)
                {
                    nComboPercentBonus = 1;//1%
                }
            }
            int nScore = curscore * (100 + nComboPercentBonus) / 100;

            CGamingAttrSys gameAttr = CGameRoot.GetGameSystem<CGamingAttrSys>();
            // Each teacher adds 2.5% of the base score plus TeacherTurnAddScore; two teachers on a
            // base of 10000 add 500 plus twice that attribute.
            int teacherbonus = (m_nTeacherNum * curscore) * 25 / 1000 + m_nTeacherNum * gameAttr.TeacherTurnAddScore;//老师加分

            m_nSkillSocre = nScore + teacherbonus;
        }

    }

    /// <summary>
    /// Adds one condition per phase, from OneTeacher to FourTeacher in order; later methods read
    /// entries back by (int)phase or by index 0 to 3.
    /// </summary>
    public void SetTeacherCondition()
    {
        m_ConditonList.Clear();
        for (TeacherPhase tmpPhase = TeacherPhase.OneTeacher; tmpPhase <= TeacherPhase.FourTeacher; tmpPhase++ )
        {
            TeacherCondition tmpCondion = new TeacherCondition();
            tmpCondion.InitTeacherPara(tmpPhase, m_AllNote, NoteScore(Vote.Amazing));
            m_ConditonList.Add(tmpCondion);
        }

     }
    /// <summary>
    /// Each teacher receives the vote with its own score and the current charm factor; teachers
    /// already past TEACHERBACK ignore it.
    /// </summary>
    public void SetTeacherNote(Vote eNote)
    {
        for (TeacherPhase tmpPhase = TeacherPhase.OneTeacher; tmpPhase <= TeacherPhase.FourTeacher; tmpPhase++)
        {
            TeacherCondition tmpCondion = m_ConditonList[(int)tmpPhase];
            tmpCondion.SetTeacherNote( eNote,NoteScore(eNote), m_fCharmvalue);
        }
    }

    public float TeacherPercent(TeacherPhase ePhase)
    {
        return m_ConditonList[(int)ePhase].TeacherPecent();
    }

    public TeacherTurn GetTeacherTurnStatus(TeacherPhase ePhase)
    {
         return m_ConditonList[(int)ePhase].TeacherTurnStatus;
    }

    public void SetTeacherTurnStatus(TeacherPhase ePhase, TeacherTurn eTurn)
    {
            m_ConditonList[(int)ePhase].TeacherTurnStatus = eTurn;
    }

    public bool[] GetTeacherShowIndex()
    {
        bool[] blnShow = new bool[4];
        for (int i = 0;i < 4;++i )
        {
           blnShow[i] = m_ConditonList[i].TeacherTurnStatus == TeacherTurn.TEACHERFRONT;
        }       

        return blnShow;
    }

    public int GetTeacherShowInfo()
    {
        int eShowInfo = 0;
        for (int i = 0; i < 4; ++i )
        {
            if (m_ConditonList[i].TeacherTurnStatus == TeacherTurn.TEACHERFRONT)
            {
                // Bit i is set for teacher i in TEACHERFRONT, so teachers 0 and 2 in front give 5.
                eShowInfo = (int)(eShowInfo | (1 << (i%32)));
            }
        }

        return eShowInfo;
    }


    public class TeacherCondition
    {
        int ConScore;//达标分数
        int CurScore;//当前得分
        TeacherTurn m_eTurn;//状态
        TeacherPhase m_ePhase;
        public TeacherTurn TeacherTurnStatus
        {
            get
            {
                return m_eTurn;
            }
            set
            {
                m_eTurn = value;
            }
        }

        /// <summary>
        /// Targets for n notes at Amazing score s: phase one needs 60% of n·s in summed note
        /// scores, phase two 30% of n in non-miss notes, phase three 6% of n·s in charm-scaled
        /// scores, and phase four 40% of n in Prefect or Amazing votes. For 100 notes these are
        /// 25800, 30, 2580 and 40.
        /// </summary>
        public void InitTeacherPara( TeacherPhase ePhase, int nNotenum, int nNoteScore)
        {
            m_ePhase = ePhase;
            CurScore = 0;
            m_eTurn = TeacherTurn.TEACHERBACK;
            switch (ePhase)
            {
                case TeacherPhase.OneTeacher:
                    ConScore = (int)(nNotenum * nNoteScore *60/ 100);
                    break;
                case TeacherPhase.TwoTeacher:
                    ConScore = (int)(nNotenum * 30  / 100);
                    break;
                case TeacherPhase.ThreeTeacher:
                    ConScore = (int)(nNotenum * nNoteScore * 6 / 100);
                    break;
                case TeacherPhase.FourTeacher:
                    ConScore = (int)(nNotenum * 40 / 100);
                    break;
                default:
                    ConScore = 0;
                    break;
            }
        }
            
            public float TeacherPecent()
            {
                float Result = 0.0f;
                // A zero target counts as reached, which also keeps the division from being 0/0.
                if (CurScore >= ConScore || m_eTurn > TeacherTurn.TEACHERBACK )
                {
                    Result = 1.0f;
                }
                else
                {
                    Result = ((float)CurScore) / ((float)ConScore);
                }

                return Result; 
            }

            public void SetTeacherNote(Vote eNote, int nNoteScore, float fCharmvalue)
            {
                // Progress freezes once the state has moved past TEACHERBACK.
                if (m_eTurn > TeacherTurn.TEACHERBACK)
                    return;

                switch (m_ePhase)
                {
                    case TeacherPhase.OneTeacher:
                        CurScore += nNoteScore;
                        break;
                    case TeacherPhase.TwoTeacher:
                        if (eNote != Vote.Miss)
                        {
                           CurScore += 1;
                        }
                        break;
                    case TeacherPhase.ThreeTeacher:
                        // Fractional parts are truncated per note; until SetCharm runs, the factor
                        // is 0 and this teacher gains nothing.
                        CurScore += (int)((float)nNoteScore * fCharmvalue);
                        break;
                    case TeacherPhase.FourTeacher:
                        if (eNote == Vote.Prefect || eNote == Vote.Amazing)
                        {
                            CurScore += 1;
                        }
                        break;
                    default:
                        CurScore = 0;
                        break;
                }
                // Reaching the target switches to TEACHERRTURN and clamps the score, so
                // TeacherPecent reports exactly 1.
                if (CurScore >= ConScore)
                {
                    m_eTurn = TeacherTurn.TEACHERRTURN;
                    CurScore = ConScore;
                }
            }
    }


    /// <summary>
    /// Charm maps to (charm × 0.1 + 10) / (charm × 0.1 + 2500): charm 0 gives 0.004 and charm 1000
    /// gives 110 / 2600, about 0.042. The factor rises toward 1 as charm grows.
    /// </summary>
    public void SetCharm(float fCharm)
    {
       m_fCharmvalue = fCharm  * 0.1f + 10f;
       m_fCharmvalue /= (fCharm*0.1f + 2500f);
    }


}
