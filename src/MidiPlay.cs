/*
 * Runs a singing-game mode. LoadMidi turns track 0 of a MIDI file into a time-ordered list of note
 * symbols, and MidiMatchingLrc attaches lyric units to those symbols. Each frame, ProcessUI
 * scrolls pooled note meshes, picks the symbol under the judge line and drives the lip, mouth and
 * karaoke animations. ProcessJudge then places the microphone pitch marker and scores against that
 * symbol. ProcessJudge and ProcessTeacherModeJudge read m_curSymbol and m_bInSymbol, so ProcessUI
 * must run before them in the same frame. Times are seconds after m_beginTime, and ticks become
 * seconds through the tempo segments built in SetTimeSign.
 */
using UnityEngine;
using System.Collections.Generic;


public class MidiPlay {

    /// <summary>
    /// Y position of the lowest pitch row, copied from the sprite manager.
    /// </summary>
    public float minheight;
	/// <summary>
	/// Vertical pixels per semitone row, computed in LoadMidi from the spectra height and the
	/// padded pitch range.
	/// </summary>
	public float midiinterval;
	/// <summary>
	/// X position of the judge line; symbol positions are offset by it.
	/// </summary>
	public float midideviation;
	/// <summary>
	/// Pixels per second of song time, used for all horizontal scrolling and note widths.
	/// </summary>
	public float timeToPos;

    /// <summary>
    /// Found by the name "SceneCfg" in LoadMidi when not assigned; m_Mcscript is read from it.
    /// </summary>
    public GameObject m_scenecfg = null;

	// for process
	class TimeSign{
		public int ntempo;
		public float fbegintime;
		public float fendtime;
		public int nbegintick;
		public int nendtick;
	}

	/// <summary>
	/// One playable note. startTime and endTime are seconds from song start, nDurwidth is its drawn
	/// width in pixels, nNoteCnt is filled from the lyric lines, and bPlaylips makes the lip
	/// animation fire only once per note.
	/// </summary>
	public class Symbol{
		public MidiNote note;
		public float startTime;
		public float endTime;
		public int musical;

		public SpriteNote noteSprite;
		public string Lryic;
		public bool bEnglish;
		public bool bLegato;
		public bool bEnd;//最后一个音符(一句词的结尾)
		public int nNoteCnt;
		public bool bPlaylips;
		public float fDurtime;
		public int nDurwidth;
		public float fPerTickTime;
		public bool bRap;
	};

	/// <summary>
	/// Tempo values are microseconds per quarter note, so dividing by this yields seconds.
	/// </summary>
	private const float microsecond = 1000000;
	private const int cMaxTotalCount = 5;					// 5次音高不在高亮范围，自动飞回去

	private AudioMicrophone m_microphoneInput;
	private UISprite m_InputSign;
	private MidiSpriteMgrUICtrl m_MidiSpriteMgr;
	private TeacherUICtrl m_TeacherUICtrl;
	/// <summary>
	/// Holds one entry per track 0 note, in file order; most methods index it directly.
	/// </summary>
	public List<Symbol> m_SymbolList = new List<Symbol>();
	private List<TimeSign> m_TimeSignList = new List<TimeSign>();
	/// <summary>
	/// Sung phrases separated by long rests, built by CalMicroInterval and walked by ProcessUI to
	/// open and close the mouth.
	/// </summary>
	private List<TimeMicro> m_TimeMicroList = new List<TimeMicro>();

	private MidiFile m_MidiFile;
	/// <summary>
	/// Microseconds per tick at the file's main tempo; only GetMidiNote uses it.
	/// </summary>
	private float perTickTime = 0f;
	
	/// <summary>
	/// Absolute time at which the song starts; every per-frame time is made relative to it.
	/// </summary>
	private float m_beginTime;
	private float m_totalTime = 0;

	/// <summary>
	/// Symbol under the judge line, chosen by ProcessUI and scored by ProcessJudge.
	/// </summary>
	private Symbol m_curSymbol = null;
	/// <summary>
	/// m_CurScore and m_CurNoteCnt add up scoring only within the current lyric line and are reset
	/// at its end; m_TotalScore covers the whole song.
	/// </summary>
	private TssSdtInt m_CurScore = 0;
	private TssSdtInt m_CurNoteCnt = 0;
	private TssSdtInt m_TotalScore = 0;
	private int m_nOldPitch = -1;
	
	/// <summary>
	/// Displayed pitch range, possibly widened by 6 semitones on each side in LoadMidi.
	/// </summary>
	public int m_MidiHigh;
	public int m_MidiLow;
	public SoundScore  m_SoundScore;
	
	private int m_Quarter;
	private int m_Tempo;

	private int m_nOldToneDist = 0;
	private float m_fLastYPos = 0;
	private int m_nLastdir = 0;

	/// <summary>
	/// Right edge of the UI root; notes starting beyond it are off screen.
	/// </summary>
	private float m_fRootWidth = 0;
	/// <summary>
	/// Cursor into m_SymbolList used by GetLyricInfo; each call moves it past one lyric line.
	/// </summary>
	private int m_KaraokeIndex = 0;
	/// <summary>
	/// Number of count-in dots GetLyricInfo puts before the first lyric.
	/// </summary>
	private int nBeginCount = 4;
	
	//是否显示歌词
	private bool bShowKaraoke = false;
	private KaraokeUICtrl m_KaraokeUICtrl;
	
	//人物动作脚本，包含说话，眨眼等
	private Mc_ctrl m_Mcscript;

	/// <summary>
	/// Hold counter for the pitch marker. It rises by 2 while the sung pitch class is near the
	/// current note and falls by 1 every judged frame.
	/// </summary>
	private int m_nPitchCount;
	private int m_nLastPitch;
	private int m_nLastDist = 0;

	/// <summary>
	/// Set to the spectra height, so it is expressed in pixels per second when scaled by frame
	/// time.
	/// </summary>
	private float m_fNoteVerticalVel = 0;

    //是否在某个音符上，有些情况下，某个音准是准的但是对应的高八度或者低八度的Symbol伯可能实不再Symbol的返回内部
    //为了修正这个，修改增加一个变量
    private bool m_bInSymbol = false;

	/// <summary>
	/// Set when the longest lyric line is over 20 characters; passed to the karaoke control.
	/// </summary>
	private bool m_bKalaOKCenter = false;
	
	//经过嘴巴闭合
	public enum MicroType{
        MicroType_Null = 0,
        MicroType_ReadyBegin,
        MicroType_Begin,
        MicroType_ReadyEnd,
        MicroType_End,
    }

	private MicroType m_eMicrotype = 0;//嘴巴闭合类型
	
	/// <summary>
	/// A phrase span in seconds. UpdateMicro moves etype from Null to Begin while inside the span
	/// and to End after it.
	/// </summary>
	public class TimeMicro{
		public float fbegintime;
		public float fendtime;
		public MicroType etype;
	}

	/// <summary>
	/// One pooled slot pairing a note mesh object with a lyric mesh object; noteindex is the mesh
	/// currently attached from MeshMakerMgr.
	/// </summary>
	public class MeshNote{
		public GameObject note;
		public int noteindex;
		public GameObject lyric;
		public MeshFilter meshlyric;
	}

	public List<Symbol> symbolList{
		get{
			return m_SymbolList;
		}
	}

	private MeshMakerMgr m_MeshNoteMgr = null;
	private LyricMesh m_MeshLyricMgr = null;
	private int m_MeshCacheCount = 3;//同时显示的个数
	/// <summary>
	/// Pool slots recycled as notes scroll past; m_MeshNoteIndex is the next mesh index not yet
	/// attached to any slot.
	/// </summary>
	public List<MeshNote> m_MeshNoteList = new List<MeshNote>();
	private int m_MeshNoteIndex = 0;

	private string m_SongName;
	public string SongName{
		get{
			return m_SongName;
		}
	}

	/// <summary>
	/// Must run first: creates the SoundScore that scoring, teacher and summary methods rely on.
	/// </summary>
	public void Initialse(AudioMicrophone microphoneInput){
		m_SoundScore = new SoundScore();
		m_microphoneInput = microphoneInput;
	}

	public int GetTotalScore(){
		return m_SoundScore.CalSkillScore;
	}
	
	/// <summary>
	/// Must come before LoadMidi, which returns false without the manager and uses the minheight,
	/// midideviation and timeToPos read here.
	/// </summary>
	public void SetMidiSpriteMgr(MidiSpriteMgrUICtrl midiMgr){
		m_MidiSpriteMgr = midiMgr;
		if(null != m_MidiSpriteMgr){
			m_InputSign = m_MidiSpriteMgr.InputSign;
			minheight = m_MidiSpriteMgr.MinHeight;
			
			midideviation = m_MidiSpriteMgr.MidiDeviation;
			timeToPos = m_MidiSpriteMgr.TimeToPos;

			m_KaraokeUICtrl = m_MidiSpriteMgr.m_KaraokeUICtrl;
			m_MeshNoteMgr = m_MidiSpriteMgr.m_MeshNoteObj.GetComponent<MeshMakerMgr>();
			m_MeshLyricMgr = m_MidiSpriteMgr.m_MeshLyricObj.GetComponent<LyricMesh>();
		}
	}
	
	public void SetTeacherUICtrl(TeacherUICtrl teacherCtrl)
	{
			m_TeacherUICtrl = teacherCtrl;
	}
	
	/// <summary>
	/// Per-frame display update, driven by absolute time and ignored before the song begins or more
	/// than 5 s after its total time.
	/// </summary>
	public void ProcessUI(float time){

		if(null == m_MidiSpriteMgr){
			return;
		}

		float fMidiTime = time;
		if(fMidiTime - m_beginTime - 5 > m_totalTime){
			return;
		}
		if(fMidiTime < m_beginTime){
			return;
		}

		// Each pooled slot either slides with its note while visible, or, once its end is more
		// than midideviation+50 px left of the origin, is given the next unused mesh and parked
		// off screen at x 10000. Example: timeToPos 100, mesh start 3 s, 2 s elapsed gives x 100.
		// Slots stay put once every mesh has been attached.
		for(int i=0; i<m_MeshCacheCount; i++){
			MeshNote meshNote = m_MeshNoteList[i];
			int noteidx = meshNote.noteindex;
			float startpos =  (m_MeshNoteMgr.mMeshInfoList[noteidx].mStartTime - (fMidiTime-m_beginTime)) * timeToPos;
			float endpos = (m_MeshNoteMgr.mMeshInfoList[noteidx].mEndTime - (fMidiTime-m_beginTime)) * timeToPos;

			if( endpos >= -(midideviation + 50) && startpos <= m_fRootWidth){
				Vector3 vPos = m_MeshNoteList[i].note.transform.localPosition;
				vPos.x = startpos;
				m_MeshNoteList[i].note.transform.localPosition = vPos;

				vPos = m_MeshNoteList[i].lyric.transform.localPosition;
				vPos.x = startpos + midideviation;
				m_MeshNoteList[i].lyric.transform.localPosition = vPos;
			}else if(endpos < -(midideviation + 50)){
				if(m_MeshNoteIndex >= m_MeshNoteMgr.MeshCount){
					continue;
				}
				m_MeshNoteList[i].noteindex = m_MeshNoteIndex;
				m_MeshNoteMgr.AttachMesh2GameObject(m_MeshNoteList[i].note, m_MeshNoteIndex);
				m_MeshNoteList[i].note.transform.localPosition = new Vector3(10000, -5, 0);
				MeshFilter lyric = m_MeshLyricMgr.AttachLyricMesh2GameObject(m_MeshNoteList[i].lyric, m_MeshNoteIndex);
				m_MeshNoteList[i].lyric.transform.localPosition = new Vector3(10000, -18, 0);
				m_MeshNoteList[i].meshlyric = lyric;
				m_MeshNoteList[i].lyric.SetActive(!bShowKaraoke);

				++m_MeshNoteIndex;
			}
		}

		// Symbols on screen may trigger lips. A symbol whose left edge has reached the judge line
		// and whose width still covers it becomes current. Example: midideviation 200, startPos
		// 150, nDurwidth 80 covers 150..230, so it is current. When none covers, the previous
		// symbol stays current but m_bInSymbol is false. A later symbol wins over an earlier one.
		m_bInSymbol = false;
		Symbol nowsymbol = m_curSymbol;
		for(int i=0; i<m_SymbolList.Count; i++){
			float startPos =  (m_SymbolList[i].startTime - (fMidiTime-m_beginTime)) * timeToPos + midideviation;
			float endPos = (m_SymbolList[i].endTime - (fMidiTime - m_beginTime)) * timeToPos + midideviation;
			float fheight = minheight + (m_SymbolList[i].musical - m_MidiLow)*midiinterval;

			if(endPos >= 0 && startPos <= m_fRootWidth){
				Playlips(m_SymbolList[i], fMidiTime - m_beginTime);
				
				if(startPos <= midideviation && startPos + m_SymbolList[i].nDurwidth >= midideviation){
					m_bInSymbol = true;
					nowsymbol = m_SymbolList[i];
				}
			}
		}

		if(nowsymbol != m_curSymbol){
			m_curSymbol = nowsymbol;
		}
		
		// When the karaoke control reports a finished line, the next line is fetched, which
		// advances m_KaraokeIndex.
		if(null != m_KaraokeUICtrl){
			bool bFinish = m_KaraokeUICtrl.Process(fMidiTime - m_beginTime);
			if(bFinish){
				m_KaraokeUICtrl.SetNextLyric(GetLyricInfo());
			}
		}
		
		// UpdateMicro returns false only for spans already ended, so finished spans are skipped
		// and the loop stops after the first unfinished one.
		for(int i=0; i<m_TimeMicroList.Count; i++){
			bool bBreak = UpdateMicro(m_TimeMicroList[i], fMidiTime - m_beginTime);
			if(bBreak){
				break;
			}
		}
		m_MidiSpriteMgr.SetSongProgress(fMidiTime / m_totalTime);
	}

	//经过嘴唇微笑处理
	public void Playlips(Symbol symbol, float ftime){
		if(symbol.bPlaylips){
			return;
		}
		
		if(ftime >= symbol.startTime && ftime <= symbol.endTime){
			//如果人物脚本为空，直接返回
			if(null == m_Mcscript){
				return;
			}
			
			float fCnt = symbol.endTime - symbol.startTime;
			//连音的时候要做特殊处理
			if(symbol.bLegato){
				m_Mcscript.longgerlip();
			}else{
				m_Mcscript.playlip();
			}
			
			symbol.bPlaylips = true;
		}
	}

	//停止说话
	public void Stoplips() {
		if (m_Mcscript)
		{
			m_Mcscript.stoplip();
		}
	}
	
	//经过嘴巴闭合
	public bool UpdateMicro(TimeMicro timeMicro, float ftime){
		bool bResult = false;
		
		if(timeMicro.etype == MicroType.MicroType_End){
			return bResult;
		}
		
		if(ftime > timeMicro.fbegintime && ftime < timeMicro.fendtime){
			timeMicro.etype = MicroType.MicroType_Begin;
			if(m_Mcscript){
				m_Mcscript.mc_up();
			}
		}else if(ftime > timeMicro.fendtime){
			timeMicro.etype = MicroType.MicroType_End;
			if(m_Mcscript){
				m_Mcscript.mc_down();
				Stoplips();
			}
		}
		
		return true;
	}

	//嘴巴闭合状态机
	public void UpMicro(){
		switch(m_eMicrotype){
		case MicroType.MicroType_Null: m_eMicrotype = MicroType.MicroType_ReadyBegin; break;
		case MicroType.MicroType_ReadyBegin: 				
				m_eMicrotype = MicroType.MicroType_Begin; 
				if(m_Mcscript){m_Mcscript.mc_up();}
				break;
		case MicroType.MicroType_Begin:break;
		case MicroType.MicroType_End: 	m_eMicrotype = MicroType.MicroType_ReadyBegin; break;
		case MicroType.MicroType_ReadyEnd: m_eMicrotype = MicroType.MicroType_Begin; break;
		default: m_eMicrotype = MicroType.MicroType_Null; break;		
		}
	}
	
	/// <summary>
	/// Mirror of UpMicro. From Begin, two calls are needed to close the mouth, and from ReadyBegin
	/// one call drops back to End without opening.
	/// </summary>
	public void DownMicro(){
		switch(m_eMicrotype){
		case MicroType.MicroType_Null:break;
		case MicroType.MicroType_ReadyBegin: m_eMicrotype = MicroType.MicroType_End;break;
		case MicroType.MicroType_Begin: m_eMicrotype = MicroType.MicroType_ReadyEnd;break;
		case MicroType.MicroType_End:break;
		case MicroType.MicroType_ReadyEnd:
				m_eMicrotype = MicroType.MicroType_End;
				if(m_Mcscript){m_Mcscript.mc_down();}
				break;
		default: m_eMicrotype = MicroType.MicroType_Null;break;
		}
	}
	
	public void UpdateLighting()
	{
		if(m_MidiSpriteMgr){
			m_MidiSpriteMgr.UpdateLighting();
		}
	}
	
	/// <summary>
	/// Shows the target pitch instead of the microphone. While on a note, the marker goes to the
	/// row of the note's pitch class in the octave nearest the note. Example: MidiLow 55, MidiHigh
	/// 72, note 64: start row -3, then +12 gives 9, which equals the note's row 9 and is kept; 21
	/// is past the 18-row range.
	/// </summary>
	public	void ProcessTeacherModeJudge(){
		if(null == m_MidiSpriteMgr){
			return;
		}

		int nTonePitch = -1;
		SoundScore.ScorePhase nScorePhase = SoundScore.ScorePhase.One;
		//在一些符上面才进行标准音的提示
		if(m_bInSymbol){
			nTonePitch = m_curSymbol.note.Number;
			
			int  nMiddlePitch = nTonePitch;
			
			// 计算 重新计算合适的位置 
			int nSpectraMinPitch = m_MidiLow % 12;//不为关键字
			int nSpectraPitch = nMiddlePitch % 12;
			
			int nDurMaxSpectra = m_MidiHigh - m_MidiLow + 1;
			int nDurMinSpectra = nSpectraPitch - nSpectraMinPitch;
			
			int nDurSpectra = m_curSymbol.note.Number - m_MidiLow;
			int nDurValue = Mathf.Abs(nDurMinSpectra - nDurSpectra);
			
			int nNewDurMinSpectra = nDurMinSpectra;
			
			while(nNewDurMinSpectra + 12 < nDurMaxSpectra){
				nNewDurMinSpectra += 12;
				int nDurNewValue = Mathf.Abs(nNewDurMinSpectra - nDurSpectra);
				if(nDurNewValue < nDurValue){
					nDurValue = nDurNewValue;
					nDurMinSpectra = nNewDurMinSpectra;
				}
			}
			
			Vector3 vPos = m_InputSign.gameObject.transform.localPosition;
			vPos.x = midideviation;
			vPos.y = minheight + nDurMinSpectra * midiinterval;
			m_InputSign.gameObject.transform.localPosition = vPos;

			nScorePhase = SoundScore.ScorePhase.Five;
		}

		// With no current note, -1 hides the sign and is passed to the rotation lookup.
		bool bShow = nTonePitch >= 0;
		m_MidiSpriteMgr.ChangeSign(bShow, nScorePhase);
		
		float fAngle = m_SoundScore.GetRotation(nTonePitch);
		m_InputSign.transform.localRotation = Quaternion.Euler(0, 0, fAngle);
	}
	
	/// <summary>
	/// Per-frame judging after ProcessUI. It reads the microphone pitch, moves the marker, scores
	/// samples of the current note and reports line results.
	/// </summary>
	public void ProcessJudge(float time){
		if(null == m_MidiSpriteMgr){
			return;
		}

		float fMidiTime = time;
		if(fMidiTime - m_beginTime - 5 > m_totalTime){
			return;
		}

		float ftime = fMidiTime - m_beginTime;
		// Song position in ticks through the tempo segments, compared with the note tick ranges
		// below.
		int tick = CalCurTick(ftime);
		if(m_microphoneInput != null && null != m_InputSign){
			int nTonePitch = m_microphoneInput.GetPitch();
			SoundScore.ScorePhase nScorePhase = m_SoundScore.Jude(nTonePitch);

			// After the last note of a line has ended, the sign shows the lowest phase whatever is
			// sung.
			if(null != m_curSymbol && m_curSymbol.bEnd && tick >= m_curSymbol.note.EndTime){
				nScorePhase = SoundScore.ScorePhase.One;
			}
			
			if(nTonePitch >= 0){
				int nValueTonePitch = nTonePitch;
				int  nMiddlePitch = nTonePitch;

				// 计算 重新计算合适的位置 
				int nSpectraMinPitch = m_MidiLow % 12;//不为关键字
				int nSpectraPitch = nMiddlePitch % 12;
				
				int nDurMaxSpectra = m_MidiHigh - m_MidiLow + 1;
				int nDurMinSpectra = nSpectraPitch - nSpectraMinPitch;

				// With no current note, the row is wrapped into 0..11. It is raised an octave when
				// the pitch rose but the row fell below the last row and still fits. Example: last
				// row 10, rising pitch with row 1 becomes 13.
				if(null == m_curSymbol){
					if(nDurMinSpectra < 0){
						nDurMinSpectra += 12;
					}

					if(nTonePitch >= m_nLastPitch && nDurMinSpectra < m_nLastDist && (nDurMinSpectra + 12) < nDurMaxSpectra){
						nDurMinSpectra += 12;
					}
				}else{
					// Picks the octave whose row is nearest the current note's row, as in
					// ProcessTeacherModeJudge.
					int  nDurSpectra = m_curSymbol.note.Number - m_MidiLow;
					int nDurValue = Mathf.Abs(nDurMinSpectra - nDurSpectra);
					
					int nNewDurMinSpectra = nDurMinSpectra;
					
					while(nNewDurMinSpectra + 12 < nDurMaxSpectra){
						nNewDurMinSpectra += 12;
						int nDurNewValue = Mathf.Abs(nNewDurMinSpectra - nDurSpectra);
						if(nDurNewValue < nDurValue){
							nDurValue = nDurNewValue;
							nDurMinSpectra = nNewDurMinSpectra;
						}
					}
				}

				Vector3 vPos = m_InputSign.gameObject.transform.localPosition;
				vPos.x= midideviation;
				vPos.y = minheight + nDurMinSpectra * midiinterval;

				int curNoteValue = 0;
				int nLastValue = 0;

				if(null != m_curSymbol){
					curNoteValue = m_curSymbol.note.Number % 12;
					nValueTonePitch = nTonePitch % 12;
					nLastValue = m_nLastPitch % 12;

					// Pitch classes one semitone apart, or 11 apart across the octave wrap (such
					// as 11 and 0), count as near. The counter grows only while below
					// cMaxTotalCount.
					if((Mathf.Abs(nValueTonePitch - curNoteValue) <= 1 || Mathf.Abs(nValueTonePitch - curNoteValue) >= 11) &&  m_nPitchCount < cMaxTotalCount){
						m_nPitchCount += 2;
					}
				}

				// While the hold counter is positive, the marker keeps the row computed above and
				// the counter decays.
				if(m_nPitchCount > 0){
					//加速度的行程的一半 		
					--m_nPitchCount;
				}else if(m_nLastdir != 0){
					int nDir = (nDurMinSpectra > m_nLastDist) ? 1 : -1;
					if(nDir != m_nLastdir){
						m_nLastdir = nDir;
						vPos.y = m_fLastYPos;
					}else{
						if(Mathf.Abs(vPos.y - m_fLastYPos) <= midiinterval){
							vPos.y = m_fLastYPos;
						}else{
							vPos.y = m_fLastYPos + m_fNoteVerticalVel * Time.smoothDeltaTime * nDir;
						}
					}
				}

				// Positions outside the spectra area snap back to the computed row.
				if(vPos.y < minheight || vPos.y > m_MidiSpriteMgr.GetSpectraHeight()){
					vPos.y = minheight + nDurMinSpectra * midiinterval;
				}

				m_nLastPitch = nTonePitch;
				m_nLastDist = nDurMinSpectra;
				m_fLastYPos = vPos.y;

				m_InputSign.transform.localPosition = vPos;

				// Turns the marker height back into a row; 0.001 keeps values like 2.9999 from
				// truncating to 2. Adding MidiLow's pitch class keeps the sung pitch class.
				// Example: MidiLow 55, row 9 gives 16, which is note 64 minus 48.
				int ndelmu = (int)((vPos.y - minheight)/midiinterval + 0.001f);
				nTonePitch = ndelmu + nSpectraMinPitch;
			}else{
				m_nPitchCount = 0;
				m_nLastdir = 0;
			}

			// SoundScore decides which ticks of the note are sampled; each sample adds to the
			// totals and refreshes the teacher progress.
			if(null != m_curSymbol && null != m_SoundScore && m_SoundScore.CanEvaluate(m_curSymbol.note, tick)){
				int nNoteScore = JudeScore(nTonePitch);
				m_TotalScore += nNoteScore;
				m_MidiSpriteMgr.ChangeScore(nNoteScore, m_TotalScore);
				if(null != m_TeacherUICtrl){
					// Phases marked TEACHERFRONT are skipped. A phase reporting TEACHERRTURN is
					// shown once and then set to TEACHERFRONT, so it is not shown again.
					for(TeacherPhase i = TeacherPhase.OneTeacher; i <= TeacherPhase.FourTeacher; ++i){
						if(m_SoundScore.GetTeacherTurnStatus(i) == TeacherTurn.TEACHERFRONT){
							continue;
						}
						m_TeacherUICtrl.SetTeacherProgress((int)i, m_SoundScore.TeacherPercent(i));
						if(m_SoundScore.GetTeacherTurnStatus(i) == TeacherTurn.TEACHERRTURN){
							m_SoundScore.TeacherNum = 1;
							m_TeacherUICtrl.ShowTeacher((int)i);
							m_MidiSpriteMgr.SetTeacherPhase((TeacherPhase)(m_SoundScore.TeacherNum - 1));
							m_SoundScore.SetTeacherTurnStatus(i, TeacherTurn.TEACHERFRONT);
						}
					}
				}

				// Slider step equals the sample score over the Amazing score times the notes in
				// the line. Example: 100 / (100 × 5) = 0.2. Symbols with a count of 0 are skipped,
				// which avoids a zero divisor.
				if(m_curSymbol.nNoteCnt != 0){
					float fcomplete = (float)nNoteScore/((float)(m_SoundScore.NoteScore(Vote.Amazing) * m_curSymbol.nNoteCnt));
					m_MidiSpriteMgr.AddCompleteSlider(fcomplete);
				}
			}

			// Once per line end, the line percentage is its score over the Amazing score times the
			// samples taken. Example: 240 over 3 samples at 100 gives 80. The totals then reset
			// for the next line.
			if(null != m_curSymbol && m_curSymbol.bEnd && m_CurNoteCnt != 0 && tick >= m_curSymbol.note.EndTime){
				int nSum = m_SoundScore.NoteScore(Vote.Amazing) * m_CurNoteCnt;
				int fComplete = Mathf.RoundToInt((float)(m_CurScore) / (float)(nSum) * 100.0f);

				Vote vote = m_SoundScore.GetEvaluat(fComplete);
				m_MidiSpriteMgr.ChangeEvaluate(vote, fComplete, m_TotalScore, m_curSymbol.fDurtime);
				m_MidiSpriteMgr.ClearCompleteSlider();
				m_CurScore = 0;
				m_CurNoteCnt = 0;
			}

			bool bShow = nTonePitch >= 0;
			m_MidiSpriteMgr.ChangeSign(bShow, nScorePhase);
			
			float fAngle = m_SoundScore.GetRotation(nTonePitch);
			m_InputSign.transform.localRotation = Quaternion.Euler(0, 0, fAngle);
		}
	}

	/// <summary>
	/// Phases Five, Four and Three map to Amazing, Prefect and Great; everything else is Miss.
	/// Non-miss votes also feed the teacher count, and every vote adds to the current line's
	/// totals.
	/// </summary>
	private int JudeScore(int nPitch){
		SoundScore.ScorePhase nScorePhase = m_SoundScore.JudeScore(nPitch);
		
		int nNoteScore = 0;
		Vote eVote = Vote.Miss;

		switch(nScorePhase){
		case SoundScore.ScorePhase.Five:
			eVote = Vote.Amazing;
			nNoteScore = m_SoundScore.NoteScore(eVote);
			break;
		case SoundScore.ScorePhase.Four:
			eVote = Vote.Prefect;				
			nNoteScore = m_SoundScore.NoteScore(eVote);
			break;
		case SoundScore.ScorePhase.Three:
			eVote = Vote.Great;
			nNoteScore = m_SoundScore.NoteScore(eVote);
			break;
		case SoundScore.ScorePhase.Two:
		case SoundScore.ScorePhase.One:
		default:
			eVote = Vote.Miss;
			nNoteScore = m_SoundScore.NoteScore(eVote);
			break; 
		}

		if(eVote != Vote.Miss){
			m_SoundScore.SetTeacherNote(eVote);
		}

		m_SoundScore.AddNoteVote(eVote);
		m_CurNoteCnt = m_CurNoteCnt + 1;
		m_CurScore = m_CurScore + nNoteScore;
		
		return nNoteScore;
	}
	
	public void ClearScroe(){
		m_TotalScore = 0;
		if(m_SoundScore != null){
			m_SoundScore.Clear();
		}
	}
	
	/// <summary>
	/// Drops the loaded song's symbols, tempo segments and mesh slots and clears the UI controls;
	/// the phrase list is left as is.
	/// </summary>
	public void ClearData(){
		m_curSymbol = null;
		m_KaraokeIndex = 0;
		m_totalTime = 0;
		perTickTime = 0;

		for(int i=0; i<m_SymbolList.Count; i++){
			if(null != m_SymbolList[i].noteSprite){
				m_SymbolList[i].noteSprite = null;
			}
		}
		
		m_SymbolList.Clear();
		m_TimeSignList.Clear();
		
		m_MidiLow = 0;
		m_MidiHigh = 0;
		
		if(null != m_MidiSpriteMgr){
			m_MidiSpriteMgr.Clear();
		}
		if(null != m_TeacherUICtrl){
			m_TeacherUICtrl.Clear();
		}
		if(null != m_KaraokeUICtrl){
			m_KaraokeUICtrl.Clear();
		}
		m_KaraokeIndex = 0;
		bShowKaraoke = false;

		m_MeshNoteList.Clear();//清除之前的冗余数据
		m_MeshNoteIndex = 0;
		Debug.Log("SoundMode ................... ClearData");
	}
	
	/// <summary>
	/// Returns false without a sprite manager, data or notes. Only track 0 notes become symbols,
	/// and the range, row spacing, character script and phrases are set up from them.
	/// </summary>
	public bool LoadMidi(byte[] midiData, string title, float time, float totaltime){
		if(null == m_MidiSpriteMgr){
			return false;
		}

		if(midiData == null){
			return false;
		}
		
		m_fRootWidth = UIRoot.GetAjustWidth();
		ClearScroe();
		m_beginTime = 0;
		m_MidiFile = new MidiFile(midiData, title);
		if(null == m_MidiFile){
			return false;
		}

		if(m_MidiFile.Tracks[0].Notes.Count <= 0){
			Debug.LogError("no midi note");
			return false;
		}

		TimeSignature time_sign = m_MidiFile.Time;
		m_Tempo = time_sign.Tempo;
		m_Quarter = time_sign.Quarter;
		// The file's main tempo divided by ticks per quarter gives microseconds per tick.
		perTickTime = m_Tempo / m_Quarter;
		if(m_SoundScore != null){
			m_SoundScore.SetQuarter(m_Quarter);
		}
		
		SetTimeSign();
		
		int nMODValue = m_MidiFile.Tracks[0].Notes[0].Number;
		int nMidiHigh = nMODValue;
		for(int i=0; i<m_MidiFile.Tracks[0].Notes.Count; i++){
			MidiNote note = m_MidiFile.Tracks[0].Notes[i];
			Symbol symbol = new Symbol();
			symbol.note = note;
			// Each note's own tempo sets its duration and width; start and end go through the full
			// tempo map.
			float fPerTickTime = note.Tempo / m_Quarter;
			symbol.fPerTickTime = fPerTickTime;
			symbol.fDurtime = ToTime(note.Duration, fPerTickTime);
			symbol.nDurwidth = Mathf.FloorToInt(symbol.fDurtime * timeToPos);
			symbol.startTime = CalNoteTime(note.Tempo, note.StartTime);
			symbol.endTime = CalNoteTime(note.Tempo, note.EndTime);
			symbol.musical = note.Number;
			symbol.bEnglish = false;
			symbol.noteSprite = null;
			symbol.bLegato = false;
			symbol.bEnd = false;
			symbol.nNoteCnt = 0;
			symbol.bPlaylips = false;
			
			m_SymbolList.Add(symbol);

			if(note.Number < nMODValue){
				nMODValue = note.Number;
			}
			
			if(note.Number > nMidiHigh){
				nMidiHigh = note.Number;
			}
			
			// When a note starts before the previous one ends, the previous end is pulled back to
			// a 32nd note before this start. Example: Quarter 480 gives 60 ticks, about 0.0625 s
			// at 500000 µs per quarter. Its duration and width are then recomputed.
			if(i > 0 && symbol.startTime < m_SymbolList[i - 1].endTime){
				float fDelTime = ToTime(m_Quarter / 8, m_SymbolList[i - 1].fPerTickTime);
				m_SymbolList[i - 1].endTime = symbol.startTime - fDelTime;
				m_SymbolList[i - 1].fDurtime = m_SymbolList[i - 1].endTime - m_SymbolList[i - 1].startTime;
				m_SymbolList[i - 1].nDurwidth = Mathf.FloorToInt(m_SymbolList[i - 1].fDurtime * timeToPos);
			}
		}
		
		
		// Ranges narrower than an octave are widened by 6 semitones each way. Example: 60..67
		// becomes 54..73. This also keeps the divisor below from being zero.
		if(nMidiHigh - nMODValue < 12)
		{
			nMODValue -= 6;
			nMidiHigh += 6;	
		}
	
		m_MidiLow = nMODValue;
		m_MidiHigh = nMidiHigh;
		
		m_totalTime = totaltime;
		//计算每个中高处于的位置
		midiinterval = (m_MidiSpriteMgr.GetSpectraHeight() - minheight - m_MidiSpriteMgr.midiheight / 2)/(nMidiHigh - nMODValue);
		m_fNoteVerticalVel = m_MidiSpriteMgr.GetSpectraHeight();
		//设置频谱
		float fResultTempo = m_Tempo / microsecond;
		m_MidiSpriteMgr.InitSpectra(fResultTempo);
		
		if (m_scenecfg == null)
		{
			m_scenecfg = GameObject.Find("SceneCfg");
		}	
		// The component may be absent; every use of m_Mcscript checks it first.
		m_Mcscript = m_scenecfg.GetComponent<Mc_ctrl>();

		m_SoundScore.AllNote = m_SymbolList.Count;
		m_SoundScore.SetTeacherCondition();

		CalMicroInterval();
		return true;
	}
	
	/// <summary>
	/// Splits the song into phrases at rests longer than 8 quarter notes (3840 ticks at Quarter
	/// 480). A closed span ends at the start time of the note before the rest. The trailing span is
	/// added only when its start lies after the last closed end. The list is appended to, not
	/// cleared.
	/// </summary>
	public void CalMicroInterval(){
		float fbegintime = 0;
		float fendtime = 0;
		int ncheck = m_Quarter * 8;
		for(int i=0; i<m_SymbolList.Count; i++){
			if(fbegintime <= fendtime){
				fbegintime = m_SymbolList[i].startTime;
			}
			
			if(i > 0 && (m_SymbolList[i].note.StartTime - m_SymbolList[i - 1].note.EndTime) > ncheck){
				fendtime = m_SymbolList[i - 1].startTime;
				TimeMicro timeMicro = new TimeMicro();
				timeMicro.fbegintime = fbegintime;
				timeMicro.fendtime = fendtime;
				timeMicro.etype = MicroType.MicroType_Null;
				m_TimeMicroList.Add(timeMicro);
				if(i < m_SymbolList.Count - 1){
					fbegintime = m_SymbolList[i].startTime;
				}
			}	
		}
			
		if(fbegintime > fendtime){
			fendtime = m_SymbolList[m_SymbolList.Count - 1].endTime;
			TimeMicro timeMicro = new TimeMicro();
			timeMicro.fbegintime = fbegintime;
			timeMicro.fendtime = fendtime;
			m_TimeMicroList.Add(timeMicro);
		}
	}
	
	public void SetSongInfo(string songName){
		if (null != m_MidiSpriteMgr)
		{
			m_MidiSpriteMgr.SetSongInfo(songName);
			m_SongName = songName;
		}
	}
	/// <summary>
	/// Resets scores, returns note sprites to the pool and restarts at the given time. Karaoke is
	/// reinitialised from the first line while the symbols still exist, and the symbol list is
	/// emptied afterwards.
	/// </summary>
	public void ReStart(float time){
		m_TotalScore = 0;
		if(m_SoundScore != null){
			m_SoundScore.Clear();
		}

		if(null != m_MidiSpriteMgr){
			m_MidiSpriteMgr.Clear();
			m_MidiSpriteMgr.SetTeacherPhase(TeacherPhase.NoneTeacher);
		}
		
		if(null != m_TeacherUICtrl){
			m_TeacherUICtrl.Clear();
		}

		for(int i=0; i<m_SymbolList.Count; i++){
			if(null != m_SymbolList[i].noteSprite){
				m_MidiSpriteMgr.PushFreeNoteSprite(m_SymbolList[i].noteSprite);
				m_SymbolList[i].noteSprite = null;
			}
		}
		m_curSymbol = null;
		m_beginTime = time;

		if(m_KaraokeUICtrl){
			m_KaraokeUICtrl.Clear();
			m_KaraokeIndex = 0;
			m_KaraokeUICtrl.InitKaraoke(GetLyricInfo(), GetLyricInfo(), m_bKalaOKCenter);
			m_KaraokeUICtrl.Show(bShowKaraoke);
		}
		
		m_MeshNoteIndex = 0;

		m_SymbolList.Clear();
		
	}

	/// <summary>
	/// Returns false for ASCII letters, the apostrophe and the character with code 8217, so these
	/// are joined into words; any other character is one lyric unit.
	/// </summary>
	private bool IsSingleChar(char cCh){
		if((cCh >= 'a' && cCh <= 'z') || (cCh >= 'A' && cCh <= 'Z') || (cCh == '\'') || (cCh == 8217)){
			return false;
		}

		return true;
	}

	/// <summary>
	/// Hands lyric units to symbols in order. '&lt;' starts rap, and '&gt;' ends it after the
	/// current line. Letters run until '-' or ' ', and '-' is consumed as a syllable break. Each
	/// space after a unit marks its symbol legato and skips a symbol. Example: "ab c" gives symbol
	/// 0 "ab" (legato), symbol 1 no text, symbol 2 "c".
	/// </summary>
	public bool MidiMatchingLrc(byte[] lrcData, bool bCreatMeshNote){
		//lrc读取
		LrcLoad m_lrcLoad = new LrcLoad();
		if(m_lrcLoad == null){
			return false;
		}
		
		if(lrcData == null){
			return false;
		}
		m_KaraokeIndex = 0;
		m_lrcLoad.LoadLrc(lrcData);
		
		// One combo unit per lyric line.
		m_SoundScore.AllCombo = m_lrcLoad.LineNum;
		
		int nMaxStringLen = 0;
		bool bRap = false;
		int nNowPos = 0;
		for(int i=0; i<m_lrcLoad.GetLyricSentenceCount(); ++i){
			string strLyric = m_lrcLoad.GetLyric(i);
			// The first line counts 4 extra characters toward the longest length.
			if(i == 0){
				nMaxStringLen = 4 + strLyric.Length;
			}else if(nMaxStringLen < strLyric.Length){
				nMaxStringLen = strLyric.Length;
			}

			int nrindex = strLyric.IndexOf('<');
			if(nrindex != -1){
				strLyric = strLyric.Remove(nrindex, 1);
				bRap = true;
			}

			bool isLindex = false;
			nrindex = strLyric.IndexOf('>'); 
			if(nrindex != -1){
				strLyric = strLyric.Remove(nrindex, 1);
				isLindex = true;
			}

			for(int j=0; j < strLyric.Length && nNowPos < m_SymbolList.Count; ++j, ++nNowPos){
				m_SymbolList[nNowPos].Lryic = new string(strLyric[j], 1);
				m_SymbolList[nNowPos].bRap = bRap;
				if(!IsSingleChar(strLyric[j])){
					while(j + 1 < strLyric.Length && (strLyric[j + 1] != '-' && strLyric[j + 1] != ' ')){
						m_SymbolList[nNowPos].Lryic = m_SymbolList[nNowPos].Lryic + strLyric[++j];
					}

					if((j + 1) < strLyric.Length && strLyric[j + 1] == '-'){
						++j;
					}
				}

				while((j + 1) < strLyric.Length && strLyric[j + 1] == ' '){
					m_SymbolList[nNowPos++].bLegato = true;
					++j;
				}

				// 长度
				if(nNowPos >= m_SymbolList.Count){
					break;
				}

				// When a non-legato note is longer than two 32nds and the next starts within a
				// 32nd of its end, its drawn width shrinks by a 32nd so a gap shows.
				if(m_SymbolList[nNowPos].bLegato == false && nNowPos < m_SymbolList.Count - 1){
					float fDelTime = m_SymbolList[nNowPos].endTime - m_SymbolList[nNowPos + 1].startTime;
					float fOldValue = m_SymbolList[nNowPos].endTime - m_SymbolList[nNowPos].startTime;
					float fCheckValue = ToTime(m_Quarter / 8, m_SymbolList[nNowPos].fPerTickTime);
					if(Mathf.Abs(fDelTime) < fCheckValue && Mathf.Abs(fOldValue) > fCheckValue * 2){
						m_SymbolList[nNowPos].nDurwidth -= (int)(fCheckValue * timeToPos);
					}
				}
			}

			// The last symbol given text in this line becomes the line end.
			m_SymbolList[nNowPos - 1].bEnd = true;
			if(isLindex){
				bRap = false;
			}
		}
		
		// Symbols from the previous end index up to before each line end get the count of non-end
		// symbols in between. Example: ends at 3 and 7 give symbols 0–2 and 3–6 a count of 3,
		// while symbol 7 keeps 0.
		int nNoteCnt = 0;
		int nEnd = 0;
		for(int i=0; i<m_SymbolList.Count; ++i){
			if(m_SymbolList[i].bEnd == false){
				++nNoteCnt;
				continue;
			}

			for(int j=nEnd; j<i; ++j){
				m_SymbolList[j].nNoteCnt = nNoteCnt;
			}
			nNoteCnt = 0;
			nEnd = i;
		}
		
		m_lrcLoad.Clear();
		if(null != m_KaraokeUICtrl){
			m_bKalaOKCenter = nMaxStringLen > 20;
			m_KaraokeUICtrl.InitKaraoke(GetLyricInfo(), GetLyricInfo(), m_bKalaOKCenter);
			m_KaraokeUICtrl.Show(bShowKaraoke);
		}

		// First use builds the slot pool, capped at the mesh count. Otherwise the existing slots
		// are reattached from mesh index 0, which needs a pool built earlier.
		if(bCreatMeshNote){
			m_MeshNoteIndex = 0;
			m_MeshCacheCount = 3;
			m_MeshNoteList.Clear();
			m_MeshNoteMgr.Init(this);
			m_MeshLyricMgr.Init(this);
			if(m_MeshCacheCount > m_MeshNoteMgr.MeshCount){
				m_MeshCacheCount = m_MeshNoteMgr.MeshCount;
			}
			for(int i=0; i<m_MeshCacheCount; i++){
				GameObject note = m_MidiSpriteMgr.m_MeshNoteList[i];
				note.transform.localScale = Vector3.one;
				note.transform.localRotation = Quaternion.identity;
				note.transform.localPosition = new Vector3(10000, -5, 0);
				m_MeshNoteMgr.AttachMesh2GameObject(note, i);
				GameObject lyric = m_MidiSpriteMgr.m_MeshLyricList[i];
				lyric.transform.localScale = Vector3.one;
				lyric.transform.localRotation = Quaternion.identity;
				lyric.transform.localPosition = new Vector3(10000, -18, 0);
				MeshFilter meshLyric = m_MeshLyricMgr.AttachLyricMesh2GameObject(lyric, i);
				MeshNote mn = new MeshNote();
				mn.note = note;
				mn.noteindex = m_MeshNoteIndex;
				mn.lyric = lyric;
				mn.meshlyric = meshLyric;
				mn.lyric.SetActive(!bShowKaraoke);
				m_MeshNoteList.Add(mn);
				++m_MeshNoteIndex;
			}
		}else{
			for(int i=0; i<m_MeshCacheCount; i++){
				m_MeshNoteList[i].noteindex = m_MeshNoteIndex;
				m_MeshNoteMgr.AttachMesh2GameObject(m_MeshNoteList[i].note, m_MeshNoteIndex);
				m_MeshNoteList[i].note.transform.localPosition = new Vector3(10000, -5, 0);
				MeshFilter lyric = m_MeshLyricMgr.AttachLyricMesh2GameObject(m_MeshNoteList[i].lyric, m_MeshNoteIndex);
				m_MeshNoteList[i].lyric.transform.localPosition = new Vector3(10000, -18, 0);
				m_MeshNoteList[i].meshlyric = lyric;
				m_MeshNoteList[i].lyric.SetActive(!bShowKaraoke);
				++m_MeshNoteIndex;
			}
		}

		return true ;
	} 
	
	/// <summary>
	/// Returns one lyric line from m_KaraokeIndex and moves past its line end. The first call adds
	/// 4 dots, each one quarter note long, ending at the first note. Example: 500000 µs tempo and
	/// first note at 3 s give dots at 1, 1.5, 2 and 2.5 s. A legato run forms one entry that ends
	/// at the line end's end, or otherwise at the next symbol's start.
	/// </summary>
	public List<LrcInfo> GetLyricInfo(){
		List<LrcInfo> lyriclist = new List<LrcInfo>();
		
		if(m_KaraokeIndex == 0){
			
			float fBeginTime = m_SymbolList[m_KaraokeIndex].startTime;
			float fHalftime = m_Tempo / microsecond;
			for(int i=0; i < nBeginCount; ++i){
				LrcInfo lyricinfo = new LrcInfo();
				lyricinfo.bEnglish = true;
				lyricinfo.startTime = fBeginTime - fHalftime * (nBeginCount - i);
				lyricinfo.endTime = lyricinfo.startTime + fHalftime;
				lyricinfo.Lyric = "● ";
				lyriclist.Add(lyricinfo);
			}
		}
		
		while(m_KaraokeIndex < m_SymbolList.Count){
			LrcInfo lyricinfo = new LrcInfo();
			lyricinfo.Lyric = m_SymbolList[m_KaraokeIndex].Lryic;
			lyricinfo.startTime = m_SymbolList[m_KaraokeIndex].startTime;
			lyricinfo.bEnglish = m_SymbolList[m_KaraokeIndex].bEnglish;
			
			while(m_KaraokeIndex < m_SymbolList.Count && m_SymbolList[m_KaraokeIndex].bLegato){
				m_KaraokeIndex++;
			}
			
			if(m_SymbolList[m_KaraokeIndex].bEnd){
				lyricinfo.endTime = m_SymbolList[m_KaraokeIndex].endTime;
			}else if(m_KaraokeIndex + 1 < m_SymbolList.Count){
				lyricinfo.endTime = m_SymbolList[m_KaraokeIndex + 1].startTime;
			}
			lyriclist.Add(lyricinfo);
			
			if(m_SymbolList[m_KaraokeIndex].bEnd){
				break;
			}
			
			m_KaraokeIndex++;
		}
		m_KaraokeIndex++;
		
		return lyriclist;
	}
	
	/// <summary>
	/// Converts the window to ticks with the main tempo only and returns notes lying wholly inside
	/// it.
	/// </summary>
	public List<MidiNote> GetMidiNote(float BeginTime, float EndTime){
		List<MidiNote> midiList = new List<MidiNote>();
		
		int beginTick = Mathf.RoundToInt(BeginTime * microsecond / perTickTime);
		int endTick = Mathf.RoundToInt(EndTime * microsecond / perTickTime);
		
		for(int i=0; i<m_SymbolList.Count; i++){
			if(m_SymbolList[i].note.StartTime >= beginTick 
			&& m_SymbolList[i].note.EndTime <= endTick){
				midiList.Add(m_SymbolList[i].note);
			}
		}
		return midiList;
	}
	
	/// <summary>
	/// Y just above the top row of the range.
	/// </summary>
	public float GetMidiHigh(){
		return minheight + (m_MidiHigh - m_MidiLow + 1)*midiinterval;
	}
	
	/// <summary>
	/// Builds tempo segments from the file's tempo list and converts their ticks to seconds. A -1
	/// end tick reaches CalNoteSec as a negative count, so the last segment ends at 3600 s.
	/// </summary>
	private void SetTimeSign(){
		float fTotalTime = 0;
		for(int i=0; i<m_MidiFile.tempoList.Count; ++i){
			TimeSign timesign = new TimeSign();
			timesign.ntempo = m_MidiFile.tempoList[i].Tempo;
			timesign.nbegintick = m_MidiFile.tempoList[i].StartTime;
			if(i + 1 < m_MidiFile.tempoList.Count){
				timesign.nendtick = m_MidiFile.tempoList[i + 1].StartTime;
			}else{
				timesign.nendtick = -1;
			}
			
			fTotalTime += timesign.fendtime;
			m_TimeSignList.Add(timesign);
		}
		
		for(int i=0; i<m_TimeSignList.Count; ++i){
			TimeSign timesign = m_TimeSignList[i];
			timesign.fbegintime = CalNoteTime(timesign.ntempo, timesign.nbegintick);
			timesign.fendtime = CalNoteTime(timesign.ntempo, timesign.nendtick);
		}
	}
	
	/// <summary>
	/// Adds each whole tempo segment before the one holding nTick at that segment's tempo, then the
	/// remaining ticks at nTempo. Example: segments at ticks 0 and 960, Quarter 480, tick 1440 and
	/// nTempo 250000 give about 1 s + 0.25 s.
	/// </summary>
	private float CalNoteTime(int nTempo, int nTick){
		float fResultTime = 0;
		int nfTick = 0;
		for(int i = m_MidiFile.tempoList.Count - 1; i >= 0; --i){
			if(nTick >= m_MidiFile.tempoList[i].StartTime){
				for(int j = 0; j < i; ++j){
					fResultTime += CalNoteSec(m_MidiFile.tempoList[j].Tempo, m_MidiFile.tempoList[j + 1].StartTime - nfTick);
					nfTick = m_MidiFile.tempoList[j + 1].StartTime;
				}
				break;
			}
		}
		
		fResultTime += CalNoteSec(nTempo, nTick - nfTick);
		return fResultTime;
	}
	
	/// <summary>
	/// Inverse of CalNoteTime: adds the ticks of every segment fully passed, then those of the
	/// partial segment.
	/// </summary>
	private int CalCurTick(float ftime){
		int nffTick = 0;
		for(int i = 0; i < m_TimeSignList.Count; ++i){
			if(ftime > m_TimeSignList[i].fendtime){
				nffTick += CalSecTick(m_TimeSignList[i].ntempo, m_TimeSignList[i].fendtime - m_TimeSignList[i].fbegintime);
			}else{
				nffTick += CalSecTick(m_TimeSignList[i].ntempo, ftime - m_TimeSignList[i].fbegintime);
				break;
			}
		}
		
		return nffTick;
	}
	
	/// <summary>
	/// Seconds to ticks, rounded. Example: 0.5 s at 500000 µs per quarter and Quarter 480 gives
	/// 480.
	/// </summary>
	private int CalSecTick(int ntempo, float ftime){
		float fResultTick = 0;
		fResultTick = ftime*microsecond/(ntempo/m_Quarter);
		return Mathf.RoundToInt(fResultTick);
	}
	
	/// <summary>
	/// Ticks to seconds at one tempo. Example: 960 ticks at 500000 and Quarter 480 give about 1 s.
	/// </summary>
	private float CalNoteSec(int tempo, int tick){
		if(tick < 0){
			return 3600;//1 hour
		}
		
		float fRes = tempo / m_Quarter * tick / microsecond;
		return fRes;
	}
	
	/// <summary>
	/// Single-tempo conversions that ignore later tempo changes.
	/// </summary>
	private float NoteStartTime(MidiNote note){
		float fres = note.Tempo / m_Quarter * note.StartTime / microsecond;
		return fres;
	}
	
	private float NoteEndTime(MidiNote note){
		float fres = note.Tempo / m_Quarter * note.EndTime / microsecond;
		return fres;
	}
	
	/// <summary>
	/// Ticks times microseconds per tick, in seconds; ToPos scales this by timeToPos into pixels.
	/// </summary>
	public float ToTime(int nTick, float fPerTickTime){
		float fTime = fPerTickTime * nTick / microsecond;
		return fTime;
	}
	
	public float ToPos(int nTick, float fPerTickTime){
		float fTime = ToTime(nTick, fPerTickTime);
		return fTime * timeToPos;
	}
	
	//获取等级的个数，如Amazing,Great之类的所有级别的数目
	public int GetVoteCount(Vote vote)
	{
		if (m_SoundScore != null)
		{
			return m_SoundScore.GetVoteCount(vote);
		}
		return 0;
	}
	//获取打歌过程中，最大的连击数
	public int GetMaxCombo()
	{
		if (m_SoundScore != null)
		{
			return m_SoundScore.GetMaxCombo();
		}
		return 0;
	}
	//计算整首歌的得分情况
	public void CalSummarizeScore()
	{
		m_SoundScore.CalSkillScore = m_TotalScore;
	}
	
	public float GetScoreEval() {
		return m_SoundScore.GetScoreEval();
	}

	public void SetMidiTotalTime(float ftotaltime){
		m_totalTime = ftotaltime;
	}
	
	public float GetMidiTotalTime(){
		return m_totalTime;
	}
	
	public int GetTeacherShowCnt(){
		return m_SoundScore.m_nTeacherNum;
	}

	public bool[] GetTeacherShowIndex(){
		return m_SoundScore.GetTeacherShowIndex();
	}

	public int GetTeacherShowInfo(){
		return m_SoundScore.GetTeacherShowInfo();
	}

	//设置是否要显示歌词
	public void ChangeLyricPlay(bool bKaraoke){
		bShowKaraoke = bKaraoke;
		m_MidiSpriteMgr.ShowKalaOK(bKaraoke);
		m_KaraokeUICtrl.Show(bShowKaraoke);
		for(int i=0; i<m_MeshCacheCount; i++){
			MeshNote mn = m_MeshNoteList[i];
			if(null != mn && null != mn.lyric){
				mn.lyric.SetActive(!bShowKaraoke);
			}
		}
	}

	public void ResetAct(){
		if(m_Mcscript){
			m_Mcscript.mc_down();
			Stoplips();
		}
	}

	public void ShowTopRightUI(bool bShow){
		if(m_MidiSpriteMgr){
			m_MidiSpriteMgr.ShowTopRightUI(bShow);
		}
	}
	public void ShowMidiUI(bool bShow){
		if(m_MidiSpriteMgr){
			m_MidiSpriteMgr.ShowMidiUI(bShow);
		}
	}
	public void ShowTopLeftUI(bool bShow){
		if(m_MidiSpriteMgr){
			m_MidiSpriteMgr.ShowTopLeftUI(bShow);
		}
	}
	public void ShowBottomUI(bool bShow){
		if(m_MidiSpriteMgr){
			m_MidiSpriteMgr.ShowBottomUI(bShow);
		}
	}

	public void SetBeginTime(float fBegintime){
		m_beginTime = fBegintime;
	}
	public void SetCharm(float fCharm){
		m_SoundScore.SetCharm(fCharm);
	}
	
	/// <summary>
	/// Rebuilds karaoke from the first line, then feeds lines until the control no longer reports a
	/// finished line, so the display catches up with fNowtime.
	/// </summary>
	public void ResetKalaOK(float fNowtime){
		if(null != m_KaraokeUICtrl){
			m_KaraokeUICtrl.Clear();
			m_KaraokeIndex = 0;
			m_KaraokeUICtrl.InitKaraoke(GetLyricInfo(), GetLyricInfo(), m_bKalaOKCenter);
			m_KaraokeUICtrl.Show(bShowKaraoke);
			bool bFinish = m_KaraokeUICtrl.Process(fNowtime - m_beginTime);
			while(bFinish){
				m_KaraokeUICtrl.SetNextLyric(GetLyricInfo());
				bFinish = m_KaraokeUICtrl.Process(fNowtime - m_beginTime);
			}
		}
	}
}
