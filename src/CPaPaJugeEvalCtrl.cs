/*
 * Shows hit feedback: one of four animated judgement labels, a hit effect, and a combo counter
 * made of per-digit quads. Awake builds ten digit meshes and hides all of it. ShowEvalEffect stops
 * the previous label, picks one by hit result, then rewinds and plays it. It also fires the effect
 * chosen by effType. Update reports whether more than a second has passed since that call.
 * AddCombo replays the combo animations and lays out the digits, and LoseCombo hides the counter.
 */
using UnityEngine;

public class CPaPaJugeEvalCtrl : MonoBehaviour {
	
	private const float cComboNumWidth = 40;
	
	public Animation mAmazing;
	public Animation mPerfect;
	public Animation mGreat;
	public Animation mMiss;
	
	private Animation mCurEval;
	private float mStartTime;
	
	public GameObject mComboRoot;
	public GameObject mCombo;
	public GameObject mComboNumRoot;
	public GameObject[] mComboNum;
	
	private Mesh[] mComboNumMeshs;
	
	public GameObject EffSingle;
	public GameObject EffDouble;
	public GameObject EffLongStart;
	public GameObject EffLongEnd;
	
	void Awake () {
		BuildComboNumMesh();
		mAmazing.gameObject.SetActive(false);
		mPerfect.gameObject.SetActive(false);
		mGreat.gameObject.SetActive(false);
		mMiss.gameObject.SetActive(false);
		
		mComboRoot.SetActive(false);
	}
	
	public void HideEvalEffect()
	{
		if(mCurEval != null)
		{
			mCurEval.Stop();
			mCurEval.gameObject.SetActive(false);
		}
		EffSingle.SetActive(false);
		EffDouble.SetActive(false);
		EffLongStart.SetActive(false);
		EffLongEnd.SetActive(false);
	}
	
	/// <summary>
	/// effType 0 to 3 picks the single, double, long-start or long-end effect; any other value
	/// plays none.
	/// </summary>
	public void ShowEvalEffect (EPaPaHitResult hitResult, bool big, int combo, int effType) {
		if(mCurEval != null)
		{
			mCurEval.Stop();
			mCurEval.gameObject.SetActive(false);
		}
		mStartTime = Time.time;
		if(hitResult == EPaPaHitResult.Amazing)
		{
			mCurEval = mAmazing;
		}
		else if(hitResult == EPaPaHitResult.Prefect)
		{
			mCurEval = mPerfect;
		}
		else if(hitResult == EPaPaHitResult.Great)
		{
			mCurEval = mGreat;
		}
		else if(hitResult == EPaPaHitResult.Miss)
		{
			mCurEval = mMiss;
		}
		mCurEval.gameObject.SetActive(true);
		
		// Rewinds every state, so a label that is already playing restarts from its first frame.
		foreach(AnimationState anim in mCurEval.animation)
		{
			anim.time = 0;
		}
		if(big)
		{
			mCurEval.animation.Play("anim_perfect_big");
		}
		else
		{
			mCurEval.animation.Play("anim_perfect");
		}
		
		if(effType == 0)
		{
			PlayEffect(EffSingle, 1);
		}
		else if(effType == 1)
		{
			PlayEffect(EffDouble, 1);
		}
		else if(effType == 2)
		{
			PlayEffect(EffLongStart, 1);
		}
		else if(effType == 3)
		{
			PlayEffect(EffLongEnd, 1);
		}
	}
	
	public bool Update()
	{
		return Time.time - mStartTime > 1.0f;
	}
	
	/// <summary>
	/// The ten quads share vertices and triangles and are pivoted at bottom centre; they differ
	/// only in UVs. Digit i samples the i-th tenth of the texture width, so digit 3 spans u 0.3 to
	/// 0.4.
	/// </summary>
	void BuildComboNumMesh()
	{
		mComboNumMeshs = new Mesh[10];
		Vector3[] verts = new Vector3[4];
		verts[0] = new Vector3(-0.5f, 0, 0);
		verts[1] = new Vector3(-0.5f, 1, 0);
		verts[2] = new Vector3(0.5f, 1, 0);
		verts[3] = new Vector3(0.5f, 0, 0);
		int[] facelist = new int[6]{0, 1, 2, 0, 2, 3};
		const int cFaceCnt = 10;
		for(int i=0; i<10; ++i)
		{
			Vector2 uv = new Vector2(1.0f*i/cFaceCnt, 0.0f);
			Vector2 uv1 = new Vector2(1.0f*i/cFaceCnt, 1.0f);
			Vector2 uv2 = new Vector2(1.0f*(i+1)/cFaceCnt, 1.0f);
			Vector2 uv3 = new Vector2(1.0f*(i+1)/cFaceCnt, 0.0f);
			Vector2[] uvs = new Vector2[4]{uv, uv1, uv2, uv3};
			
			Mesh mesh = new Mesh();
			mesh.vertices = verts;
			mesh.uv = uvs;
			mesh.triangles = facelist;
			mComboNumMeshs[i] = mesh;
		}
	}
	
	public void AddCombo(int combo)
	{
		mComboRoot.SetActive(true);
		
		foreach(AnimationState anim in mComboNumRoot.animation)
		{
			anim.time = 0;
		}
		mComboNumRoot.animation.Play();
		
		foreach(AnimationState anim in mCombo.animation)
		{
			anim.time = 0;
		}
		mCombo.animation.Play();
		
		
		string strComboNum = combo.ToString();
		int[] comboNums = new int[strComboNum.Length];
		for(int i=0; i<strComboNum.Length; ++i)
		{
			// Digits come from the decimal string, most significant first.
			comboNums[i] = strComboNum[i] - '0';
		}
		
		for(int i=0; i<mComboNum.Length; ++i)
		{
			if(i < comboNums.Length)
			{
				// Centres the digits at cComboNumWidth spacing, so three digits sit at -40, 0 and
				// 40. Slots beyond the digit count are hidden, and digits beyond the slot count
				// are not shown.
				mComboNum[i].transform.localPosition = new Vector3(cComboNumWidth*(i-(comboNums.Length-1.0f)/2), 0, 0);
				mComboNum[i].SetActive(true);
				
				MeshFilter mesh = mComboNum[i].GetComponent<MeshFilter>();
				mesh.mesh = mComboNumMeshs[comboNums[i]];
			}
			else
			{
				mComboNum[i].SetActive(false);
			}
		}
	}
	
	public void LoseCombo()
	{
		mComboRoot.SetActive(false);
	}
	
	private void PlayEffect(GameObject go, float speed)
	{
	    go.SetActive(true);

		// Rewinds each animation state and sets its speed before playing, then restarts every
		// child particle system at the same speed.
		Animation[] anims = go.GetComponentsInChildren<Animation>();
		foreach(Animation anim in anims)
		{
			foreach(AnimationState anim_state in anim)
			{
				anim_state.time = 0;
				anim_state.speed = speed;
			}
			anim.Play();
		}

	    ParticleSystem[] particleSystems= go.GetComponentsInChildren<ParticleSystem>();
	    foreach (ParticleSystem ps in particleSystems)
	    {
	        ps.time = 0;
	        ps.playbackSpeed = speed;
	        ps.Play();
	    }
	}
}
