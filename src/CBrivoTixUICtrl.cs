/*
 * Shows a combo counter by building ten quad meshes, one per digit, each mapped to a tenth of a
 * horizontal texture strip. AddCombo swaps those meshes onto the digit objects and centres the
 * digits on the root. Awake hides the root and builds the meshes, so AddCombo and LoseCombo depend
 * on it having run.
 */
using UnityEngine;

public class CBrivoTixUICtrl : MonoBehaviour {

	/// <summary>
	/// Horizontal distance between the centres of neighbouring digits, in local units.
	/// </summary>
	const float cComboNumWidth = 40;
	public GameObject 	mComboRoot;
	public GameObject	mCombo;
	public GameObject 	mComboNumRoot;
	public GameObject[]	mComboNum;
	/// <summary>
	/// Index i holds the quad for digit i. It is filled once in Awake and shared by every digit
	/// object.
	/// </summary>
	Mesh[]				mComboNumMeshs;
	
	void Awake () {
		mComboRoot.SetActive(false);
		BuildComboNumMesh();
	}
	
	void BuildComboNumMesh() {
		mComboNumMeshs = new Mesh[10];
		// Unit quad with its bottom edge on y=0, centred on x. All ten meshes reuse the same
		// vertices and triangles.
		Vector3[] aVertices = new Vector3[]{
			new Vector3(-0.5f, 0, 0),
			new Vector3(-0.5f, 1.0f, 0),
			new Vector3(0.5f, 1.0f, 0),
			new Vector3(0.5f, 0, 0),
		};

		int[] aTriangles = new int[]{
			0, 1, 2,
			0, 2, 3,
		};
		
		for(int i = 0; i < 10; ++i) {
			// Digit i samples u from i*0.1 to (i+1)*0.1, so digit 3 reads the strip from 0.3 to
			// 0.4.
			Vector2[] aUV = new Vector2[]{
				new Vector2(i * 0.1f, 0),
				new Vector2(i * 0.1f, 1.0f),
				new Vector2((i + 1) * 0.1f, 1.0f),
				new Vector2((i + 1) * 0.1f, 0),
			};
			
			Mesh aMesh = new Mesh();
			aMesh.vertices = aVertices;
			aMesh.uv = aUV;
			aMesh.triangles = aTriangles;
			mComboNumMeshs[i] = aMesh;
		}
	}

	// 显示连击
	public void AddCombo(int combo) {
		mComboRoot.SetActive(true);	

		// Rewinds every clip before Play, so each new combo restarts the animation from its
		// beginning.
		foreach(AnimationState aAniState in mComboNumRoot.animation) {
			aAniState.time = 0;
		}
		mComboNumRoot.animation.Play();	
		
		foreach(AnimationState aAniState in mCombo.animation) {
			aAniState.time = 0;
		}
		mCombo.animation.Play();

		string comboStr = combo.ToString();
		int[] comboNum = new int[comboStr.Length];
		for(int i = 0; i < comboStr.Length; ++i) {
			// Expects a non-negative combo, so every character is 0–9 and can index
			// mComboNumMeshs.
			comboNum[i] = comboStr[i] - '0';	
		}

		for(int i = 0; i < mComboNum.Length; ++i) {
			if (i < comboNum.Length) {
				// Centres the digits on x=0. For three digits the offsets are 40*(0-1)=-40, 0 and
				// 40.
				mComboNum[i].transform.localPosition = new Vector3(cComboNumWidth * (i - ((float)comboNum.Length-1)/2), 0f, 0);
				mComboNum[i].SetActive(true);
				MeshFilter aMeshFilter = mComboNum[i].GetComponent<MeshFilter>();
				aMeshFilter.mesh = mComboNumMeshs[comboNum[i]];
			}
			else {
				// Hides unused slots so a shorter number leaves no stale digits behind.
				mComboNum[i].SetActive(false);	
			}
		}
	}
	
	// 很久没有输入, 隐藏连击
	public void LoseCombo() {
		mComboRoot.SetActive(false);
	}
}
