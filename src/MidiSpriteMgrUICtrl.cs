/*
 * Runs the singing-mode HUD: it slides the bottom and top-right containers with TweenTransform,
 * shows the per-note grade, combo count and a fading "+score" popup, drives the song-progress and
 * completion sliders, and blinks a row of lights lined up with the teacher markers. Awake reads
 * the screen width and starts the Init coroutine, and Start then finds named child effects.
 * InitSpectra must run before SetTeacherPhase, because it fills in the surveyor sprites that
 * SetTeacherPhase writes to. Note and lyric widgets are pooled: the Create methods take objects
 * from the free queues, and the Push methods return them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class MidiSpriteMgrUICtrl : CBaseUICtrl
{
		private const string cUISettingsPath = "UI/SoundMode/SoundSettings";
		/// <summary>
		/// minheight, midideviation and timeToPos are set in the Inspector and read by other
		/// classes through the read-only properties further down.
		/// </summary>
		public float minheight = 6f;
		public int midiheight = 12;
		public float midideviation = 200f;
		public float timeToPos = 350f;
		public UIWidget Container_Lyric;
		public UIWidget UIWidget_KalaOK;
		public UIWidget UIWidget_Top;
		public UIWidget UIWidget_Bottom;
		public UIWidget Container_Bottom;
		public UIWidget Container_TopRight;
		public UIWidget Container_TopLeft;
		public UIWidget Container_Midi;
		public UIWidget Container_Guider;
		/// <summary>
		/// Two banner sprites. The ThreeTeacher phase places them off-screen to the right, and
		/// Update then scrolls them left in a loop while they are active.
		/// </summary>
		public UISprite[] Sprite_WantYou = new UISprite[2];
		
		public TeacherUICtrl m_TeacherCtrl;
		public GameObject[] m_MeshNoteList = new GameObject[3]; 
		public GameObject[] m_MeshLyricList = new GameObject[3]; 
		public GameObject parent;
		public GameObject lyricparent;
		/// <summary>
		/// Free pools that CreateNoteSprite and CreateMidiSprite draw from and that the Push
		/// methods fill. Start empties both.
		/// </summary>
		private Queue<SpriteNote> m_FreeSpriteNote = new Queue<SpriteNote>();
		private Queue<MidiSpriteUICtrl> m_FreeSprite = new Queue<MidiSpriteUICtrl>();
		// right sign input or normal
		public UISprite m_InputSign;
		/// <summary>
		/// Found in Start as the child "InputEffect" of m_InputSign. ChangeSign turns it on for
		/// every score phase except One.
		/// </summary>
		private GameObject m_InputEffect;
		
		/// <summary>
		/// UpdateLighting reads this to choose between yellow and blue light sprites, so
		/// SetTeacherPhase must keep it current.
		/// </summary>
		private TeacherPhase m_CurTeacherPhase = TeacherPhase.NoneTeacher;
		// Evalation 
		public UISprite m_MidiRight;
		public UISprite m_EvaluateMiss;
		private Animation m_MissAnimation;
		public GameObject m_EvaluatePerfect;
		private UISprite m_PerfectS1;
		private UISprite m_PerfectS2; 
		private Animation m_PerfectA1;
		private Animation m_PerfectA2; 
		private float m_EvaluateTotalTime ;
		

		public UISprite m_Combo;
		private Animation m_ComboAnimation;
		public UILabel m_ComboText;
		private Animation m_ComboTextAnimation;
		/// <summary>
		/// Counts consecutive votes that are not Miss. A Miss resets it to zero, and so does
		/// InitSpectra.
		/// </summary>
		private int Combo ;
		/// <summary>
		/// Time of the last score popup. Update uses the seconds elapsed since then to move and
		/// fade m_CurScore.
		/// </summary>
		private float beginTime ;
		
		//complete slider 
		public GameObject m_CompleteEffect;
		private GameObject m_CompleteEffectAll;
		private GameObject m_CompleteEffectProgress;
		public UISlider m_CompleteSlider;
		public UISprite m_CompleteFore;
		
		// Song info
		public UILabel m_SongInfo;
		// total songscore
		public UILabel m_SongScore;
		// evaluate the cur score
		public UILabel m_CurScore;
		/// <summary>
		/// Rest position of the score popup, captured in Start and restored each time a new score
		/// is shown.
		/// </summary>
		private Vector3 m_CurScorePos;
		
		//two key lights
		public GameObject m_LightLeftpos;
		public GameObject m_LightRightpos;
		// song progress
		public UISlider m_ProgressSlider;
		private GameObject	m_ProgressEffect;
		public UIButton m_SliderBThumb;
		public UISlider m_ProgressSliderB;
		private float m_fProgressValue;
		//Next three teacher 
		public GameObject  m_PhaseEffect;
		
		private GameObject m_Phase2Effect;
		private GameObject m_Phase4Effect;
		[HideInInspector]
		public UISprite m_SurveyorLeft;
	    /// <summary>
	    /// Found by InitSpectra as the child "Right" of m_Surveyor, so SetTeacherPhase needs
	    /// InitSpectra to have run first.
	    /// </summary>
	    private UISprite m_SurveyorRight;
		public UISprite m_Surveyor;
		public UISprite[] m_Lights = new UISprite[5]; 
		/// <summary>
		/// Blink interval in seconds. InitSpectra stores the value it is given, and InitLightPos
		/// halves it when the lights are first placed.
		/// </summary>
		private float m_SparkTime = 1f;
		private float m_BeginSpark = 0f;
		/// <summary>
		/// Becomes true the first time UpdateLighting finds an assigned teacher, so light placement
		/// happens once.
		/// </summary>
		private bool m_bInitLight = false;
		private bool bSpark;
		public KaraokeUICtrl m_KaraokeUICtrl;
		
		[NonSerialized]
		public GameObject m_UISettings;
		
		//Get true width of current resolution
		private float m_fRootWidth;
		
		public TweenPosition m_menuOpenTween;
		
		public GameObject m_MeshNoteObj;
		public GameObject m_MeshLyricObj;
		public GameObject m_RecordLabel;
		/// <summary>
		/// Set to true when Init finishes. ShowUI compares against it and does nothing when the
		/// requested state is already current.
		/// </summary>
		private bool m_bShowUI;
		void Awake()
		{
            // Read here rather than in Start so that Init and later phase changes can use the
            // adjusted root width.
            m_fRootWidth = UIRoot.GetAjustWidth();
            StartCoroutine(Init());
		}
		private IEnumerator Init()
		{
			m_ProgressSliderB.gameObject.SetActive(false);
			Container_Guider.gameObject.SetActive(false);
			
			m_fProgressValue = 0f;
			// Both slider updates inside check activeSelf, so this zeroes only the slider that is
			// currently active.
			SetSongProgress(0f);
			
			// Releasing slider B seeks the audio to the slider's value through
			// OnSliderDragFinished.
			m_ProgressSliderB.onDragFinished = () => {
	           OnSliderDragFinished();
	        };


            // Waits one frame so the anchors can resolve. If both anchor rects are still null, it
            // waits one more frame.
            yield return null;
            if (Container_Bottom.leftAnchor.rect == null && Container_TopRight.rightAnchor.rect == null)
            { yield return null; }
            // Each container's anchors are applied once and their targets are then cleared, so the
            // anchor system stops repositioning them and the TweenTransform can move them freely.
            Container_Bottom.UpdateAnchors();
            Container_Bottom.topAnchor.target = null;
            Container_Bottom.leftAnchor.target = null;
            Container_Bottom.bottomAnchor.target = null;
            Container_Bottom.rightAnchor.target = null;
            Container_TopRight.UpdateAnchors();
            Container_TopRight.leftAnchor.target = null;
            Container_TopRight.bottomAnchor.target = null;

            // Restarts the intro slide of both containers from the tweens' "from" transforms.
            Container_Bottom.GetComponent<TweenTransform>().ResetToBeginning();
            Container_Bottom.GetComponent<TweenTransform>().PlayForward();

            Container_TopRight.GetComponent<TweenTransform>().ResetToBeginning();
            Container_TopRight.GetComponent<TweenTransform>().PlayForward();
            

			//添加设置界面一次性初始化
            GameObject UIPerfab = Resources.Load(cUISettingsPath) as GameObject;
			m_UISettings = Instantiate(UIPerfab) as GameObject;
			m_UISettings.SetActive(false);
			m_bShowUI = true;
		}
        
		
		/// <summary>
		/// Must be run with StartCoroutine. After a 0.5 s wait it swaps each tween's from and to,
		/// so every call plays the slide in the opposite direction from the last one. For example,
		/// if Init slid the container from A to B, ShowUI(false) plays B to A.
		/// </summary>
		public IEnumerator ShowUI(bool bShow)
		{
			if(m_bShowUI == bShow)
				yield break;
			yield return new WaitForSeconds(0.5f);
			Transform temp = Container_Bottom.GetComponent<TweenTransform>().to;
			Container_Bottom.GetComponent<TweenTransform>().to = Container_Bottom.GetComponent<TweenTransform>().from;
			Container_Bottom.GetComponent<TweenTransform>().from = temp;
			Container_Bottom.GetComponent<TweenTransform>().ResetToBeginning();
			Container_Bottom.GetComponent<TweenTransform>().PlayForward();
			Container_Bottom.gameObject.SetActive(bShow);
			
			temp = Container_TopRight.GetComponent<TweenTransform>().to;
			Container_TopRight.GetComponent<TweenTransform>().to = Container_TopRight.GetComponent<TweenTransform>().from;
			Container_TopRight.GetComponent<TweenTransform>().from = temp;
			Container_TopRight.GetComponent<TweenTransform>().ResetToBeginning();
			Container_TopRight.GetComponent<TweenTransform>().PlayForward();
			Container_TopRight.gameObject.SetActive(bShow);
			
			Container_TopLeft.gameObject.SetActive(bShow);
			Container_Lyric.gameObject.SetActive(bShow);
			m_bShowUI = bShow;
		}
		
		/// <summary>
		/// Moves Container_Bottom between the UIWidget_Top and UIWidget_KalaOK positions over 0.5
		/// s. This overwrites the from/to pair that ShowUI swaps.
		/// </summary>
		public void ShowKalaOK(bool bShowKalaOK)
		{
			if(bShowKalaOK)
			{
				Container_Bottom.GetComponent<TweenTransform>().from = UIWidget_Top.gameObject.transform;
				Container_Bottom.GetComponent<TweenTransform>().to = UIWidget_KalaOK.gameObject.transform;
			}
			else
			{
				Container_Bottom.GetComponent<TweenTransform>().from = UIWidget_KalaOK.gameObject.transform;
				Container_Bottom.GetComponent<TweenTransform>().to = UIWidget_Top.gameObject.transform;
			}
			
			Container_Bottom.GetComponent<TweenTransform>().duration = 0.5f;
			Container_Bottom.GetComponent<TweenTransform>().ResetToBeginning();
			Container_Bottom.GetComponent<TweenTransform>().PlayForward();
		}
		/// <summary>
		/// Finds optional child effects by name and starts each one hidden. The "A1" and "A2"
		/// children must exist under m_EvaluatePerfect, because their lookups are dereferenced
		/// directly.
		/// </summary>
		void Start () {
			int temp = Mathf.FloorToInt(m_fRootWidth);
			if(null != m_InputSign)
			{
				m_InputEffect = m_InputSign.gameObject.transform.FindChild("InputEffect").gameObject;
				if(null != m_InputEffect)
				{
					m_InputEffect.SetActive(false);
				}
				m_InputSign.depth = 16;
				NGUITools.SetActive(m_InputSign.gameObject , false);
			}
			
			
			if(null != m_ProgressSlider)
			{
				Transform temptransform = m_ProgressSlider.transform.FindChild("curPos");
				if(null != temptransform)
				{
					m_ProgressEffect = temptransform.gameObject;
				}
			}
			
			if(null != m_Combo)
			{
				m_ComboAnimation = m_Combo.gameObject.GetComponent<Animation>();
			}
			
			if(null != m_ComboText)
			{
				m_ComboTextAnimation = m_ComboText.gameObject.GetComponent<Animation>();
			}
			
			if(null != m_CompleteEffect)
			{
				Transform temp2 = m_CompleteEffect.transform.FindChild("effectAll");
				if(null != temp2)
				{
					m_CompleteEffectAll = temp2.gameObject;
					m_CompleteEffectAll.SetActive(false);
				}
				Transform temp3 = m_CompleteEffect.transform.FindChild("effectProgress");
				if(null != temp3)
				{
					m_CompleteEffectProgress = temp3.gameObject;
					m_CompleteEffectProgress.SetActive(false);
				}
			}
			if(null != m_CurScore)
			{
				m_CurScorePos = m_CurScore.gameObject.transform.localPosition;
			}
			
			if(null != m_EvaluateMiss)
			{
				m_MissAnimation = m_EvaluateMiss.gameObject.GetComponent<Animation>();
			}
			
			if(null != m_EvaluatePerfect)
			{
				m_PerfectS1 = m_EvaluatePerfect.transform.FindChild("A1").gameObject.GetComponent<UISprite>();
				m_PerfectA1 = m_EvaluatePerfect.transform.FindChild("A1").gameObject.GetComponent<Animation>();
				m_PerfectS2 = m_EvaluatePerfect.transform.FindChild("A2").gameObject.GetComponent<UISprite>();
				m_PerfectA2 = m_EvaluatePerfect.transform.FindChild("A2").gameObject.GetComponent<Animation>();
			}
			// Both pools start empty, so the first Create calls always build new objects.
			m_FreeSprite.Clear();
			m_FreeSpriteNote.Clear();
		}
		
		/// <summary>
		/// The Phase2 and Phase4 effects are looked up on first use. Phases None and One restore
		/// the blue look and hide the banners. Two only turns on the phase-2 effect. Three starts
		/// the scrolling banners. Four switches to the yellow sprites and the phase-4 effect.
		/// </summary>
		public void SetTeacherPhase(TeacherPhase teacherPhase)
		{
			if(null != m_PhaseEffect)
			{
				if(null == m_Phase2Effect)
					m_Phase2Effect = m_PhaseEffect.transform.FindChild("Phase2").gameObject;
				if(null == m_Phase4Effect)
					m_Phase4Effect = m_PhaseEffect.transform.FindChild("Phase4").gameObject;
			}
			m_CurTeacherPhase = teacherPhase;
			switch(teacherPhase)
			{
			case TeacherPhase.OneTeacher:
			case TeacherPhase.NoneTeacher:
				m_SurveyorLeft.spriteName = "Scintillation-area_1";
				m_SurveyorRight.spriteName = "SongBack";
				m_Surveyor.spriteName = "Determine-the-line_1" ;
				for(int i=0;i<m_Lights.Length ; i++)
				{
					m_Lights[i].spriteName = "bluesmall";
				}
				NGUITools.SetActive(m_Phase2Effect,false);
				NGUITools.SetActive(m_Phase4Effect,false);
				for(int i=0;i<Sprite_WantYou.Length;i++)
				{
					NGUITools.SetActive(Sprite_WantYou[i].gameObject,false);
				}
				break;
			case TeacherPhase.TwoTeacher:
				NGUITools.SetActive(m_Phase2Effect,true);
				break;
			case TeacherPhase.ThreeTeacher:
				for(int i=0;i<Sprite_WantYou.Length;i++)
				{
					Vector3 pos = Sprite_WantYou[i].gameObject.transform.localPosition;
					// Staggers the banners one screen width apart. With a root width of 1280,
					// sprite 0 starts at x = 1280 and sprite 1 at x = 2560.
					pos.x = m_fRootWidth *(i+1);
					Sprite_WantYou[i].gameObject.transform.localPosition = pos;
					NGUITools.SetActive(Sprite_WantYou[i].gameObject,true);
					// Banners are drawn faint at 20 % opacity.
					Sprite_WantYou[i].alpha = 0.2f;
				}
				break;
			case TeacherPhase.FourTeacher:
				m_SurveyorLeft.spriteName = "Scintillation-area_2";
				m_SurveyorRight.spriteName = "WantYou";
				m_Surveyor.spriteName = "Determine-the-line_2" ;
				for(int i=0;i<m_Lights.Length ; i++)
				{
					m_Lights[i].spriteName = "yellowSmall";
				}
				NGUITools.SetActive(m_Phase2Effect,false);
				NGUITools.SetActive(m_Phase4Effect,true);
				
				break;
			default:
				break;
			}
		}
		
		public UISprite InputSign
		{
			get{
				return m_InputSign ;
			}
		}
		
		public float MinHeight
		{
			get{
				return minheight ;
			}
		}
		
		public float MidiDeviation
		{
			get{
				return midideviation ;
			}
		}
		public float TimeToPos
		{
			get{
				return timeToPos ;
			}
		}
		
		/// <summary>
		/// Shows the input sign only when bInput is true. The glow effect is off in phase One and
		/// on in every other phase.
		/// </summary>
		public void ChangeSign(bool bInput , SoundScore.ScorePhase phase)
		{
			if(null == m_InputSign  )
				return ;
			
			NGUITools.SetActive(m_InputSign.gameObject , bInput);
			if(phase == SoundScore.ScorePhase.One)
			{
				if(null != m_InputEffect)
				{
					m_InputEffect.SetActive(false);
				}
			}
			else
			{
				if(null != m_InputEffect)
				{
					m_InputEffect.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Any vote other than Miss adds one to Combo. For example, the votes Great, Prefect, Miss
		/// give Combo values 1, 2, 0, and the combo widget is hidden on the third. The score popup
		/// is then reset to full opacity at its rest position, and the fade timer restarts.
		/// </summary>
		public void ChangeEvaluate(Vote vote, int CurScore ,int TotalScore , float durTime)
		{
			switch(vote)
			{
			case Vote.Miss:
				Combo = 0 ;
				break;
			default:
				Combo++ ;
				break;
			}
			if(vote == Vote.Miss)
			{
				NGUITools.SetActive(m_EvaluateMiss.gameObject , true) ;
				NGUITools.SetActive(m_EvaluatePerfect , false) ;
				m_MissAnimation.Play();
			}
			else
			{
				// Votes other than Amazing, Prefect and Great keep whatever sprite names the
				// previous vote left behind.
				switch(vote)
				{
				case Vote.Amazing:
					m_PerfectS1.spriteName = "AMAZING" ;
					m_PerfectS2.spriteName = "AMAZING" ;
					break ;
				case Vote.Prefect:
					m_PerfectS1.spriteName = "PERFECT" ;
					m_PerfectS2.spriteName = "PERFECT" ;
					break ;
				case Vote.Great:
					m_PerfectS1.spriteName = "great" ;
					m_PerfectS2.spriteName = "great" ;
					break ;
				}
				NGUITools.SetActive(m_EvaluateMiss.gameObject , false) ;
				NGUITools.SetActive(m_EvaluatePerfect.gameObject , true) ;
				m_PerfectA1.Play() ;
				m_PerfectA2.Play() ;
			}
			
			
			if(null != m_Combo)
			{
				if(Combo == 0)
				{
					NGUITools.SetActive(m_Combo.gameObject , false) ;
				}
				else
				{
					m_ComboText.text = ArtFontTrans.GetStringFormNum(EArtFontType.GameCombo, Combo) ;
					m_ComboTextAnimation.Play() ;
					// The combo pop animation plays only when the combo widget first appears.
					// Later increments animate only the number label.
					if(false == NGUITools.GetActive(m_Combo.gameObject))
					{
						m_ComboAnimation.Play() ;

						NGUITools.SetActive(m_Combo.gameObject , true) ;
						
					}
				}
			}
			m_EvaluateTotalTime = durTime ;
			NGUITools.SetActive(m_CurScore.gameObject , true) ;
			m_CurScore.alpha = 1f;
			m_CurScore.text = "+"+CurScore.ToString();
			
			m_CurScore.gameObject.transform.localPosition = m_CurScorePos ;
			m_SongScore.text = ArtFontTrans.GetStringFormNum(EArtFontType.VoiceScore, TotalScore) ;
			beginTime = Time.time ;//开始计时
		}
		
		/// <summary>
		/// Does the same score-popup reset as ChangeEvaluate but leaves the combo and the grade
		/// sprites untouched.
		/// </summary>
		public void ChangeScore(int CurScore , int TotalScore)
		{
			NGUITools.SetActive(m_CurScore.gameObject , true) ;
			m_CurScore.alpha = 1f;
			m_CurScore.text = "+"+CurScore.ToString();
			m_CurScore.gameObject.transform.localPosition = m_CurScorePos ;
			m_SongScore.text = ArtFontTrans.GetStringFormNum(EArtFontType.VoiceScore, TotalScore) ;
			beginTime = Time.time ;
		}
		
		void Update () {
			float offtime = Time.time - beginTime ;
			
			// The grade widgets hide themselves once their animations stop. Only A1 is checked for
			// the "perfect" group.
			if(!m_MissAnimation.isPlaying)
			{
				NGUITools.SetActive(m_EvaluateMiss.gameObject , false) ;
			}
			if(!m_PerfectA1.isPlaying)
			{
				NGUITools.SetActive(m_EvaluatePerfect , false) ;
			}
			if(NGUITools.GetActive(m_CurScore.gameObject))
			{
				Vector3 pos = m_CurScore.gameObject.transform.localPosition ;
				float alpha = m_CurScore.alpha ;
				// per is the number of seconds since beginTime. For example, at 0.5 s y = -6 + 15
				// = 9 and alpha = 0.5. The popup is hidden once alpha drops below 0.05, which is
				// after about 0.95 s.
				float per = offtime/1f;
				pos.y = -6f+per*30f ;
				alpha = 1f - per ;
				m_CurScore.gameObject.transform.localPosition = pos ;
				m_CurScore.alpha = alpha ;
				if(alpha < 0.05f)
				{
					NGUITools.SetActive(m_CurScore.gameObject , false) ;
				}
			}
			for(int i=0;i<Sprite_WantYou.Length;i++)
			{
				if(NGUITools.GetActive(Sprite_WantYou[i].gameObject))
				{
					Vector3 pos = Sprite_WantYou[i].gameObject.transform.localPosition ;
					// Moves 8 units per frame, so the scroll speed depends on the frame rate. When
					// a banner's right edge passes x = 0 it wraps back to the root width.
					pos.x -= 8f ;
					if(pos.x + Sprite_WantYou[i].width < 0)
						pos.x = (float)(m_fRootWidth) ;
					Sprite_WantYou[i].gameObject.transform.localPosition = pos ;
				}
			}
			
		}

		// Update lights
		public void UpdateLighting()
		{
			if(!m_TeacherCtrl.IsAssigned)
				return ;
			
			if(m_TeacherCtrl.IsAssigned && !m_bInitLight)
			{
				InitLightPos(m_SparkTime);
				m_bInitLight = true;
			}


            // Uses realtimeSinceStartup, so the blinking ignores Time.timeScale.
            float offtime = Time.realtimeSinceStartup - m_BeginSpark;
			if(offtime >= m_SparkTime)
			{
                // Carries any overshoot into the next period so the timing does not drift. For
                // example, with a 0.5 s interval and offtime 0.53, the start is set 0.03 s in the
                // past, so the next toggle comes 0.47 s later.
                m_BeginSpark = Time.realtimeSinceStartup - (offtime - m_SparkTime);
				// The lights alternate each period between small and big sprites, in yellow during
				// phase Four and blue otherwise.
				if(bSpark)
				{
					for(int i=0;i<m_Lights.Length;i++)
					{
						if(m_CurTeacherPhase == TeacherPhase.FourTeacher)
						{
							m_Lights[i].spriteName = "yellowsmall" ;
						}
						else
						{
							m_Lights[i].spriteName = "bluesmall" ;
						}
					}
				}
				else
				{
					for(int i=0;i<m_Lights.Length;i++)
					{
						if(m_CurTeacherPhase == TeacherPhase.FourTeacher)
						{
							m_Lights[i].spriteName = "yellowbig" ;
						}
						else
						{
							m_Lights[i].spriteName = "bluebig" ;
						}
					}
				}
				bSpark = !bSpark ;
			}
			
		}
		
		//Get a free note sprite for midi
		public MidiSpriteUICtrl CreateMidiSprite(bool bLegato)
		{
			MidiSpriteUICtrl midiSprte = null ;
			if(null == parent)
				return midiSprte;
			
			
			if(m_FreeSprite.Count >0)
			{
				midiSprte = m_FreeSprite.Peek() ;
				m_FreeSprite.Dequeue() ;
				NGUITools.SetActive(midiSprte.gameObject , true) ;
			}
			else
			{
				GameObject note_obj = Resources.Load("UI/SoundMode/MidiSprite") as GameObject ;
				GameObject Sprite = GameObject.Instantiate(note_obj) as GameObject ;
				midiSprte = Sprite.GetComponent<MidiSpriteUICtrl>();
				midiSprte.transform.parent = parent.transform ;
				midiSprte.transform.localScale = new Vector3(1f,1f,1f);
				midiSprte.Sprite.pivot = UIWidget.Pivot.Left ;
			}
			if(null != midiSprte)
			{
				midiSprte.Slider.value = 1f ;
				midiSprte.Label.color = new Color(1f,1f,1f,1f) ;
				NGUITools.SetActive(midiSprte.Legato.gameObject , bLegato) ;
			}
			return midiSprte ;
		}
		
		//Get a free note sprite for lyric
		public SpriteNote CreateNoteSprite(bool bLegato , bool bStar , bool bEnd)
		{
			SpriteNote lrc = null ;
			if(null == parent || null == lyricparent)
				return lrc ;
			
			
			if(m_FreeSpriteNote.Count >0)
			{
				lrc = m_FreeSpriteNote.Peek() ;
				m_FreeSpriteNote.Dequeue() ;
				NGUITools.SetActive(lrc.Lyric.gameObject , true) ;
				
			}
			else
			{
				lrc = new SpriteNote();
				
				GameObject lrc_obj = Resources.Load("UI/SoundMode/LrcLabel") as GameObject ;
				GameObject Sprite = GameObject.Instantiate(lrc_obj) as GameObject ;
				lrc.Lyric = Sprite.GetComponent<UILabel>();
				lrc.Lyric.transform.parent = lyricparent.transform ;
				lrc.Lyric.transform.localScale = new Vector3(1f,1f,1f);
			}
			
			if(null != lrc)
			{
				lrc.Lyric.color = new Color(1f , 1f , 1f , 1f) ;
			}
			return lrc ;
		}
		
		/// <summary>
		/// Hides the lyric and queues the note for reuse. The queue does not detect duplicates, so
		/// pushing the same note twice lets two callers receive it.
		/// </summary>
		public void PushFreeNoteSprite(SpriteNote noteSprite)
		{
			NGUITools.SetActive(noteSprite.Lyric.gameObject , false) ;
			m_FreeSpriteNote.Enqueue(noteSprite);
		}
		
		/// <summary>
		/// Hides the note sprite and queues its controller for CreateMidiSprite to reuse.
		/// </summary>
		public void PushFreeSprite(MidiSpriteUICtrl midiSprite)
		{
			NGUITools.SetActive(midiSprite.Sprite.gameObject , false) ;
			m_FreeSprite.Enqueue(midiSprite);
		}
		
		//Get the surveyor height
		public int GetSpectraHeight()
		{
			if(null != m_Surveyor)
			{
				if(null == m_SurveyorLeft)
				{
					m_SurveyorLeft = m_Surveyor.gameObject.transform.FindChild("Left").gameObject.GetComponent<UISprite>();
				}
				
				return m_SurveyorLeft.height ;
				
			}
			return 110;
		}
		
		/// <summary>
		/// Resets the HUD for a new song: it finds the surveyor parts, hides the grade, combo and
		/// score widgets, zeroes Combo, stores the blink interval, and returns to the no-teacher
		/// look. The phase reset relies on the surveyor parts found just above.
		/// </summary>
		public void InitSpectra(float SparkTime)
		{
			if(null != m_Surveyor)
			{
				if(null == m_SurveyorLeft)
				{
					m_SurveyorLeft = m_Surveyor.gameObject.transform.FindChild("Left").gameObject.GetComponent<UISprite>();
				}
				if(null == m_SurveyorRight)
				{
					m_SurveyorRight = m_Surveyor.gameObject.transform.FindChild("Right").gameObject.GetComponent<UISprite>();
				}
				
			}
			
			if(null != m_EvaluateMiss)
			{
				NGUITools.SetActive(m_EvaluateMiss.gameObject , false) ;
			}
			
			if(null != m_EvaluatePerfect)
			{
				NGUITools.SetActive(m_EvaluatePerfect , false) ;
			}
			
			if(null != m_Combo)
			{
				NGUITools.SetActive(m_Combo.gameObject , false) ;
			}
			if(null != m_CurScore)
			{
				NGUITools.SetActive(m_CurScore.gameObject , false) ;
			}
			
			Combo = 0 ;
			m_SparkTime = SparkTime;
			SetTeacherPhase(TeacherPhase.NoneTeacher);
			
			ClearCompleteSlider();
		}
		
		//init light position
		private void InitLightPos(float SparkTime)
		{
			if(null != m_MidiRight)
			{
				for(int i=0;i<m_TeacherCtrl.m_TeacherList.Length ; i++)
				{
					Vector3 pos = m_Lights[i].gameObject.transform.localPosition;
					pos.x = m_TeacherCtrl.m_TeacherList[i].Swivel.transform.localPosition.x + 30f;
					m_Lights[i].gameObject.transform.localPosition = pos;
				}
				
				m_SparkTime = SparkTime/(float)(2) ;
				
				// Starting the timer 0.2 s in the future delays the first toggle to 0.2 s plus the
				// interval.
				m_BeginSpark = Time.realtimeSinceStartup + 0.2f ;
			}
		}
		
		public void SetSongProgress(float progress)
		{
			if(null != m_ProgressSlider&& this.m_ProgressSlider.gameObject.activeSelf)
			{
				m_ProgressSlider.value = progress;
				if(null!=m_ProgressEffect)
				{
					Vector3 temppos = m_ProgressEffect.transform.localPosition;
					// Keeps the marker at the filled end of the bar. For example, a 600-wide
					// background at progress 0.25 puts it at x = 150.
					temppos.x = m_ProgressSlider.backgroundWidget.width*progress;
					m_ProgressEffect.transform.localPosition = temppos;
				}
			}
			if(null != this.m_ProgressSliderB && this.m_ProgressSliderB.gameObject.activeSelf)
			{
				m_ProgressSliderB.value = progress;
			}
		}
		
		public void SetSongInfo(string SongName)
		{
			m_SongInfo.text = SongName;
			m_SongScore.text = ArtFontTrans.GetStringFormNum(EArtFontType.VoiceScore, 0);
		}
		
		/// <summary>
		/// Resets the score display, progress, grade and combo widgets, and the completion bar. The
		/// Combo counter itself is reset only by InitSpectra or a Miss.
		/// </summary>
		public void Clear()
		{
			
			m_SongScore.text = ArtFontTrans.GetStringFormNum(EArtFontType.VoiceScore, 0) ;
			SetSongProgress(0f);
			if(null != m_EvaluateMiss)
			{
				NGUITools.SetActive(m_EvaluateMiss.gameObject , false) ;
			}
			
			if(null != m_EvaluatePerfect)
			{
				NGUITools.SetActive(m_EvaluatePerfect , false) ;
			}
			if(null != m_InputEffect)
			{
				m_InputEffect.SetActive(false) ;
			}
			
			if(null != m_Combo)
			{
				NGUITools.SetActive(m_Combo.gameObject , false) ;
			}
			
			ClearCompleteSlider();
		}
		/// <summary>
		/// In the empty state the fill and the moving effect are hidden, and the "all" effect is
		/// shown.
		/// </summary>
		public void ClearCompleteSlider()
		{
			if(null != m_CompleteSlider && null != m_CompleteFore)
			{
				NGUITools.SetActive(m_CompleteFore.gameObject , false);
				m_CompleteSlider.value = 0f ;
			}
			if(null != m_CompleteEffectProgress)
			{
				m_CompleteEffectProgress.SetActive(false);
			}
			if(null != m_CompleteEffectAll)
			{
				m_CompleteEffectAll.SetActive(true);
			}
		}
		
		/// <summary>
		/// Adds fValue to the completion bar. Once the value is non-zero, it shows the fill, hides
		/// the "all" effect and moves the progress effect to value times the foreground width. For
		/// example, 0.4 on a 500-wide bar puts it at x = 200.
		/// </summary>
		public void AddCompleteSlider(float fValue)
		{
			if(null != m_CompleteSlider && null != m_CompleteFore)
			{
				m_CompleteSlider.value += fValue ;
				if(m_CompleteSlider.value != 0f)
				{
					NGUITools.SetActive(m_CompleteFore.gameObject , true);
					m_CompleteEffectProgress.SetActive(true);
					Vector3 pos = m_CompleteEffectProgress.transform.localPosition;
					pos.x = m_CompleteSlider.value*m_CompleteSlider.foregroundWidget.width;
					m_CompleteEffectProgress.transform.localPosition = pos;
					m_CompleteEffectAll.SetActive(false);
				}
			}
		}
		
		///OnShowSoundSettingsUI 显示设置界面
		public void OnShowSoundSettingsUI()
		{
			Debug.Log("Show SoundSettins");
			m_UISettings.SetActive(true);
			
			if(CGameRoot.GetGameSystem<CSoundGamingLearnSys>().SysEnabled){
				CSoundGamingLearnSys m_SoundGamingLearnSys = //玩唱伴学主系统
					 CGameRoot.GetGameSystem<CSoundGamingLearnSys>();
				if(m_SoundGamingLearnSys!=null && m_SoundGamingLearnSys.m_dialogObj != null){
					//指导过程中的对话页
					SoundGamingDialog1_GuiderUICtrl guiderDialogUICtrl = 
						m_SoundGamingLearnSys.m_dialogObj.GetComponent<SoundGamingDialog1_GuiderUICtrl>();
					//指导过程
					guiderDialogUICtrl.NextStep();
				}
			
			}

		}
		
		public void ShowTopRightUI(bool bShow)
		{
			Container_TopRight.gameObject.SetActive(bShow);
		}
		public void ShowMidiUI(bool bShow)
		{
			Container_Midi.gameObject.SetActive(bShow);
		}
		
		public void ShowTopLeftUI(bool bShow)
		{
			Container_TopLeft.gameObject.SetActive(bShow);
		}
		
		public void ShowBottomUI(bool bShow)
		{
			Container_Bottom.gameObject.SetActive(bShow);
		}
		
		
		/// <summary>
		/// Swaps the read-only progress slider for the draggable slider B, or back. SetSongProgress
		/// then updates whichever of the two is active.
		/// </summary>
		public void ShowSliderControl(bool bShow)
		{
			m_ProgressSliderB.gameObject.SetActive(bShow);
			this.m_ProgressSlider.gameObject.SetActive(!bShow);
		}
		
		/// <summary>
		/// Activates the guider container and initializes the SoundGuiderUICtrl on this same
		/// GameObject.
		/// </summary>
		public void ShowGuiderUI(float fvalue, string songName)
		{
			SoundGuiderUICtrl guider = this.gameObject.GetComponent<SoundGuiderUICtrl>();
			this.Container_Guider.gameObject.SetActive(true);
			guider.Init();
		}
		
		public void HideGuiderUI(bool bImmediately)
		{
			SoundGuiderUICtrl guider = this.gameObject.GetComponent<SoundGuiderUICtrl>();
			guider.Close(bImmediately);
		}
		
		/// <summary>
		/// Brings back the guide dialog and the top UI only when the learn system exists, is
		/// enabled and has a dialog object.
		/// </summary>
		public void ShowBottomUIFinish(){
			CSoundGamingLearnSys m_SoundGamingLearnSys = //玩唱伴学主系统
				 CGameRoot.GetGameSystem<CSoundGamingLearnSys>();
			if(
				m_SoundGamingLearnSys!=null && //玩唱伴学主系统
				m_SoundGamingLearnSys.SysEnabled && //玩唱伴学主系统此时应开启着,否正可能会发生错误
				m_SoundGamingLearnSys.m_dialogObj != null // 指导过程中的对话页不为空
			)
			{
				m_SoundGamingLearnSys.m_dialogObj.SetActive(true);
				
				this.ShowTopLeftUI(true);
				this.ShowTopRightUI(true);
			}
			
			  

		}
		
		/// <summary>
		/// Destroys the settings panel created in Init. Later calls to OnShowSoundSettingsUI have
		/// no panel to show.
		/// </summary>
		public void ClearUI()
		{
		   Destroy(m_UISettings);
		   m_UISettings = null;
		}
		
		/// <summary>
		/// Seeks the core audio to slider B's value, but only when the CSoundGamingCore system is
		/// found.
		/// </summary>
		public void OnSliderDragFinished()
		{
			float value = m_ProgressSliderB.value;
			
			CSoundGamingCore system = CGameRoot.GetGameSystem<CSoundGamingCore>();
            if (null != system)
            {
				system.SetAudioPos(value);
			}
		}
		//声源滑动条指针
		public void OnProgressSlider()
		{
			UIButtonColor.State s = m_SliderBThumb.state;
			if(s == UIButtonColor.State.Pressed)
			{
				CSoundGamingCore system = CGameRoot.GetGameSystem<CSoundGamingCore>();
				if(null!=system)
				{
					system.Pause();
				}
			}
		}
}
