/*
 * Drives the end-of-song summary screen for two modes: rhythm floors (mSumType 0) and singing
 * (mSumType 1). Callers push results in through setters, which either write labels at once or
 * store fields such as mScore, mEvalType and mNewRecord. Start then launches ShowEffectCo, which
 * reads those fields in sequence, so they must be set before Start runs. The sequence reveals the
 * hidden children, counts up the score, plays the grade effect, and runs the star-box, level-up,
 * reward-box, push and teacher steps one after another. While it runs, mIsShowing blocks Update's
 * swipe handling; afterwards, swipes slide the page between the actor view and the detail view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ResTable;
using System.Diagnostics;

///总结界面
[AddComponentMenu("")]
public class CSummarizeUICtrl : CBaseUICtrl
{
	#region 下坠部分
	/// <summary>
	/// Carries the TweenPosition whose target Start sets to minus the adjusted width. MoveRight
	/// plays it forward and MoveLeft plays it in reverse.
	/// </summary>
	public GameObject RightMove = null;
	/// <summary>
	/// Start places this at x equal to the adjusted screen width.
	/// </summary>
	public GameObject Detail = null;

	/// <summary>
	/// Detail-panel grade sprites. ShowEffectCo enables only the one matching mEvalType; if the
	/// grade matches none of them, none is enabled.
	/// </summary>
	public UISprite Sprite_Eval_Detail_C = null;
	public UISprite Sprite_Eval_Detail_D = null;
	public UISprite Sprite_Eval_Detail_B = null;
	public UISprite Sprite_Eval_Detail_A = null;
	public UISprite Sprite_Eval_Detail_S = null;
	public UISprite Sprite_Eval_Detail_SSS = null;
	public UISprite Sprite_Eval_Detail_SS = null;
	public UILabel Label_Parnter0 = null;
	public UILabel Label_Parnter1 = null;
	public UILabel Label_Parnter2 = null;
	public UITexture Tex_Head0 = null;
	public UITexture Tex_Head1 = null;
	public UITexture Tex_Head2 = null;
	public UILabel Label_Great = null;
	public UILabel Label_SkillScore = null;
	public UILabel Label_Miss = null;
	public UILabel Label_Perfect = null;
	public UILabel Label_Amazing = null;
	public UILabel Label_JiaCengMeiLi = null;
	/// <summary>
	/// Four slots. SetIsRhythmSum hides all of them, PlayTeacherEffect resets them, and
	/// ShowEffectCo reveals the flagged ones in singing mode.
	/// </summary>
	public TeacherInfoUICtrl[] TeacherList = new TeacherInfoUICtrl[4];
    public  UISprite Sprite_DaoShi0;
    public UISprite Sprite_DaoShi1;
    public UISprite Sprite_DaoShi2;
    public UISprite Sprite_DaoShi3;
	/// <summary>
	/// Seconds between teacher reveal steps in ShowEffectCo; PlayTeacherEffect also hands it to
	/// each slot.
	/// </summary>
	public float DurPlayShowTeacher = 0.5f;
    
	public UILabel Label_ScoreDetail = null;
	public UILabel Label_AddGold = null;
	public UILabel Label_AddExp = null;

	private int mShowTeacherCount = 0;
	/// <summary>
	/// Set to 0 by SetIsRhythmSum and to 1 by SetIsSoundSum, and stays 0 if neither is called. It
	/// chooses which buttons scale in, whether CheckPush and the teacher reveal run, and what
	/// OnPlayBack does.
	/// </summary>
	private int mSumType;
	/// <summary>
	/// Filled from PlayTeacherEffect's bShow; entry i decides whether TeacherList[i] is revealed.
	/// </summary>
	private bool[] m_bShowTeacher = new bool[4];
	/// <summary>
	/// Seconds the detail grade and score are left alone before ShowEffectCo switches on every
	/// child.
	/// </summary>
	public float mWaitForEndShowTime = 5f;
	public UISprite Sprite_BgMid;

	public UILabel Label_Detail_SongName;
	public UILabel Label_DetailTitle;
	public UILabel Label_DetailFloorInfo;
	public UISprite Sprite_Detail_SoundBg;
	public UISprite Sprite_Detail_RhythmBg;
	public UITexture Tex_DetailSongIcon;
	public UILabel Label_FloorCondi;
	public UISprite Sprite_FloorFail = null;
	public UISprite Sprite_NewRecord;
	public UISprite Sprite_FloorSuc = null;
	/// <summary>
	/// Grade effect roots. PlayAnimation activates and restarts the one for the grade, and Leave
	/// deactivates all five.
	/// </summary>
	public GameObject eff_ui_finish_A_01 = null;
	public GameObject eff_ui_finish_B_01 = null;
	public GameObject eff_ui_finish_S_01 = null;
	public GameObject eff_ui_finish_SS_01 = null;
	public GameObject eff_ui_finish_SSS_01 = null;
	/// <summary>
	/// Grades C and D use these sprites with alpha and scale tweens instead of an effect root. The
	/// AudioSource on the D sprite plays for every grade.
	/// </summary>
	public UISprite Sprite_Eval_C_8;
	public UISprite Sprite_Eval_D_8;
	public UILabel Label_Score;
	public UILabel Label_SongName= null;
	public UILabel Label_FloorInfo = null;
	public UILabel Label_Title= null;
	public UISprite Sprite_SoundBg= null;
	public UISprite Sprite_RhythmBg= null;
	public UIButton Button_Back = null;
	#endregion

	#region 上推部分
	public GameObject DownMove = null;
	public UISprite Sprite_BtnReplay = null;
	/// <summary>
	/// Found by object name in Awake; stays null when the scene has no object called SceneCfg.
	/// </summary>
	private SceneCfg m_SceneCfg = null;

	public UIEventListener Sprite_BtnReplay_Listener = null;
	public UISprite Sprite_BtnRhyReplay = null;
	public UIEventListener Sprite_BtnRhyReplay_Listener = null ;
	public UISprite Sprite_BtnSave = null ;
	public UIEventListener Sprite_BtnSave_Listener = null ;
	public UISprite Sprite_BtnNextFloor = null;
	public UIEventListener Sprite_BtnNextFloor_Listener = null  ;
	public UISprite Sprite_BtnPlayback = null;
	public UIEventListener Sprite_BtnPlayback_Listener = null ;
	#endregion

	public UITexture Tex_SongIcon = null;
	public GameObject FloorDetail = null;
	public UILabel Label_RhySongName = null;
	public UILabel Label_SouSongName = null;
	public UISprite Sprite_RhySongNameBg = null;
	public UISprite Sprite_SouSongNameBg = null;
	public GameObject XuanYao = null;
	/// <summary>
	/// Enabled by ShowEffectCo only when SetNewRecord passed true.
	/// </summary>
	public TweenPosition NewRecordTween = null;

	public GameObject cntLeftUp = null;
	public GameObject cntRightUp = null;
	public GameObject cntDown = null;

	/// <summary>
	/// Start assigns this listener's onClick to EnterXuanYao.
	/// </summary>
	public UIEventListener Spritet_BtnXuanYao_Listener = null;
	//总结动画间隔时间
	public float ScoreAnimTimeLen = 1f;
	/// <summary>
	/// Tick length of the score count-up. ScoreAnimTimeLen / ScoreAnimTimeDura gives the number of
	/// steps, e.g. 1 / 0.05 = about 20.
	/// </summary>
	public float ScoreAnimTimeDura = 0.05f;
	//总结显示特效相关变量
	private Vector3 mEffectSkyLightMovePos = new Vector3(2.213895f, -0.7441711f, 1.284244f);
	private Vector3 mEffectSkyLightOriginPos;
	private GameObject mEffectSkyLight = null;
	private Vector3 mEffectFinishLightMovePos = new Vector3(1.868284f, 0.4464855f, 2.39f);
	private Vector3 mEffectFinishLightOriginPos;
	private GameObject mEffectFinishLight = null;
	private bool mNewRecord = false;
	private int mScore = 0;
	private ERhythmEvalType mEvalType;
	/// <summary>
	/// Toggled by the two delegates handed to CUsingHelper around ShowEffectCo's body; Update
	/// returns early while it is true.
	/// </summary>
	private bool mIsShowing;
	private bool mMoved;
	/// <summary>
	/// True while the left (actor) page is in view. MoveLeft and MoveRight each do nothing when the
	/// page is already on their side.
	/// </summary>
	private bool mIsLeft = true;
	public UILabel Label_VipText;

    /// <summary>
    /// Static, and read by ShowRewardBoxCo, which then clears it; it must be set again before each
    /// summary that should show the reward box.
    /// </summary>
    public static bool mShowReward = false;

	public string SongName
	{
		set
		{
			Label_SongName.text = value;
			Label_Detail_SongName.text = value;
		}
	}
	
	public string Artist
	{
		set
		{
		}
	}
	
	public string SongInfo
	{
		set
		{
		}
	}
	
	public int Amazing
	{
		set
		{
			Label_Amazing.text = value.ToString();
		}
	}

	public int Perfect
	{
		set
		{
			Label_Perfect.text = value.ToString();
		}
	}

	public int Great
	{
		set
		{
			Label_Great.text = value.ToString();
		}
	}

	public int Miss
	{
		set
		{
			Label_Miss.text = value.ToString();
		}
	}

	public int MaxCombo
	{
		set
		{

		}
	}

	public int FloorNum
	{
		set
		{
			// E.g. value 5 gives "[ffffff]第[d99a4b]5[ffffff]关". The NGUI color tags give the
			// number its own color, and the same text goes to both labels.
			string floorInfo = string.Format("[ffffff]第[d99a4b]{0}[ffffff]关", value);
			Label_FloorInfo.text = floorInfo;
			Label_DetailFloorInfo.text = floorInfo;
		}
	}

	/// <summary>
	/// Shows exactly one of the success and failure sprites, and colors the condition text with one
	/// tag for a pass and another for a fail.
	/// </summary>
	public void SetFloorInfo(bool pass, string condi)
	{
		Sprite_FloorSuc.gameObject.SetActive(pass);
		Sprite_FloorFail.gameObject.SetActive(!pass);

		if (pass)
			Label_FloorCondi.text = string.Format("[30ec21]{0}", condi);
		else
			Label_FloorCondi.text = string.Format("[ec2121]{0}", condi);
	}

	public Texture SongIcon
	{
		set
		{
			Tex_SongIcon.mainTexture = value;
			Tex_DetailSongIcon.mainTexture = value;
		}
	}

	public void SetCharmScore(int charmScore)
	{
		// With no friends in the selected list, the label shows +0 whatever score was passed.
		if (CGameRoot.GetGameSystem<CSelectFriendsSys>().FriendGIDList.Count == 0)
			charmScore = 0;
		Label_JiaCengMeiLi.text = string.Format("+{0}", charmScore);
	}
	
	public void SetReward(int gold, int exp)
	{
		Label_AddExp.text = string.Format("+{0}", exp);
		Label_AddGold.text = string.Format("+{0}", gold);

		// For VIP level n above 0, record n - 1 of table 22 is read.
		int nVIP = (int)CGameRoot.GetGameSystem<PlayerSys>().self.VIP;
		if (0 < nVIP)
		{
			RecordTable<ResVipPrivilege> tableVip = CGameRoot.GetGameSystem<CRecordMgrSys>().LoadTable<ResVipPrivilege>(22);
			ResVipPrivilege resVip = tableVip.GetRecord(nVIP - 1);
			int nParam = 0;
			// Scans the first eight privilege entries. The last one with iType 2 supplies iParam1,
			// e.g. 10 gives "EXP+10%"; if none matches, the label reads "EXP+0%".
			for (int i = 0; i < 8; ++i)
			{
				if (resVip.astPrivileges[i].iType == 2)
				{
					nParam = resVip.astPrivileges[i].iParam1 ;
				}
			}
			Label_VipText.text = "EXP+" + nParam.ToString() + "%";
			Label_VipText.gameObject.SetActive(true);
		}
		else
		{
			Label_VipText.gameObject.SetActive(false);
		}
	}
	#region 系统函数

	/// <summary>
	/// Runs before Start. The children hidden here only come back when ShowEffectCo activates them
	/// all after mWaitForEndShowTime.
	/// </summary>
	void Awake()
	{
		//尝试从场景中获取场景配置，以实现总结场景中的背景切换
		GameObject cfgObj = GameObject.Find("SceneCfg");
		if (cfgObj)
		{
			m_SceneCfg = cfgObj.GetComponent<SceneCfg>();
		}

		//默认关闭自身的所有子物体（其他界面需要在重写OnEnter时打开子物体），
		//与OPGemUpgradeUICtrl不同的是这里的子物体是同一个Panel的，故不需要递归
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Lays out the page for the current screen width and zeroes the score label. It then starts
	/// ShowEffectCo, whose first step already reads mEvalType and mScore.
	/// </summary>
	void Start()
	{
        float nAjust = UIRoot.GetAjustWidth();
		XuanYao.SetActive(false);
        Detail.transform.localPosition = new Vector3(nAjust, 0.0f, 0.0f);

        TweenPosition tp = RightMove.GetComponent<TweenPosition>();
        tp.to = new Vector3(-nAjust, 0.0f, 0.0f);

		Label_Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, 0);
		Spritet_BtnXuanYao_Listener.onClick = delegate(GameObject go)
		{
			EnterXuanYao();
		};
		
		StartCoroutine(ShowEffectCo());
	}

	//进入宣瑶
	private void EnterXuanYao()
	{
		DownMove.SetActive(false);
		XuanYao.SetActive(false);
		cntLeftUp.SetActive(false);
		CShareSys shareSys = CGameRoot.GetGameSystem<CShareSys>();
		EShareTag tag = EShareTag.NONE;
		switch (CGameRoot.CurState)
		{
			case EStateType.SoundSummarize:
			{
				tag = EShareTag.SONG_SCORE;
				break;
			}
			case EStateType.RhythmSummarize:
			{
				tag = EShareTag.FLOOR_SCORE;
				break;
			}
		}
		shareSys.SharePhoto(tag, delegate()
		                    {
			DownMove.SetActive(true);
			XuanYao.SetActive(!shareSys.ShareDone);
			cntLeftUp.SetActive(true);
			cntRightUp.SetActive(true);
		});
	}

	/// <summary>
	/// The effects are instantiated without a parent, so they are not under this UI; they are
	/// destroyed here so they do not outlive it.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		Destroy(mEffectFinishLight);
		Destroy(mEffectSkyLight);
		mEffectFinishLight = null;
		mEffectSkyLight = null;
	}

	/// <summary>
	/// Sets up the rhythm-floor layout: teacher slots hidden, only the rhythm replay and possibly
	/// next-floor button active, and the rhythm backgrounds and titles shown.
	/// </summary>
	public void SetIsRhythmSum(bool floorPassed)
	{
		mSumType = 0;
		for (int i = 0; i < TeacherList.Length; i++)
		{
			TeacherList[i].gameObject.SetActive(false);
		}
		
		Sprite_BtnPlayback.gameObject.SetActive(false);
		Sprite_BtnSave.gameObject.SetActive(false);
		Sprite_BtnReplay.gameObject.SetActive(false);
		Sprite_BtnRhyReplay.gameObject.SetActive(true);
		if (floorPassed)
		{
			//交换Sprite_BtnReplay和Sprite_BtnNextFloor的父物体位置
			Vector3 pos = Sprite_BtnReplay.transform.parent.localPosition;
			Sprite_BtnReplay.transform.parent.localPosition = Sprite_BtnNextFloor.transform.parent.localPosition;
			Sprite_BtnNextFloor.transform.parent.localPosition = pos;
			Sprite_BtnNextFloor.gameObject.SetActive(true);
		}
		else
		{
			Sprite_BtnNextFloor.gameObject.SetActive(false);
		}
		
		Label_FloorInfo.gameObject.SetActive(true);
		Sprite_RhythmBg.gameObject.SetActive(true);
		Sprite_SoundBg.gameObject.SetActive(false);
		Sprite_Detail_RhythmBg.gameObject.SetActive(true);
		Sprite_Detail_SoundBg.gameObject.SetActive(false);
		Label_Title.text = "闯关";
		Label_DetailTitle.text = "闯关";
		FloorDetail.gameObject.SetActive(true);
		Label_RhySongName.gameObject.SetActive(true);
		Label_SouSongName.gameObject.SetActive(false);
		Sprite_RhySongNameBg.gameObject.SetActive(true);
		Sprite_SouSongNameBg.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets up the singing layout: playback, save and replay buttons on, floor-only widgets off.
	/// Teacher slots are left as they are.
	/// </summary>
	public void SetIsSoundSum()
	{
		mSumType = 1;
		Sprite_BtnPlayback.gameObject.SetActive(true);
		Sprite_BtnSave.gameObject.SetActive(true);
		Sprite_BtnReplay.gameObject.SetActive(true);
		Sprite_BtnRhyReplay.gameObject.SetActive(false);
		Sprite_BtnNextFloor.gameObject.SetActive(false);
		Label_FloorInfo.gameObject.SetActive(false);
		Sprite_RhythmBg.gameObject.SetActive(false);
		Sprite_SoundBg.gameObject.SetActive(true);
		Sprite_Detail_RhythmBg.gameObject.SetActive(false);
		Sprite_Detail_SoundBg.gameObject.SetActive(true);
		Label_Title.text = "唱歌";
		Label_DetailTitle.text = "唱歌";
		FloorDetail.gameObject.SetActive(false);
		Label_RhySongName.gameObject.SetActive(false);
		Label_SouSongName.gameObject.SetActive(true);
		Sprite_RhySongNameBg.gameObject.SetActive(false);
		Sprite_SouSongNameBg.gameObject.SetActive(true);
	}

	//设置评级动画
	public void SetEval(ERhythmEvalType evalType)
	{
		mEvalType = evalType;
	}

	public void SetNewRecord(bool newRecord)
	{
		mNewRecord = newRecord;
	}

    /// <summary>
    /// Runs only when the player's bLevelUp flag is set. It hides the surrounding UI and actors,
    /// waits for the shared level-up coroutine, restores everything, then clears the flag so the
    /// level-up shows once.
    /// </summary>
    IEnumerator ShowLevelUpCo()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();

        if (playerSys.self.bLevelUp == true)
        {
			XuanYao.SetActive(false);
			cntLeftUp.SetActive(false);
			cntRightUp.SetActive(false);
			DownMove.SetActive(false);
            CGameRoot.GetGameSystem<CActorSys>().HideALLPlayer();

            yield return StartCoroutine(CUtility.ShowLevelUpCo());

            CGameRoot.GetGameSystem<CActorSys>().ShowAllPlayer();
			cntLeftUp.SetActive(true);
			cntRightUp.SetActive(true);
			DownMove.SetActive(true);
            playerSys.self.bLevelUp = false;
        }
    }
	//检查推送数据
	void CheckPush()
	{
		CRecordSaveHelper saveHelper = CGameRoot.GetGameSystem<CRecordSaveHelper>();
		if (saveHelper.mIsSaved)
		{
			return;
		}

		if (mEvalType >= ERhythmEvalType.S)
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "您的作品已达到推送条件，上传后可以推送给更多的玩家，现在马上上传吧！",
			                                              delegate(EMsgBoxBtnType btnType, bool hideByCode)
			{
				if (btnType == EMsgBoxBtnType.Yes)
				{
					StartCoroutine(DoPushCo());
				}
			});
		}
	}

	//执行推送数据
	IEnumerator DoPushCo()
	{
		// Waits one frame after the message-box callback before saving. Upload starts only if the
		// save reports success.
		yield return null;
		//保存
		CRecordSaveHelper helper = CGameRoot.GetGameSystem<CRecordSaveHelper>();
		helper.Save(delegate(bool bSucess)
		            {
			if (bSucess)
			{
				StartCoroutine(DoUpload());
			}
		});
	}

	/// <summary>
	/// Starts the upload and keeps a mask up while polling IsUploading every frame, feeding
	/// UploadProgress, truncated to int, to the mask. On success it opens the player's own song
	/// list. Nothing happens when there is no local song.
	/// </summary>
	IEnumerator DoUpload()
	{
		CRecordSaveHelper helper = CGameRoot.GetGameSystem<CRecordSaveHelper>();
		if (helper.mLocalSong != null)
		{
			helper.mLocalSong.Upload();
			using(new MaskHolder(1))
			{
				CMaskSys maskSys = CGameRoot.GetGameSystem<CMaskSys>();
				maskSys.SetDescribe("正在上传作品！");
				while (helper.mLocalSong.IsUploading)
				{
					maskSys.SetPercent((int)helper.mLocalSong.UploadProgress);
					yield return null;
				}
				
				if (helper.mLocalSong.mbSucess == true)
				{
					ulong uPlayerId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
					NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
					npis.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, uPlayerId);
				}
				
				UnityEngine.Debug.Log("Upload Finished!");
			}
		}
	}

	IEnumerator ShowEffectCo()
	{
		using(new CUsingHelper(
			delegate{ mIsShowing = true; },
			delegate{ mIsShowing = false; }
		))
		{	//评级
			if (mEvalType == ERhythmEvalType.C)
			{
				Sprite_Eval_Detail_C.enabled = true;
			}
			else if (mEvalType == ERhythmEvalType.D)
			{
				Sprite_Eval_Detail_D.enabled = true;
			}
			else if (mEvalType == ERhythmEvalType.SSS)
			{
				Sprite_Eval_Detail_SSS.enabled = true;
			}
			else if(mEvalType == ERhythmEvalType.SS)
			{
				Sprite_Eval_Detail_SS.enabled = true;
			}
			else if (mEvalType == ERhythmEvalType.S)
			{
				Sprite_Eval_Detail_S.enabled = true;
			}
			else if (mEvalType == ERhythmEvalType.A)
			{
				Sprite_Eval_Detail_A.enabled = true;
			}
			else if (mEvalType == ERhythmEvalType.B)
			{
				Sprite_Eval_Detail_B.enabled = true;
			}
			
			// Uses mScore before the clamp further down, so the detail label shows the stored
			// value unchanged.
			Label_ScoreDetail.text = ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, mScore);
			
			yield return new WaitForSeconds(mWaitForEndShowTime);
			
			// Re-enables every child that Awake hid, then hides the share button again until the
			// end of the sequence.
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(true);
			}
			XuanYao.SetActive(false);
			// 展示大厅背景效果
			GameObject prefab = Resources.Load("Prefabs/Effect/EFF_skylight_01") as GameObject;
			if (prefab != null)
			{
				mEffectSkyLight = Instantiate(prefab) as GameObject;
				mEffectSkyLightOriginPos = mEffectSkyLight.transform.position;
			}
			prefab = Resources.Load("Prefabs/Effect/EFF_FinishLight_01") as GameObject;
			if (prefab != null)
			{
				mEffectFinishLight = Instantiate(prefab) as GameObject;
				mEffectFinishLightOriginPos = mEffectFinishLight.transform.position;
			}
			
			yield return new WaitForSeconds(1f);
			
			//下移体参数
			TweenPosition tweenPos = null;
			TweenScale tweenScale = null;
			// The mode picks which button parents scale in; the back button's parent slides in for
			// both modes.
			if (mSumType == 0)
			{
				tweenScale = Sprite_BtnNextFloor.transform.parent.GetComponent<TweenScale>();
				tweenScale.enabled = true;
				tweenScale = Sprite_BtnRhyReplay.transform.parent.GetComponent<TweenScale>();
				tweenScale.enabled = true;
			}
			else
			{
				tweenScale = Sprite_BtnReplay.transform.parent.GetComponent<TweenScale>();
				tweenScale.enabled = true;
				tweenScale = Sprite_BtnSave.transform.parent.GetComponent<TweenScale>();
				tweenScale.enabled = true;
				tweenScale = Sprite_BtnPlayback.transform.parent.GetComponent<TweenScale>();
				tweenScale.enabled = true;
			}
			tweenPos = Button_Back.transform.parent.GetComponent<TweenPosition>();
			tweenPos.enabled = true;
			
			
			
			//总结分数动画
			mScore = Mathf.Max(0, mScore);
			
			int curScore = 0;
			// E.g. mScore 12345 with 20 steps gives a delta of 617. The label shows 0, 617, up to
			// 12340 (21 ticks), then the exact 12345. Max(1, …) keeps small scores finishing: 7
			// gives a delta of 1, and a score of 0 skips the loop.
			int scoreDelta = Mathf.Max(1, (int)(mScore / (ScoreAnimTimeLen / ScoreAnimTimeDura)));
			while (curScore < mScore)
			{
				yield return new WaitForSeconds(ScoreAnimTimeDura);
				Label_Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, curScore);
				Label_Score.audio.Play();
				curScore += scoreDelta;
			}
			yield return new WaitForSeconds(ScoreAnimTimeDura);
			Label_Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, mScore);
			yield return new WaitForSeconds(0.3f);
			// Plays the grade sound for every grade before the grade-specific visual.
			Sprite_Eval_D_8.gameObject.audio.Play();
			if (mEvalType == ERhythmEvalType.C)
			{
				Sprite_Eval_C_8.enabled = true;
				Sprite_Eval_C_8.GetComponent<TweenAlpha>().PlayForward();
				Sprite_Eval_C_8.GetComponent<TweenScale>().PlayForward();
			}
			else if (mEvalType == ERhythmEvalType.D)
			{
				Sprite_Eval_D_8.enabled = true;
				Sprite_Eval_D_8.GetComponent<TweenAlpha>().PlayForward();
				Sprite_Eval_D_8.GetComponent<TweenScale>().PlayForward();
			}
			else if (mEvalType == ERhythmEvalType.SSS)
			{
				PlayAnimation(eff_ui_finish_SSS_01);
			}
			else if(mEvalType == ERhythmEvalType.SS)
			{
				PlayAnimation(eff_ui_finish_SS_01);
			}
			else if (mEvalType == ERhythmEvalType.S)
			{
				PlayAnimation(eff_ui_finish_S_01);
			}
			else if (mEvalType == ERhythmEvalType.A)
			{
				PlayAnimation(eff_ui_finish_A_01);
			}
			else if (mEvalType == ERhythmEvalType.B)
			{
				PlayAnimation(eff_ui_finish_B_01);
			}
			
			yield return new WaitForSeconds(1f);

            #region 升星
            // Star box, level-up and reward box run strictly one after another, each waiting for
            // the previous one to finish.
            yield return StartCoroutine(ShowStarPointBoxCo());

            yield return StartCoroutine(ShowLevelUpCo());
            #endregion

			#region 奖赏宝箱
			yield return StartCoroutine(ShowRewardBoxCo());
			#endregion
			//检查推送
			if(mSumType == 1)
			{
				CheckPush();
			}
			
			if (mNewRecord)
			{
				NewRecordTween.enabled = true;
				Sprite_NewRecord.gameObject.SetActive(true);
				yield return new WaitForSeconds(1f);
			}

			if (mSumType == 1)
			{
				// Every one of the four slots after the first costs DurPlayShowTeacher even when
				// it is not flagged, e.g. 0.5 gives 1.5 s plus the 1 s wait after the loop.
				for (int i = 0;i<4;++i)
				{
					if (i != 0 )
						yield return new WaitForSeconds(DurPlayShowTeacher);

					if (m_bShowTeacher[i] == true)
						TeacherList[i].ShowTeacher();
				}
				yield return new WaitForSeconds(1f);
			}
			// The share button becomes available only after the whole sequence.
			XuanYao.SetActive(true);

			//移动至新手引导步骤出进行新手引导的跳转
			GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
			// When guide index 3 is showing and its current UI carries
			// SoundGamingProcessGuiderUICtrl, the guide is advanced one step.
			if (guiderSys != null && guiderSys.m_bIsShowing[3]
			    && guiderSys.m_curGuiderUI != null)
			{
				SoundGamingProcessGuiderUICtrl sgpgUI = guiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
				if (sgpgUI != null)
				{
					sgpgUI.NextStep();
				}
			}
		}
	}

	/// <summary>
	/// Polls a local flag that the ShowUI callback sets, once per frame. m_bShow is cleared whether
	/// or not the box was shown.
	/// </summary>
	IEnumerator ShowStarPointBoxCo()
	{
		StarPointBoxSys starPointBoxSys = CGameRoot.GetGameSystem<StarPointBoxSys>();
		if(starPointBoxSys.m_bShow)
		{
			XuanYao.SetActive(false);
			cntLeftUp.SetActive(false);
			cntRightUp.SetActive(false);
			cntDown.SetActive(false);
			CGameRoot.GetGameSystem<CActorSys>().HideALLPlayer();

			bool finish = false;
			starPointBoxSys.ShowUI(
				delegate()
				{
					finish = true;
				});
			
			while(!finish)
				yield return null;
			
			starPointBoxSys.CloseUI();
			CGameRoot.GetGameSystem<CActorSys>().ShowAllPlayer();
			cntLeftUp.SetActive(true);
			cntRightUp.SetActive(true);
			cntDown.SetActive(true);
			XuanYao.SetActive(true);
		}
		starPointBoxSys.m_bShow = false;
	}

    /// <summary>
    /// Same pattern as ShowStarPointBoxCo, driven by the static mShowReward, which is cleared
    /// afterwards in either case.
    /// </summary>
    IEnumerator ShowRewardBoxCo()
    {
        if (mShowReward)
        {
            XuanYao.SetActive(false);
            cntLeftUp.SetActive(false);
            cntRightUp.SetActive(false);
            cntDown.SetActive(false);
            CGameRoot.GetGameSystem<CActorSys>().HideALLPlayer();

            CRewardBoxSys rewardBoxSys = CGameRoot.GetGameSystem<CRewardBoxSys>();

            bool finish = false;
            rewardBoxSys.ShowUI(delegate() { finish = true; });
            while (!finish)
                yield return null;

            rewardBoxSys.CloseUI();
            CGameRoot.GetGameSystem<CActorSys>().ShowAllPlayer();
            cntLeftUp.SetActive(true);
            cntRightUp.SetActive(true);
            cntDown.SetActive(true);
            XuanYao.SetActive(true);
        }

        mShowReward = false;
    }

	//播放系统特效
	void PlayAnimation(GameObject rootObj)
	{
		rootObj.SetActive(true);
		foreach (Animation anim in rootObj.GetComponentsInChildren<Animation>())
		{
			foreach (AnimationState state in anim)
			{
				state.time = 0;
			}
			anim.Play();
		}
		foreach (ParticleSystem particle in rootObj.GetComponentsInChildren<ParticleSystem>())
		{
			particle.time = 0;
			particle.Play();
		}
	}

	public void SetScore(int score)
	{
		// The value is clamped to at least 0 only inside ShowEffectCo's count-up.
		mScore = score;
	}
	
	public void SetSkillScore(int skillScore)
	{
		Label_SkillScore.text = skillScore.ToString();
	}

	/// <summary>
	/// In rhythm mode this only pauses CTimeMgr. In singing mode it returns silently if any of the
	/// three systems is missing, and otherwise hands the current song to playback, whose callback
	/// returns through CSoundSum.
	/// </summary>
	void OnPlayBack()
	{
		if (mSumType == 0)
		{
			CTimeMgr gSys = CGameRoot.GetGameSystem<CTimeMgr>();
			gSys.Pause();
		}
		else
		{
			CSoundGamingCore soundGamingSystem = CGameRoot.GetGameSystem<CSoundGamingCore>();
			if(soundGamingSystem == null)
			{
				return;
			}
			CSoundPlayBack soundPlayBackSystem = CGameRoot.GetGameSystem<CSoundPlayBack>();
			if(soundPlayBackSystem == null)
			{
				return;
			}

			SelectSongSys selectSong = CGameRoot.GetGameSystem<SelectSongSys>();
			if(selectSong == null)
			{
				return;
			}

			Song song = selectSong.CurrentSelectSong;

			soundPlayBackSystem.PlayBack(song,delegate()
          {
             CGameRoot.GetGameSystem<CSoundSum>().ReturnFromPlayBack();
          });

		}
	}

	/// <summary>
	/// bShow needs at least as many entries as TeacherList (four), or indexing throws. Each slot is
	/// cleared and reinitialised with its index and the reveal delay.
	/// </summary>
	public void PlayTeacherEffect(int teacherCnt , bool[] bShow)
	{
		mShowTeacherCount = teacherCnt;
		for(int i = 0;i < TeacherList.Length;++i)
		{
			m_bShowTeacher[i] = bShow[i];
			TeacherList[i].Clear();
			TeacherList[i].SetTeacherUICtrl(null,i, DurPlayShowTeacher);
		}
	}

	#region Page右移左移功能
	/// <summary>
	/// Reads touches only once ShowEffectCo has finished. A finished touch longer than 100 units
	/// within 45° of left calls MoveRight, and one within 45° of right calls MoveLeft. E.g. (-150,
	/// 30) has length about 153 and is about 11° from left, so it calls MoveRight.
	/// </summary>
	void Update()
	{
		if (mIsShowing)
		{
			return;
		}

		for (int i = 0; i < TouchSimulator.TouchesLen; ++i)
		{
			if (TouchSimulator.Touches[i].phase == TouchPhase.Ended)
			{
				Vector3 v = TouchSimulator.Touches[i].position - TouchSimulator.Touches[i].startPosition;
				float left = Vector3.Angle(v, Vector3.left);
				float right = Vector3.Angle(v, Vector3.right);
				if (v.magnitude > 100)
				{	//滑动量太小时不响应
					if (left < 45)
					{
						MoveRight();
						mMoved = true;
					}
					else if (right < 45)
					{
						MoveLeft();
						mMoved = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reverses the page tween, shows the summary actor and lerps both effects back to their
	/// origins over 1 s.
	/// </summary>
	void MoveLeft()
	{
		if (mIsLeft)
		{
			return;
		}
		
		mIsLeft = true;
		//移动音频条
		TweenPosition tweenPos = RightMove.GetComponent<TweenPosition>();
		tweenPos.PlayReverse();
		//展示人物
		CSumActorSys actorSys = CGameRoot.GetGameSystem<CSumActorSys>();
		actorSys.ShowPlayer();
		//移动物体
		StartCoroutine(MoveObject(mEffectSkyLight, mEffectSkyLightMovePos, mEffectSkyLightOriginPos, 1));
		StartCoroutine(MoveObject(mEffectFinishLight, mEffectFinishLightMovePos, mEffectFinishLightOriginPos, 1));
	}
	
	/// <summary>
	/// Lerps by the fraction of elapsed time, then snaps to the target, so the object ends exactly
	/// on it even when the last frame overshoots. E.g. with duration 1 and frames of 0.25 s, t
	/// takes 0, 0.25, 0.5, 0.75, then the snap.
	/// </summary>
	IEnumerator MoveObject(GameObject obj, Vector3 from, Vector3 to, float duration)
	{
		float time = 0;
		while (time < duration)
		{
			obj.transform.position = Vector3.Lerp(from, to, time / duration);
			time += Time.deltaTime;
			yield return null;
		}
		obj.transform.position = to;
	}
	
	/// <summary>
	/// Plays the page tween forward, hides the summary actor, lerps both effects to their move
	/// positions and tells the active guide that the page moved.
	/// </summary>
	void MoveRight()
	{
		if (!mIsLeft)
		{
			return;
		}
		
		mIsLeft = false;
		
		//移动音频条
		TweenPosition tweenPos = RightMove.GetComponent<TweenPosition>();
		tweenPos.PlayForward();
		//展示人物
		CSumActorSys actorSys = CGameRoot.GetGameSystem<CSumActorSys>();
		actorSys.HidePlayer();
		//移动物体
		StartCoroutine(MoveObject(mEffectSkyLight, mEffectSkyLightOriginPos, mEffectSkyLightMovePos, 1));
		StartCoroutine(MoveObject(mEffectFinishLight, mEffectFinishLightOriginPos, mEffectFinishLightMovePos, 1));

        //移动至新手引导步骤出进行新手引导的跳转
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (guiderSys != null && guiderSys.m_bIsShowing[3]
            && guiderSys.m_curGuiderUI != null)
        {
            SoundGamingProcessGuiderUICtrl sgpgUI = guiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
            if (sgpgUI != null)
            {
                sgpgUI.OnShowMoveLeft();
            }
        }
	}
	
	//离开本页面时调用，需要关闭特效等
	public void Leave()
	{
		gameObject.GetComponent<TweenAlpha>().enabled = true;
		eff_ui_finish_SSS_01.SetActive(false);
		eff_ui_finish_SS_01.SetActive(false);
		eff_ui_finish_S_01.SetActive(false);
		eff_ui_finish_A_01.SetActive(false);
		eff_ui_finish_B_01.SetActive(false);
	}
	#endregion
	#endregion

	/// <summary>
	/// Saves the recording. On success, and only if CPlayerInfoSys exists, it offers to open the
	/// player's song list for upload.
	/// </summary>
	void OnSaveAudio()
	{
		CGameRoot.GetGameSystem<CRecordSaveHelper>().Save(
		delegate(bool bSucess)
		{
			if (bSucess == false)
				return;
			CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
			if (playerInfoSys == null)
			{
				return;
			}

			CGameRoot.GetGameSystem<MessageBoxSys>().Show(EMsgBoxType.OKCancel, "提示", "保存成功！是否前往作品列表上传作品？", "前往上传", "留在此页" ,
				delegate(EMsgBoxBtnType btnType, bool hideByCode)
				{
					if (btnType == EMsgBoxBtnType.Yes)
					{
						ulong uPlayerId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
						NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
						npis.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, uPlayerId);
					}
				}
			);
		});
	}

	/// <summary>
	/// A null name leaves everything unchanged. Names are cut to four characters ("ABCDEF" gives
	/// "ABCD"), and idx values other than 0 to 2 are ignored.
	/// </summary>
	public void SetPlayer(int idx, Texture tex, string name)
	{
		if (name == null)
			return;

		string nickName = name.Substring(0, Mathf.Min(name.Length, 4));
		if (idx == 0)
		{
			Tex_Head0.mainTexture = tex;
			Label_Parnter0.text = nickName;
		}
		else if (idx == 1)
		{
			Tex_Head1.mainTexture = tex;
			Label_Parnter1.text = nickName;
		}
		else if (idx == 2)
		{
			Tex_Head2.mainTexture = tex;
			Label_Parnter2.text = nickName;
		}
	}
}
