/*
 * Represents one player character as a root GameObject that survives scene loads and owns three
 * display forms, selected by show level: a full avatar model loaded asynchronously, a lightweight
 * papercut prefab, or nothing. Animation paths loaded so far are recorded, so whichever model is
 * built later receives the same clips and resumes the current animation at the elapsed time.
 * Update steps a brightness fade between the forms, a delayed animation replay and the collider
 * position. A head info panel and a capsule collider follow the SkeletonCtrl of the active form,
 * and GetCharFromCollider maps the collider back to its character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CCharacter : MonoBehaviour
{
	private const string cSimpleAvatarMalePath = "Avatar/papercut/m_0000_papercut";

	private const string cSimpleAvatarFemalePath = "Avatar/papercut/f_0000_papercut";

	/// <summary>
	/// Player id; it is also used as the name of both the root object and the avatar model.
	/// </summary>
	private ulong mUin;

	private string mName;

	private Texture mPlayerIcon;

	private CommonEnum.Sex mGender;

	/// <summary>
	/// Clip name from the last PlayAni call and the Time.time at which it started. Together they
	/// let a newly shown model resume the same animation at the same point.
	/// </summary>
	private string mCurPlayAnimName;

	private float mCurAniPlayTime;

	/// <summary>
	/// Brightness of the full model during a fade. It rises from 0 to 1 at Full and falls from 1 to
	/// below 0 at Simple, each in about half a second. Once it leaves that range, no fade runs.
	/// </summary>
	private float mFadeFactor;

	public CAvatar mAvatar;

	public GameObject mSimpleAvatar;

	private CBehavContainer mBehavContainer;

	private GameObject mRootObj;

	private bool mIsSelf;

	private CharHeadInfoCtrl mHeadInfoCtrl;

	private bool mIsHeadInfoShowing;

	/// <summary>
	/// Every path that loaded successfully through LoadAnimation, in order and including
	/// duplicates; these are replayed onto models created later.
	/// </summary>
	private List<string> mLoadAnimPaths = new List<string>();

	/// <summary>
	/// Frame countdown for replaying the current animation. A value of 1 plays it on the second
	/// following Update, and -1 means idle.
	/// </summary>
	private int mNeedPlayAnim = -1;

	public EAvatarShowLevel mCurShowLevel = EAvatarShowLevel.Full;

	private string cHeadInfoPrefabText = "Avatar/HeadInfo";

	private CapsuleCollider mCollider;

	public static CCharacter Create(ulong id, CommonEnum.Sex gender, bool isSelf)
	{
		GameObject rootObj = new GameObject(id.ToString());
		// The root survives scene loads, and Clear destroys it explicitly.
		UnityEngine.Object.DontDestroyOnLoad(rootObj);
		CCharacter cCharacter = rootObj.AddComponent<CCharacter>();
		cCharacter.mUin = id;
		cCharacter.mGender = gender;
		cCharacter.mAvatar = new CAvatar((int)gender);
		cCharacter.mRootObj = rootObj;
		cCharacter.mAvatar.mAvatarModel.name = id.ToString();
		cCharacter.mAvatar.mAvatarModel.transform.parent = cCharacter.mRootObj.transform;
		cCharacter.mAvatar.mAvatarModel.transform.localPosition = Vector3.zero;
		cCharacter.mAvatar.mAvatarModel.transform.localRotation = Quaternion.identity;
		cCharacter.mIsSelf = isSelf;
		// Reuses a CBehavContainer already on the root or adds a new one, then binds it to this
		// character.
		cCharacter.mBehavContainer = cCharacter.mRootObj.GetComponent<CBehavContainer>();
		if (cCharacter.mBehavContainer == null)
		{
			cCharacter.mBehavContainer = cCharacter.mRootObj.AddComponent<CBehavContainer>();
		}
		cCharacter.mBehavContainer.Initial(cCharacter);
		return cCharacter;
	}

	public void LoadAvatarDefault()
	{
		this.mAvatar.LoadAvatarDefault();
	}

	public ulong Id
	{
		get
		{
			return this.mUin;
		}
	}

	public string Name
	{
		get
		{
			return this.mName;
		}
		set
		{
			this.mName = value;
		}
	}

	public Texture PlayerIcon
	{
		get
		{
			return this.mPlayerIcon;
		}
		set
		{
			this.mPlayerIcon = value;
		}
	}

	public CommonEnum.Sex Gender
	{
		get
		{
			return this.mGender;
		}
	}

	public GameObject AvatarModel
	{
		get
		{
			return this.mAvatar.mAvatarModel;
		}
	}

	public GameObject AvatarHeadModel
	{
		get
		{
			return this.mAvatar.mHeadModel;
		}
	}

	public List<int> AvatarList
	{
		get
		{
			return this.mAvatar.mAvatarList;
		}
	}

	public void LoadAnimation(string aniPath)
	{
		CAnimLoadSys gameSystem = CGameRoot.GetGameSystem<CAnimLoadSys>();
		AnimationClip animationClip = gameSystem.LoadAnim(aniPath);
		if (animationClip == null)
		{
			return;
		}
		// The path is recorded only after a successful load, so models created later can add the
		// same clip.
		this.mLoadAnimPaths.Add(aniPath);
		// Each existing form gets the clip under its own name, with an Animation component added
		// where one is missing, so either form can play it by name.
		if (this.mAvatar != null && this.mAvatar.mAvatarModel != null)
		{
			if (this.mAvatar.mAvatarModel.animation == null)
			{
				this.mAvatar.mAvatarModel.AddComponent<Animation>();
			}
			this.mAvatar.mAvatarModel.animation.AddClip(animationClip, animationClip.name);
		}
		if (this.mSimpleAvatar != null)
		{
			if (this.mSimpleAvatar.animation == null)
			{
				this.mSimpleAvatar.AddComponent<Animation>();
			}
			this.mSimpleAvatar.animation.AddClip(animationClip, animationClip.name);
		}
	}

	public void UnLoadAnimation(string aniPath)
	{
		CAnimLoadSys gameSystem = CGameRoot.GetGameSystem<CAnimLoadSys>();
		gameSystem.UnLoadAnim(aniPath);
		// List.Remove drops only the first matching entry, so a path loaded twice stays recorded
		// once.
		this.mLoadAnimPaths.Remove(aniPath);
	}

	public void Stop()
	{
	}

	private IEnumerator PlayAniNextFrameCo(string name)
	{
		// Waits one frame before playing.
		yield return null;
		this.PlayAni(name);
		yield break;
	}

	public void PlayAni(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		// Clips are addressed by file name, so "animation/interactive/m_stand" plays the clip
		// named "m_stand".
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
		this.mCurPlayAnimName = fileNameWithoutExtension;
		// The start time is recorded even when no model is present, so a model shown later resumes
		// at the right point.
		this.mCurAniPlayTime = Time.time;
		if (this.mAvatar != null && this.mAvatar.mAvatarModel != null)
		{
			// A clip missing from the full model is loaded on demand; the papercut plays only
			// clips already added to it.
			if (this.mAvatar.mAvatarModel.animation.GetClip(fileNameWithoutExtension) == null)
			{
				this.LoadAnimation(path);
			}
			this.mAvatar.mAvatarModel.animation.Play(fileNameWithoutExtension);
		}
		if (this.mSimpleAvatar != null)
		{
			this.mSimpleAvatar.animation.Play(fileNameWithoutExtension);
		}
	}

	public void PlayHeadAni(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		// Looks up an emotion XML under animation/EmotionXml. If none loads, a blink file matching
		// the gender is used instead.
		string text = "animation/EmotionXml/" + path;
		if (this.AvatarModel == null)
		{
			return;
		}
		emotionControl emotionControl = this.AvatarModel.GetComponentInChildren<emotionControl>();
		if (emotionControl == null)
		{
			emotionControl = this.AvatarModel.AddComponent<emotionControl>();
		}
		if (emotionControl)
		{
			TextAsset textAsset = (TextAsset)Resources.Load(text);
			if (textAsset == null)
			{
				string path2 = "animation/EmotionXml/f_blink";
				if (this.Gender == CommonEnum.Sex.Male)
				{
					path2 = "animation/EmotionXml/m_blink";
				}
				textAsset = (TextAsset)Resources.Load(path2);
			}
			emotionControl.SetXMLFile(textAsset);
		}
	}

	public void PlayAniStand()
	{
		string path = null;
		if (this.mGender == CommonEnum.Sex.Male)
		{
			path = "animation/interactive/m_stand";
		}
		else
		{
			path = "animation/interactive/f_stand";
		}
		this.PlayAni(path);
		// The head animation uses the same file name as the body animation, for example m_stand.
		this.PlayHeadAni(Path.GetFileName(path));
	}

	/// <summary>
	/// Switching levels: Full loads or fades in the full model, Simple fades the full model out
	/// before showing the papercut, None hides both.
	/// </summary>
	public void ChangeShowLevel(EAvatarShowLevel showLevel)
	{
		if (this.mCurShowLevel == showLevel)
		{
			return;
		}
		this.mCurShowLevel = showLevel;
		if (showLevel == EAvatarShowLevel.Full)
		{
			// The model is not yet created, so it is activated and its resources load
			// asynchronously; OnAvatarResLoadFinish completes the switch.
			if (!this.mAvatar.IsCreated())
			{
				this.mAvatar.mAvatarModel.SetActive(true);
				this.mAvatar.LoadAvatar(new DLoadReqListDoneCallBack(this.OnAvatarResLoadFinish));
			}
			else
			{
				this.mAvatar.mAvatarModel.SetActive(true);
				// The fade restarts from 0, and UpdateAvatarShow then raises it to 1.
				this.mFadeFactor = 0f;
				this.SetFade(this.mAvatar.mAvatarModel, this.mFadeFactor);
				if (!string.IsNullOrEmpty(this.mCurPlayAnimName))
				{
					this.mAvatar.mAvatarModel.animation.Play(this.mCurPlayAnimName);
					// Each state's time is set to the time elapsed since PlayAni. An animation
					// started at 10 s and shown at 12.5 s resumes at 2.5 s.
					foreach (AnimationState animationState in this.mAvatar.mAvatarModel.animation)
					{
						animationState.time = Time.time - this.mCurAniPlayTime;
					}
				}
				if (this.mSimpleAvatar != null)
				{
					this.mSimpleAvatar.SetActive(false);
				}
				this.UpdateHeadInfoCtrl();
				this.UpdateCollider();
			}
		}
		else if (showLevel == EAvatarShowLevel.Simple)
		{
			if (this.mAvatar.IsCreated())
			{
				// With a built full model the switch is deferred: UpdateAvatarShow fades the model
				// out first, then hides it and shows the papercut.
				this.mFadeFactor = 1f;
			}
			else
			{
				if (this.mSimpleAvatar == null)
				{
					this.CreateSimpleAvatar();
				}
				if (this.mSimpleAvatar != null)
				{
					this.mSimpleAvatar.SetActive(true);
					// Replays the current animation on the second following Update. The first
					// Update lowers the counter to 0, and the next one plays the animation and
					// lowers it to -1.
					this.mNeedPlayAnim = 1;
					this.UpdateHeadInfoCtrl();
					this.UpdateCollider();
				}
			}
		}
		else if (showLevel == EAvatarShowLevel.None)
		{
			if (this.mAvatar != null && this.mAvatar.mAvatarModel != null)
			{
				this.mAvatar.mAvatarModel.SetActive(false);
			}
			if (this.mSimpleAvatar != null)
			{
				this.mSimpleAvatar.SetActive(false);
			}
			this.UpdateHeadInfoCtrl();
			this.UpdateCollider();
		}
	}

	private void UpdateAvatarShow()
	{
		if (this.mCurShowLevel == EAvatarShowLevel.Full && this.mFadeFactor < 1f && this.mFadeFactor >= 0f)
		{
			// The factor rises by twice the frame time, so a full fade-in takes about 0.5 s; it is
			// capped at 1.
			this.mFadeFactor += Time.deltaTime * 2f;
			this.mFadeFactor = Mathf.Min(this.mFadeFactor, 1f);
			this.SetFade(this.mAvatar.mAvatarModel, this.mFadeFactor);
		}
		if (this.mCurShowLevel == EAvatarShowLevel.Simple)
		{
			if (this.mAvatar != null && this.mAvatar.mAvatarModel != null && this.mFadeFactor > 0f && this.mFadeFactor <= 1f)
			{
				this.mFadeFactor -= Time.deltaTime * 2f;
				this.SetFade(this.mAvatar.mAvatarModel, this.mFadeFactor);
				// Below 0 the fade-out is done: the full model is hidden, and the papercut is
				// created or reactivated.
				if (this.mFadeFactor < 0f)
				{
					this.mAvatar.mAvatarModel.SetActive(false);
					if (this.mSimpleAvatar == null)
					{
						this.CreateSimpleAvatar();
					}
					else
					{
						this.mSimpleAvatar.SetActive(true);
						this.mNeedPlayAnim = 1;
					}
				}
			}
		}
	}

	private void SetFade(GameObject go, float factor)
	{
		if (go == null)
		{
			return;
		}
		// Includes inactive children. Renderer.materials returns per-renderer material instances,
		// so only this character's copies receive the new _Brightness value.
		SkinnedMeshRenderer[] componentsInChildren = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer componentsInChild in componentsInChildren)
		{
			Material[] materials = componentsInChild.materials;
			for (int j = 0; j < materials.Length; j++)
			{
				Material material = materials[j];
				material.SetFloat("_Brightness", factor);
			}
		}
	}

	public void DeleteAvatar()
	{
		this.mAvatar.DestoryAvatar();
	}

	private void CreateSimpleAvatar()
	{
		if (this.mGender == CommonEnum.Sex.Male)
		{
			GameObject prefab = (GameObject)Resources.Load("Avatar/papercut/m_0000_papercut");
			this.mSimpleAvatar = (GameObject)UnityEngine.Object.Instantiate(prefab);
			prefab = null;
		}
		else
		{
			GameObject prefab = (GameObject)Resources.Load("Avatar/papercut/f_0000_papercut");
			this.mSimpleAvatar = (GameObject)UnityEngine.Object.Instantiate(prefab);
			prefab = null;
		}
		this.mSimpleAvatar.transform.parent = this.mRootObj.transform;
		this.mSimpleAvatar.transform.localPosition = Vector3.zero;
		this.mSimpleAvatar.transform.localRotation = Quaternion.identity;
		if (this.mSimpleAvatar.animation == null)
		{
			this.mSimpleAvatar.AddComponent<Animation>();
		}
		// Replays every recorded clip so the papercut can take over the current animation. A clip
		// that fails to load returns from the method here, skipping the replay and the head info
		// and collider updates.
		foreach (string text in this.mLoadAnimPaths)
		{
			CAnimLoadSys gameSystem = CGameRoot.GetGameSystem<CAnimLoadSys>();
			AnimationClip animationClip = gameSystem.LoadAnim(text);
			if (animationClip == null)
			{
				return;
			}
			this.mSimpleAvatar.animation.AddClip(animationClip, animationClip.name);
		}
		if (!string.IsNullOrEmpty(this.mCurPlayAnimName))
		{
			this.mSimpleAvatar.animation.Play(this.mCurPlayAnimName);
			foreach (AnimationState animationState in this.mSimpleAvatar.animation)
			{
				animationState.time = Time.time - this.mCurAniPlayTime;
			}
		}
		this.UpdateHeadInfoCtrl();
		this.UpdateCollider();
	}

	/// <summary>
	/// Completes an asynchronous full-model load. If the level is no longer Full when loading ends,
	/// the freshly loaded avatar is destroyed instead of shown.
	/// </summary>
	private void OnAvatarResLoadFinish(CLoadReqList loadReqList)
	{
		if (this.mCurShowLevel == EAvatarShowLevel.Full)
		{
			this.mAvatar.CreateAvatar();
			if (this.mAvatar.mAvatarModel.animation == null)
			{
				this.mAvatar.mAvatarModel.AddComponent<Animation>();
			}
			// Performs the same clip replay as CreateSimpleAvatar. A clip that fails to load ends
			// the method before the fade, head info and collider updates.
			foreach (string text in this.mLoadAnimPaths)
			{
				CAnimLoadSys gameSystem = CGameRoot.GetGameSystem<CAnimLoadSys>();
				AnimationClip animationClip = gameSystem.LoadAnim(text);
				if (animationClip == null)
				{
					return;
				}
				this.mAvatar.mAvatarModel.animation.AddClip(animationClip, animationClip.name);
			}
			if (!string.IsNullOrEmpty(this.mCurPlayAnimName))
			{
				this.mAvatar.mAvatarModel.animation.Play(this.mCurPlayAnimName);
				foreach (AnimationState animationState in this.mAvatar.mAvatarModel.animation)
				{
					animationState.time = Time.time - this.mCurAniPlayTime;
				}
			}
			this.mFadeFactor = 0f;
			this.SetFade(this.mAvatar.mAvatarModel, this.mFadeFactor);
			if (this.mSimpleAvatar != null)
			{
				this.mSimpleAvatar.SetActive(false);
			}
			this.UpdateHeadInfoCtrl();
			this.UpdateCollider();
		}
		else
		{
			this.mAvatar.DestoryAvatar();
		}
	}

	public void Update()
	{
		if (this.mNeedPlayAnim >= 0)
		{
			if (this.mNeedPlayAnim == 0)
			{
				this.PlayAni(this.mCurPlayAnimName);
			}
			this.mNeedPlayAnim--;
		}
		this.UpdateAvatarShow();
		// Called every frame so the collider tracks the moving skeleton centre.
		this.UpdateCollider();
	}

	public CBehavContainer BehavContainer
	{
		get
		{
			return this.mBehavContainer;
		}
	}

	public GameObject RootObj
	{
		get
		{
			return this.mRootObj;
		}
	}

	public bool IsSelf
	{
		get
		{
			return this.mIsSelf;
		}
	}

	public Vector3 Pos
	{
		get
		{
			return this.mRootObj.transform.position;
		}
		set
		{
			this.mRootObj.transform.position = value;
		}
	}

	public void LoadExpAnimation(string animName)
	{
	}

	public void Clear()
	{
		if (this.mAvatar != null)
		{
			this.mAvatar.DestoryAvatar();
		}
		if (this.mHeadInfoCtrl != null)
		{
			UnityEngine.Object.Destroy(this.mHeadInfoCtrl.gameObject);
			this.mHeadInfoCtrl = null;
		}
		// The head info object is not parented under the root, so it is destroyed separately
		// before the root.
		UnityEngine.Object.Destroy(this.mRootObj);
	}

	public void SetAvatarVisible(bool visible)
	{
		if (this.mHeadInfoCtrl != null)
		{
			this.mHeadInfoCtrl.gameObject.SetActive(visible);
		}
		this.mAvatar.SetAvatarVisible(visible);
	}

	public SkeletonCtrl GetSkeletonCtrl()
	{
		SkeletonCtrl result = null;
		// Simple and None use the papercut's skeleton if one exists, and Full uses the full
		// model's. Otherwise the result is null, for example at Simple before any papercut exists.
		if (this.mCurShowLevel == EAvatarShowLevel.Simple || this.mCurShowLevel == EAvatarShowLevel.None)
		{
			if (this.mSimpleAvatar != null)
			{
				return this.mSimpleAvatar.GetComponent<SkeletonCtrl>();
			}
		}
		if (this.mCurShowLevel == EAvatarShowLevel.Full && this.mAvatar != null && this.mAvatar.mAvatarModel != null)
		{
			result = this.mAvatar.mAvatarModel.GetComponent<SkeletonCtrl>();
		}
		return result;
	}

	public CharHeadInfoCtrl HeadInfoCtrl
	{
		get
		{
			return this.mHeadInfoCtrl;
		}
	}

	public bool IsHeadInfoShowing
	{
		get
		{
			return this.mIsHeadInfoShowing;
		}
	}

	public void RefreshHeadIcon(Player player, CharHeadInfoCtrl headinfo)
	{
		if (player == null)
		{
			return;
		}
		CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo, player.id, player.url, delegate(Texture2D icon)
		{
			// The icon can arrive later, so the callback first checks that the character and panel
			// still exist. Unity's equality operator treats destroyed objects as null.
			if (base.gameObject != null && headinfo != null && headinfo.m_PlayerIcon != null)
			{
				headinfo.m_PlayerIcon.mainTexture = icon;
			}
		});
	}

	[Obsolete("使用ShowHeadInfo(Camera camera)")]
	public void ShowHeadInfo()
	{
		this.mIsHeadInfoShowing = true;
		this.UpdateHeadInfoCtrl();
	}

	public void ShowHeadInfo(Camera camera)
	{
		this.mIsHeadInfoShowing = true;
		this.UpdateHeadInfoCtrl();
		// The camera is set only if a panel exists after the update, and creating one the first
		// time requires a skeleton.
		if (this.mHeadInfoCtrl != null)
		{
			this.mHeadInfoCtrl.mCamera = camera;
		}
	}

	private void UpdateHeadInfoCtrl()
	{
		if (this.mIsHeadInfoShowing)
		{
			// The panel is created on first show and re-anchored on each call to the active form's
			// title bone and height; with no skeleton it is hidden.
			SkeletonCtrl skeletonCtrl = this.GetSkeletonCtrl();
			if (skeletonCtrl != null)
			{
				if (this.mHeadInfoCtrl == null)
				{
					GameObject prefab = (GameObject)Resources.Load(this.cHeadInfoPrefabText);
					GameObject headInfoObj = (GameObject)UnityEngine.Object.Instantiate(prefab);
					this.mHeadInfoCtrl = headInfoObj.GetComponent<CharHeadInfoCtrl>();
				}
				this.mHeadInfoCtrl.SetIsSelf(this.mIsSelf);
				this.mHeadInfoCtrl.gameObject.SetActive(true);
				this.mHeadInfoCtrl.SetRoot(skeletonCtrl.mTitleBase);
				this.mHeadInfoCtrl.mHeight = skeletonCtrl.mTitleHeightDelta;
				PlayerSys gameSystem = CGameRoot.GetGameSystem<PlayerSys>();
				if (gameSystem)
				{
					Player player = gameSystem.GetPlayer(this.Id);
					// The name is refreshed from PlayerSys when that system exists; otherwise the
					// stored mName is shown.
					PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, player, this.mHeadInfoCtrl.mNameLabel, this.mHeadInfoCtrl.m_PlayerIcon);
					this.mName = player.name;
				}
				this.mHeadInfoCtrl.Name = this.mName;
			}
			else if (this.mHeadInfoCtrl != null)
			{
				this.mHeadInfoCtrl.gameObject.SetActive(false);
			}
		}
		else if (this.mHeadInfoCtrl != null)
		{
			this.mHeadInfoCtrl.gameObject.SetActive(false);
		}
	}

	public void HideHeadInfo()
	{
		this.mIsHeadInfoShowing = false;
		this.UpdateHeadInfoCtrl();
	}

	public void SetSelfColor()
	{
		this.mHeadInfoCtrl.SetIsSelf(true);
	}

	public void CreateCollider()
	{
		// The collider sits on a child named _Collider, and GetCharFromCollider relies on that by
		// reading the collider's parent.
		GameObject colliderObj = new GameObject("_Collider");
		colliderObj.transform.parent = this.RootObj.transform;
		this.mCollider = colliderObj.AddComponent<CapsuleCollider>();
		this.mCollider.height = 2f;
		this.mCollider.radius = 0.21f;
		this.UpdateCollider();
	}

	private void UpdateCollider()
	{
		if (this.mCollider == null)
		{
			return;
		}
		SkeletonCtrl skeletonCtrl = this.GetSkeletonCtrl();
		if (skeletonCtrl != null)
		{
			this.mCollider.enabled = true;
			// Disabled whenever no skeleton exists, so physics queries skip it while neither form
			// is shown.
			this.mCollider.transform.position = skeletonCtrl.mCenter.position;
		}
		else
		{
			this.mCollider.enabled = false;
		}
	}

	public static CCharacter GetCharFromCollider(Collider collider)
	{
		if (collider == null)
		{
			return null;
		}
		if (collider.transform == null)
		{
			return null;
		}
		if (collider.transform.parent == null)
		{
			return null;
		}
		// The CCharacter component sits on the root, which is the collider object's parent.
		return collider.transform.parent.GetComponent<CCharacter>();
	}
}
