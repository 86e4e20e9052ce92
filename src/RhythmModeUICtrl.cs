/*
 * Lays out and animates the rhythm game's input board. IntialCoordin sizes the board to the screen
 * through a height-based scale factor, builds the panel mesh and places the buttons, combo and
 * judgement; the public methods then play hit, miss, grade, combo and button effects during play.
 * Initial must run before other calls, since it computes the scale, board coordinates and cached
 * button materials they use. It also starts the coroutines that expire grade displays and pulse
 * the arrows. Effects that carry an AutoDeactive component are switched off by it once their
 * longest animation or particle run ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Turns its object off once m_TotalTime seconds have passed since m_StartTime, but only while
/// m_bStart is set; PlayAnimation arms these three fields. Clearing the flag means the object stays
/// active the next time it is enabled, until it is armed again.
/// </summary>
public class AutoDeactive : MonoBehaviour
{
	public float m_TotalTime = 0.0f;
	public bool m_bStart = false;
	public float m_StartTime = 0.0f;
	// Update is called once per frame
	void Update () 
	{
		if( this.m_bStart && ( this.m_StartTime + this.m_TotalTime < Time.time ) )
		{
			this.gameObject.SetActive(false);
			this.m_bStart = false;
		}
	}
}

public class CRhyBoardCtrl : MonoBehaviour 
{
    // 相对ipad尺寸的修正
    private const 	float 	cScreenAjustMaxHeight = 640.0f;
	// 圆点的y坐标距离屏幕底边的距离.
	private const 	float 	cBoardCenterY 			= 90.0f;
	// 圆点的隐藏时候的坐标
	private const 	float	cBoardHideCenterY 		= -200.0f;
	// 圆形与按钮之间的间距.
	private const 	float 	cBtnSpaceX 				= 117.0f;
	
	// panel纵坐标.
	private const 	float 	cPannelY 				= 135.0f;
	// 背景纹理的位置.
	private const 	float 	cPannelTexLeft 			= 100.0f;
	/// <summary>
	/// The texture is 960 px wide, with a 100 px left region and a 746 px right region; the 114 px
	/// between them is the judge area that BuildPannelMesh keeps at fixed width.
	/// </summary>
	private const	float 	cPannelTexRight 		= 746.0f;
	private const 	float 	cPannelTexWidth 		= 960.0f;
	private const 	float 	cPannelTexHalfHeight 	= 50.0f;
	
	// 钢琴快速下落锥度
	private const 	float	cNoteDispearLen = -10.0f;
	
	// 连击与评价的坐标.
	private const 	float	cComboY 				= 196.4f;
	private const 	float 	cJugeEvalY 				= 86.0f;
	
	// 评价的显示持续时间
	private const 	float 	cEvalDuration 			= 2.0f;
	
	// 显示出现和隐藏消失的时间	
	public const 	float 	cShowHideTime 			= 0.8f;
	private const 	float 	cMissEffDuration 		= 0.4f;
	private const 	float 	cArrowShowDuration 		= 1.0f;
	private const 	int 	cArrowShowTimes 		= 3;
	
	private const 	float 	cComboNumWidth = 40.0f;
	
	
	public 	GameObject 	mLeftBtn;
	public 	GameObject 	mRightBtn;
	
	public 	GameObject 	mLeftBtnScale;
	public 	GameObject 	mRightBtnScale;
	
	public 	GameObject 	mJudge;
	public 	GameObject 	mPannel;
	public 	GameObject 	mPannelColor;
	public 	GameObject 	mPannelRoot;
	
	public 	GameObject 	mEvalAmazing;
	public 	GameObject 	mEvalGreat;
	public 	GameObject 	mEvalMiss;
	public 	GameObject 	mEvalPerfect;
	
	public 	GameObject 	mComboRoot;
	public 	GameObject 	mCombo;
	public 	GameObject 	mComboNumRoot;
	public 	GameObject[]	mComboNum;
	public 	GameObject	mJugeEval;
	
	public 	GameObject 	mEffNoteBegin;
	public 	GameObject 	mEffNoteBigBegin;
	public 	GameObject 	mEffLongNoteLoop;
	public 	GameObject 	mEffLongNoteEnd;
	public GameObject mProgRoot;
	public GameObject mProg;
	public GameObject mProgEff;
	
	public 	GameObject 	mJudgeEff;
	public 	GameObject 	mJudgeLineEff;
	public 	GameObject 	mHitEffect;
	public 	GameObject 	EffectPanel;
	
	
	public 	GameObject[] 	ComboEffects;
	public 	Object[] 		mToReleaseObjs;
	
	
	private     GameObject      mCurEval;
    /// <summary>
    /// Static, so AjustScale reflects the last board that was initialised.
    /// </summary>
    private     static  float   mAjustScale; // 相对标准尺寸的修正值

	// 缓存资源.
	private Material[] mBtnMat;

	// 时间类.
	private float 			mEvalTime = -1;
	
	// 与钢琴编辑器同步的参数.
	private 	float 		mBoardLen;
	/// <summary>
	/// Set by IntialCoordin in a camera space where one unit is one pixel and x = 0 is the screen
	/// centre; mJudgeX sits one third of the width from the left edge.
	/// </summary>
	private 	float 		mBoardBeginX;
	private 	float 		mBoardEndX;
	private 	float 		mJudgeX;
	// 用于生成combonum的资源.
	private 	Mesh[] 		mComboNumMeshs;
	
	
	// 敲击溅起效果使用过的材质.
	private 	readonly string[] mNoteMaterial = {
		"MainGame/RhythmMode/NoteLong/matTailNormalLeft",
		"MainGame/RhythmMode/NoteLong/matTailNormalRight",
		"MainGame/RhythmMode/NoteLong/matTailNormal" };
	
	// 敲击变亮特效使用过的材质.
	private 	readonly string[] mNoteHitMaterial = {
		"MainGame/RhythmMode/NoteLong/matTailHitting",
		"MainGame/RhythmMode/NoteLong/matTailHittingLeft",
		"MainGame/RhythmMode/NoteLong/matTailHittingRight" };
	
	private 	readonly string[] mBeginArrowMaterial = {
		"MainGame/RhythmMode/Board/matArrowRight",
		"MainGame/RhythmMode/Board/matArrowLeft" };
	
	private 	readonly string[] mBtnMaterial = {
		"MainGame/RhythmMode/Board/matBtnLeft",
		"MainGame/RhythmMode/Board/matBtnLeftDown",
		"MainGame/RhythmMode/Board/matBtnRight",
		"MainGame/RhythmMode/Board/matBtnRightDown" };
	

    // ----------------------
    public static float AjustScale
    {
        get { return mAjustScale; }
    }

    /// <summary>
    /// Screen.height / cScreenAjustMaxHeight
    /// </summary>
    private void CalAjustScale()
    {
		
		// Screens up to 640 px tall keep scale 1; taller ones scale proportionally, for example
		// 1536 px gives 2.4.
		if( Screen.height > cScreenAjustMaxHeight )
		{
			mAjustScale = (float)( Screen.height / cScreenAjustMaxHeight );
		}
		else
		{
			mAjustScale = 1f;
		}		
    }

    public float BoardBeginX
	{
		get
		{
			return mBoardBeginX;
		}
	}
	
	public float BoardEndX
	{
		get
		{
			return mBoardEndX;
		}
	}
	
	public float JudgeX
	{
		get
		{
			return mJudgeX;
		}
	}
	
	private void IntialCoordin()
	{
		CRhythmGamingCore mCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
		Camera cameraN = mCore.NoteCamera;
		
		// 让正交相机的单位反映到屏幕坐标素上.
		cameraN.orthographicSize = Screen.height / 2;

        // Must precede every layout step below, each of which multiplies by mAjustScale.
        CalAjustScale();

		// 根据设计好的常量, 调整panel的宽高.
		mBoardLen 	 = Screen.width;
		
		// 确定正交坐标系的值.
		mBoardBeginX = -Screen.width / 2;
		mBoardEndX   = Screen.width / 2;
		// For a 1136 px wide screen, the board runs from -568 to 568 and the judge line sits at
		// 378.67 - 568 = -189.33. The integer divisions above drop the half pixel on odd widths.
		mJudgeX      = Screen.width / 3f - Screen.width / 2f;
		
		// 设置常量
		foreach( string matPath in mNoteHitMaterial )
		{
			// Writes the judge position into each shared hit-tail material so those materials
			// receive the same x as the board.
			Material mat = (Material)Resources.Load( matPath );
			mat.SetFloat( "_JudgeX", mJudgeX );
			mat = null;
		}
		
		// 保存按钮材质
		mBtnMat = new Material[mBtnMaterial.Length];
		for( int i=0; i<mBtnMaterial.Length; ++i )
		{
			// Order follows mBtnMaterial: indices 0 and 1 are left up and down, 2 and 3 are right
			// up and down, as BtnDown expects.
			mBtnMat[i] = (Material)Resources.Load( mBtnMaterial[i] );
		}
		
		// 根据隐藏和非隐藏设置y坐标.
		float cen = cBoardCenterY;
		// In the Game configuration the board starts at the hidden y and can be brought in through
		// DoShow; otherwise it starts visible.
		if( CGameRoot.ConfigType == EGameRootCfgType.Game )
		{
			cen = cBoardHideCenterY;
		}

        // Offsets are measured from the bottom edge, which is at -Screen.height / 2 in this
        // camera. At 768 px tall the scale is 1.2, so the visible centre is 108 - 384 = -276.
        cen *= mAjustScale;
		// 设置中心位置
		this.transform.position = new Vector3( 0, cen - Screen.height / 2, this.transform.position.z );
		
		// 设置按钮位置
		mLeftBtnScale.transform.localPosition = 
					new Vector3( mBoardBeginX + cBtnSpaceX * mAjustScale, 0, 
								mLeftBtn.transform.localPosition.z );
		// Each button sits cBtnSpaceX, scaled, in from its screen edge.
		mRightBtnScale.transform.localPosition = 
					new Vector3( mBoardEndX - cBtnSpaceX * mAjustScale, 0, 
								mLeftBtn.transform.localPosition.z );

        mLeftBtnScale.transform.localScale = new Vector3(mAjustScale, mAjustScale, 1);
        mRightBtnScale.transform.localScale = new Vector3(mAjustScale, mAjustScale, 1);
	
		// 设置batch表面            
		BuildPannelMesh();
		
		// 設置panel的y坐標
		mPannelRoot.transform.localPosition = new Vector3( 0, cPannelY * mAjustScale, 0 );
		
		// 設置Judge的位置
		mJudge.transform.localPosition = new Vector3( mJudgeX, mJudge.transform.localPosition.y, mJudge.transform.localPosition.z );
		
		// 設置combo和jugeval的y坐標
		Vector3 pos = mComboRoot.transform.localPosition;
		pos.y = cComboY * mAjustScale;
		mComboRoot.transform.localPosition = pos;
		mComboRoot.transform.localScale = new Vector3(mAjustScale, mAjustScale, 1);
		
		pos = mJugeEval.transform.localPosition;
		pos.y = cJugeEvalY * mAjustScale;
		mJugeEval.transform.localPosition = pos;
		mJugeEval.transform.localScale = new Vector3(mAjustScale, mAjustScale, 1);

        if (mHitEffect != null)
        {
            mHitEffect.transform.localScale = new Vector3(mAjustScale, mAjustScale, 1);
        }
	}
	
	/// <summary>
	/// Builds a three-section strip of eight vertices across the full board. The outer sections
	/// stretch to the screen edges, while the middle section, centred on mJudgeX, is always the
	/// scaled 114 px of texture (960 - 100 - 746), so the judge area keeps its proportions. UVs
	/// split the texture at 100/960 and 214/960, and the filter's existing mesh is reused when
	/// there is one.
	/// </summary>
	private void BuildPannelMesh()
	{
		CRhythmGaming mCore = CGameRoot.GetGameSystem<CRhythmGaming>();
		// Mesh.
		MeshFilter mshf = mPannel.GetComponent<MeshFilter>();
		Mesh msh = mshf.mesh;
		if( msh == null )
		{
			msh = new Mesh();
		}
		
		float startX = -mBoardLen / 2;
		float endX   = mBoardLen / 2;
		float texWidth = cPannelTexWidth - cPannelTexLeft - cPannelTexRight;
        texWidth *= mAjustScale;

		float beginX = mJudgeX - texWidth / 2;
		float endX1 = mJudgeX + texWidth / 2;
		
		msh.vertices = new Vector3[]
		{
			new Vector3( startX, cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( startX, -cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( beginX, cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( beginX, -cPannelTexHalfHeight * mAjustScale, 0 ),
			
			new Vector3( endX1, cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( endX1, -cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( endX, cPannelTexHalfHeight * mAjustScale, 0 ),
			new Vector3( endX, -cPannelTexHalfHeight * mAjustScale, 0 )
		};
		
		msh.uv = new Vector2[]
		{
			new Vector2( 0, 1 ),
			new Vector2( 0, 0 ),
			
			new Vector2( cPannelTexLeft / cPannelTexWidth, 1 ),
			new Vector2( cPannelTexLeft / cPannelTexWidth, 0 ),
			
			new Vector2( ( cPannelTexWidth - cPannelTexRight ) / cPannelTexWidth, 1 ),
			new Vector2( ( cPannelTexWidth - cPannelTexRight ) / cPannelTexWidth, 0 ),
			
			new Vector2( 1, 1 ),
			new Vector2( 1, 0 )
		};
		
		// Two triangles per section, each section spanning consecutive top and bottom vertex
		// pairs.
		msh.triangles = new int[] 
		{
			1, 0, 3,
			0, 2, 3,
			
			3, 2, 5,
			2, 4, 5,
			
			5, 4, 7,
			4, 6, 7
		};
		
		// Bounds must be recomputed after replacing vertices, or the mesh may be culled using
		// stale bounds.
		msh.RecalculateBounds();
		
		mshf.mesh = msh;
	}
	
	public void DoHide()
	{
		// Started by name so DoShow can stop it with StopCoroutine(string).
		StartCoroutine( "HideCo" );
	}
	IEnumerator HideCo()
	{
		float cenY = cBoardCenterY * mAjustScale;
		float beginY = cBoardHideCenterY * mAjustScale;
		
		float time = Time.time;
		// Moves the board from the shown y to the hidden y over cShowHideTime seconds, then snaps
		// exactly to the hidden position, since the last frame's lerp usually stops short.
		while( Time.time - time <= cShowHideTime )
		{
			float curY = Mathf.Lerp( cenY, beginY, 
										( Time.time - time ) / cShowHideTime );
			gameObject.transform.position = new Vector3(
											0 , curY - Screen.height / 2,
											gameObject.transform.position.z );
			yield return null;
		}
		gameObject.transform.position = new Vector3(
											0, beginY - Screen.height / 2,
											gameObject.transform.position.z );
	}
	
	public void DoShow()
	{
		// Stops a running hide first so the two slides do not fight over the position.
		StopCoroutine( "HideCo" );
		StartCoroutine( ShowCo() );
	}
	IEnumerator ShowCo()
	{
		float mCenY = cBoardCenterY * mAjustScale;
		float mHideCenY = cBoardHideCenterY * mAjustScale;

		float mTime = Time.time;
		// Mirror of HideCo, sliding from the hidden y to the shown y and snapping at the end.
		while( Time.time - mTime <= cShowHideTime )
		{
			float curY = Mathf.Lerp( mHideCenY, mCenY, 
										( Time.time - mTime ) / cShowHideTime );
			gameObject.transform.position = new Vector3(
											0 , curY - Screen.height / 2,
											gameObject.transform.position.z );
			yield return null;
		}
		gameObject.transform.position = new Vector3(
											0, mCenY - Screen.height / 2,
											gameObject.transform.position.z );
	}

	
	//
	// 钢琴编辑器触发.
	//
	public void Initial()
	{
		// 初始化坐标系
		IntialCoordin();
		
		// 初始化eval
		mEvalAmazing.SetActive(false);
		mEvalGreat.SetActive(false);
		mEvalMiss.SetActive(false);
		mEvalPerfect.SetActive(false);
		
		// 初始化combo
		mComboRoot.SetActive( false );
		foreach( GameObject num in mComboNum )
		{
			num.SetActive( false );
		}
		
		BuildComboNumMesh();
		
		// 初始化粒子.
		mEffNoteBegin.SetActive( false );
		mEffNoteBigBegin.SetActive( false );
		
		mEffLongNoteLoop.SetActive( false );
		mEffLongNoteEnd.SetActive( false );
		
		// 初始化评价的客户端逻辑
		SetComboEff(-1);
		
		// Runs for the life of this component, expiring grade displays.
		StartCoroutine( HideEvalCo() );

		// 初始化输入按键指示
		StartCoroutine( BeginArrowCo() );
	}

	public void PlayMissEff()
	{
		StartCoroutine( PlayMissEffCo() );
	}
	IEnumerator PlayMissEffCo()
	{
		float begTime = Time.time;
		// Works on the shared material, so every renderer using it darkens together; the darkness
		// fades linearly from 1 to 0 over 0.4 s and ends at exactly 0.
		mPannel.renderer.sharedMaterial.SetFloat( "_DarkAlpha", 1.0f );
		while( Time.time - begTime < cMissEffDuration )
		{
			float t = ( Time.time - begTime ) / cMissEffDuration;
			float alpha = 1.0f - t;
			mPannel.renderer.sharedMaterial.SetFloat( "_DarkAlpha", alpha );
			yield return null;
		}
		mPannel.renderer.sharedMaterial.SetFloat( "_DarkAlpha", 0 );
	}
	
	IEnumerator BeginArrowCo()
	{
		// After a 3 s delay, the arrow alpha follows a triangle wave for three 1 s cycles: t =
		// 0.25 gives 0.5, t = 0.5 gives 1 and t = 0.75 gives 0.5. Afterwards alpha is left at 1.
		yield return new WaitForSeconds( 3 );
		float begTime = Time.time;
		float totalTime = 3 * 1.0f;
		while( Time.time - begTime < totalTime )
		{
			float t = ( Time.time - begTime ) % 1.0f / 1.0f;
			float alpha = ( t > 0.5f ) ? 2.0f * ( 1.0f - t ) : 2.0f * t;
			
			foreach( string matPath in mBeginArrowMaterial )
			{
				Material mat = (Material)Resources.Load( matPath );
				mat.SetFloat( "_Alpha", alpha );
			}
			yield return null;
		}
		foreach( string matPath in mBeginArrowMaterial )
		{
			Material mat = (Material)Resources.Load( matPath );
			mat.SetFloat( "_Alpha", 1 );
		}
	}
	
	
    //
	// 评价显示
	//
	IEnumerator HideEvalCo()
	{
		while( true )
		{
			// mEvalTime is a countdown set to cEvalDuration by ShowEvalEffect. The grade is hidden
			// on the frame the countdown first drops below zero, and the check then stops until
			// the next grade resets it.
			if( mEvalTime > 0 )
			{
				mEvalTime -= Time.deltaTime;
				if( mEvalTime < 0 && mCurEval != null )
				{
					mCurEval.SetActive(false);
				}
			}
			yield return null;
		}

	}
	
	public void ShowEvalEffect( ERhyHitResult hitResult, bool big )
	{
		mEvalTime = cEvalDuration;
		
		// The previous grade is stopped and hidden so only one is visible at a time.
		if( mCurEval != null )
		{
			mCurEval.animation.Stop();
			mCurEval.SetActive( false );
		}
		
		if( hitResult == ERhyHitResult.Amazing )
			mCurEval = mEvalAmazing;
		else if( hitResult == ERhyHitResult.Prefect )
			mCurEval = mEvalPerfect;
		else if( hitResult == ERhyHitResult.Great )
			mCurEval = mEvalGreat;
		else if( hitResult == ERhyHitResult.Miss )
			mCurEval = mEvalMiss;
		
		mCurEval.SetActive( true );
		
		// 设置动画参数
		foreach( AnimationState state in mCurEval.animation )
		{
            // Rewinds every state so a repeated grade restarts from its first frame.
            state.time = 0;
		}
		// Big hits use the larger clip.
		if( big )
		{
			mCurEval.animation.Play( "anim_perfect_big" );
		}
		else
		{
			mCurEval.animation.Play( "anim_perfect" );
		}
	}
		
	private void BuildComboNumMesh()
	{
		// Builds one quad per digit from 0 to 9. All share a unit quad centred on x with its base
		// at y = 0, and each maps a tenth of a horizontal digit strip: digit 3 uses u from 0.3 to
		// 0.4.
		mComboNumMeshs = new Mesh[10];
		
		Vector3[] vetices = new Vector3[]{
			new Vector3( -0.5f, 0, 0 ),
			new Vector3( -0.5f, 1, 0 ),
			new Vector3( 0.5f, 1, 0 ),
			new Vector3( 0.5f, 0, 0 ) };
		
		int[] triangles = new int[]{
			0, 1, 2,
			0, 2, 3 };
		
		for( int i = 0; i < 10; ++i )
		{
			Vector2[] uv = new Vector2[]
			{
				new Vector2( (float)i * 0.1f, 0 ),
				new Vector2( (float)i * 0.1f, 1 ),
				new Vector2( (float)( i + 1 ) * 0.1f, 1 ),
				new Vector2( (float)( i + 1 ) * 0.1f, 0 )
			};
			
			Mesh msh = new Mesh();
			msh.vertices = vetices;
			msh.uv = uv;
			msh.triangles = triangles;
			
			mComboNumMeshs[i] = msh;
		}
	}
	public void AddCombo( int combo )
	{
		// 点亮comborool
		mComboRoot.SetActive( true );
		
		//	播放动画
		foreach( AnimationState state in mComboNumRoot.animation )
		{
            state.time = 0;
		}
		mComboNumRoot.animation.Play();
		
		foreach( AnimationState state in mCombo.animation )
		{
            state.time = 0;
		}
		mCombo.animation.Play();
		
		// 获取Combo的每个字符的数字.
		string numString = combo.ToString();
		int[] comboNum = new int[numString.Length];
		for( int i = 0; i < numString.Length; ++i )
		{
			// Converts each character to its digit, so 125 becomes {1, 2, 5}.
			comboNum[i] = numString[i] - '0';
		}
		
		for( int i = 0; i < mComboNum.Length; ++i )
		{
			// Digits are centred on the root, 40 px apart: with three digits the offsets are -40,
			// 0 and 40. Slots past the digit count are hidden.
			if( i < comboNum.Length )
			{
				// 启用gameObject
				mComboNum[i].transform.localPosition = 
					new Vector3( cComboNumWidth * ( i - ( (float)comboNum.Length - 1.0f ) / 2 ), 0, 0 );
				mComboNum[i].SetActive( true );
				
				// set mesh
				MeshFilter meshFilter = mComboNum[i].GetComponent<MeshFilter>();
				// Swaps in the prebuilt mesh for that digit.
				meshFilter.mesh = mComboNumMeshs[ comboNum[i] ];
			}
			else
			{
				// 不使用gameObject
				mComboNum[i].SetActive( false );
			}
		}
	}
	public void LoseCombo()
	{
		mComboRoot.SetActive( false );
	}
	
	public void PlayHitEffBegin( Vector3 pos, ERhyKeyType keyType )
	{
		// Left and right single notes use the normal burst; every other key type uses the big one.
		if( keyType == ERhyKeyType.Left || keyType == ERhyKeyType.Right )
			PlayAnimation( mEffNoteBegin, pos, 1.0f );
		else
			PlayAnimation( mEffNoteBigBegin, pos, 1.0f );
		
		
	}
	public void PlayHitEffLongLoop( Vector3 pos )
	{
		PlayAnimation( mEffLongNoteLoop, pos );
	}
	public void StopHitEffLongLoop()
	{
		StopAnimation( mEffLongNoteLoop );
	}
	public void PlayHitEffLongEnd( Vector3 pos )
	{
		PlayAnimation( mEffLongNoteEnd, pos );
	}
	
	private void PlayAnimation( GameObject rootObj, Vector3 pos )
	{
		PlayAnimation( rootObj, pos, 1.0f );
	}
	void PlayAnimation( GameObject rootObj, Vector3 pos, float speed )
	{	
		// Only y follows the hit position; the effect keeps its own x and z.
		rootObj.SetActive( true );
		rootObj.transform.position = new Vector3( rootObj.transform.position.x,
		                                         pos.y, rootObj.transform.position.z);
		
		// Animation,和Particle System共享的语句.
		Animation[] anims = rootObj.GetComponentsInChildren<Animation>();
		// maxTime becomes the longest clip or particle duration after speed scaling: a 1.2 s clip
		// at speed 2 counts as 0.6 s.
		float maxTime = 0;
		foreach( Animation anim in anims )
		{
			foreach( AnimationState state in anim )
			{
				state.time = 0;
				state.speed = speed;
				maxTime = maxTime < state.length / speed ? 
					state.length / speed : maxTime;
			}
			anim.Play();
		}
		
		foreach( ParticleSystem psys in rootObj.GetComponentsInChildren<ParticleSystem>() )
		{
			psys.time = 0;
			psys.playbackSpeed = speed;
			psys.Play();
			maxTime = maxTime < psys.duration / speed ? psys.duration / speed : maxTime;
		}
		
		// 根据状态机，判断
		AutoDeactive ad = rootObj.GetComponent<AutoDeactive>();
		// The object is scheduled to switch off only when it has an AutoDeactive component and
		// something has a positive length; otherwise nothing here switches it off.
		if( ad && maxTime > 0 )
		{
			ad.m_TotalTime = maxTime;
			ad.m_StartTime = Time.time;
			ad.m_bStart = true;
		}
	}
	
	void StopAnimation( GameObject rootObj )
	{
		// Deactivates first, then stops every child animation and particle system.
		rootObj.SetActive( false );
		foreach( Animation anim in rootObj.GetComponentsInChildren<Animation>() )
		{
			anim.Stop();
		}
		
		foreach( ParticleSystem psys in rootObj.GetComponentsInChildren<ParticleSystem>() )
		{
			psys.Stop();
		}
	}
	
	//
	// 安卓音符接触地板的时候播放的动画.
	//
	public void PlayJudgeLine( float speed )
	{
		if( mJudgeLineEff == null )
			return;
		// Plays first, then rewinds each state to 0 and sets its speed; if there is no judge line
		// object, the call does nothing.
		foreach( Animation anim in mJudgeLineEff.GetComponentsInChildren< Animation>() )
		{
			anim.Play();
			foreach( AnimationState state in anim )
			{
				state.time = 0;
				state.speed = speed;
			}
			
		}
	}
	
	public void SetJudgeArrowAlpha( float alpha )
	{
		if( mJudgeEff == null )
			return;
		
		// renderer.material gives this renderer its own material instance, so other objects
		// sharing the material are not affected.
		mJudgeEff.renderer.material.SetFloat( "_Alpha", alpha );
	}
	
	/// <summary>
	/// Double restarts this board's own animation and both button animations; Left or Right
	/// restarts only that button. Every call, including other type values, ends by replaying the
	/// judge line at speed 1.
	/// </summary>
	public void PlayBoardHitAni( int type )
	{
		// 在板子按下的时候播放.

		if( type == (int)ERhyKeyType.Double )
		{
            // 闪烁按钮
			if( this.animation != null )
			{
				foreach( AnimationState state in this.animation )
				{
					state.time = 0;
				}
				this.animation.Play();
			}

            // 闪烁按钮
            if (mLeftBtn.animation != null)
			{
				foreach( AnimationState state in mLeftBtn.animation )
				{
					state.time = 0;
				}
				mLeftBtn.animation.Play();
			}
			
			if( mRightBtn.animation != null )
			{
				foreach( AnimationState state in mRightBtn.animation )
				{
					state.time = 0;
				}
				mRightBtn.animation.Play();
			}
        }
		else if( type == (int)ERhyKeyType.Left )
		{
			if( mLeftBtn.animation != null )
			{
				foreach( AnimationState state in mLeftBtn.animation )
				{
					state.time = 0;
				}
				mLeftBtn.animation.Play();
			}
		}
		else if( type == (int)ERhyKeyType.Right )
		{
			if( mRightBtn.animation != null )
			{
				foreach( AnimationState state in mRightBtn.animation )
				{
					state.time = 0;
				}
				mRightBtn.animation.Play();
			}
			
		}
		
		PlayJudgeLine( 1 );
	}
	
	public void BtnDown( bool left, bool right )
	{
		// Requires Initial to have filled mBtnMat. Each button shows its down material while
		// pressed and its up material otherwise, with indices as in mBtnMaterial.
		if( left )
		{
			mLeftBtn.renderer.material = mBtnMat[1];
		}
		else
		{
			mLeftBtn.renderer.material = mBtnMat[0];
		}
		
		if( right )
		{
			mRightBtn.renderer.material = mBtnMat[3];
		}
		else
		{
			mRightBtn.renderer.material = mBtnMat[2];
		}
	}
	
	//
	// EffectPanel 特效处理
	//
	public void SetComboEff( int comboLevel )
	{
		// Clears every combo effect, then lights the one at comboLevel for levels 0 to 2; -1 or
		// any value past 2 leaves all of them off. The effect panel turns on only from level 1, so
		// level 0 shows its effect with the panel off.
		for( int i = 0; i < ComboEffects.Length; ++i )
		{
			ComboEffects[i].SetActive( false );
		}
		
		if( comboLevel >= 0 && comboLevel < 3 )
			ComboEffects[ comboLevel ].SetActive( true );
		
		if( comboLevel >= 1 )
			EffectPanel.gameObject.SetActive( true );
		else
			EffectPanel.gameObject.SetActive( false );
	}
}
