/*
 * Builds and dresses a skinned character: a skeleton prefab is instantiated for the chosen sex.
 * Body parts, bone-attached link parts and particle effects are then created from avatar records
 * fetched by id from CRecordMgrSys. Typically a constructor loads the skeleton, and LoadAvatar or
 * LoadAvatarCo queues prefab loads for the ids in mAvatarList through CResourceSys. The
 * load-finished callback then runs CreateAvatar, which puts on default clothing and then each
 * listed id. Worn state lives in dictionaries keyed by part name (ids in mPartDic, objects in
 * mPartObjDic, and the link-part equivalents), which the replace, reset and unload methods all
 * read and rewrite. Records carry cover flags, so putting on one item can clear other slots, and
 * taking it off restores their defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

//Avatar自己采用的形体数据 包含各部件的静态数据和骨骼实例化后的动态数据
public class CAvatar
{
    /// <summary>
    /// Effects created by AddEffect, keyed by effect name. DestoryAvatar destroys them, and so does
    /// a later AddEffect call with the same name.
    /// </summary>
    public Dictionary<string,UnityEngine.GameObject> mEffDic = new Dictionary<string,UnityEngine.GameObject>();
	/// <summary>
	/// Particle effects that belong to a body part, keyed by part name such as "top". A key whose
	/// value is null means the part's old effects were destroyed and the new record created none;
	/// ReplacePartEffect logs that case as an error.
	/// </summary>
	private Dictionary<string, AvatarInfo> m_PartEffect = new Dictionary<string,AvatarInfo>();
	/// <summary>
	/// Only AvatarMode_SelectPlayer changes behaviour: OnCreateDefaultResLoadFinish then makes
	/// every rigidbody under the skeleton kinematic.
	/// </summary>
	public enum AvatarMode
	{
		AvatarMode_NULL = 0,
		AvatarMode_SelectPlayer = 1
	}
    /// <summary>
    /// Top and bottom effect instances of one part, parented under the b_effect_top and
    /// b_effect_bottom bones. Either may stay null when its prefab does not load.
    /// </summary>
    public class AvatarInfo
    {
        public UnityEngine.GameObject TopEffect;
        public UnityEngine.GameObject BottomEffect;

        public AvatarInfo()
        {
            TopEffect = null;
            BottomEffect = null;
        }
    }

	//默认男装范围
	public static int mDefaultBegin = 1;
	//默认女装范围
	public static int mDefaultEnd = 16;
	//男装界限
	private const int cMale = 1;
	//女装界限
	private const int cFemale = 2;
	//骨骼类型
	private const int cSkeletonType = 1;
	//部件类型字符串
    public static string[] c_AvatarPart = new string[9]{ "Default", "Skeleton", "hair", "face", "top", "hand", "bottom", "leg", "boot" };
    //链接部件字符串
	public static string[] c_AvatarLinkPart = new string[7]{"Default","tail", "head","hand_r","face","back","boot"};
	//Avatar类型
    public static string[] c_AvatarSexpre = new string[4] { "default", "m", "f", "w" };

	//Avatar类型
	public static string[] c_AvatarSex = new string[4]{"default","male","female","parts"};
	//骨骼类型
	public static string[] c_AvatarSkeleteon = new string[4]{"default","maleSkeleton","femaleSkeleton","AO"};
	//部件默认id
   //男装开始id
	private const int mDefualtMaleBegin = 1;
	//男装结束id
	private const int mDefualtMaleEnd = 8;
	//女装开始id
	private const int mDefualtFemaleBegin = 9;
	//女装结束id
	private const int mDefualtFemaleEnd = 16;

	/// <summary>
	/// Default ids share one layout: male ids start with 101 and female ids with 102, followed by a
	/// two-digit slot k from 01 to 08 that indexes c_AvatarPart. For example, 101030000 is the male
	/// default for c_AvatarPart[3], "face". IsDefaultPart and SetInfo rebuild these values by
	/// stepping 10000, so each run must stay contiguous.
	/// </summary>
	public const int mDefaultMale1      = 101010000;
	public const int mDefaultMale2      = 101020000;
	public const int mDefaultMale3      = 101030000;
	public const int mDefaultMale4      = 101040000;
	public const int mDefaultMale5      = 101050000;
	public const int mDefaultMale6      = 101060000;
	public const int mDefaultMale7      = 101070000;
	public const int mDefaultMale8      = 101080000;         
	/// <summary>
	/// Same layout for the female defaults: 102080000 is the default for c_AvatarPart[8], "boot".
	/// </summary>
	public const int mDefaultFeMale1    = 102010000;
	public const int mDefaultFeMale2    = 102020000;
	public const int mDefaultFeMale3    = 102030000;
	public const int mDefaultFeMale4    = 102040000;
	public const int mDefaultFeMale5    = 102050000;
	public const int mDefaultFeMale6    = 102060000;
	public const int mDefaultFeMale7    = 102070000;
	public const int mDefaultFeMale8    = 102080000;
	//链接部件类型开始
	private const int cLinkPartBegin = 8;
	//骨骼防止路径
	public static string c_skeletonpath = "Avatar/Skeletons/";
	//部位防止路径
	public static string c_partpath = "AvatarA/";
	/// <summary>
	/// Prefixes for the ".prefab" paths built by GetPartpathEx and GetLinkPartpath. Those paths are
	/// handed to CResourceSys, not to Resources.Load.
	/// </summary>
	public static string c_skeletonpathex = "Skeletons/";
	public static string c_partpathex = "";
    //模型资源对象
    public UnityEngine.GameObject mAvatarModel = null;
    public UnityEngine.GameObject mHeadModel = null;
    private UnityEngine.Camera mCamera = null;
    //部件默认形体数据
    public Dictionary<string, int> mPartDicDefault = new Dictionary<string, int>();
    //部件当前形体数据
    public int mCurrentPutonID = 1;
    /// <summary>
    /// Body-part instances keyed by c_AvatarPart name. A cleared slot keeps its key with a null
    /// value, and its id in mPartDic becomes 0.
    /// </summary>
    public Dictionary<string, UnityEngine.GameObject> mPartObjDic = new Dictionary<string, UnityEngine.GameObject>();
    /// <summary>
    /// Link-part instances keyed by c_AvatarLinkPart name, each parented directly to a SkeletonCtrl
    /// bone. mLinkPartDic holds the worn id for each name, and clearing a slot sets it to 0 in the
    /// same way.
    /// </summary>
    public Dictionary<string, UnityEngine.GameObject> mLinkPartObjDic = new Dictionary<string, UnityEngine.GameObject>();
    /// <summary>
    /// Worn record id for each body-part name. These values drive covering through GetOverList,
    /// resource unloading and the PutOn snapshots. Code that reads them skips ids whose record
    /// lookup returns null, which covers the 0 left by a cleared slot.
    /// </summary>
    public Dictionary<string, int>  mPartDic = new Dictionary<string, int>();
    public Dictionary<string, int> mLinkPartDic = new Dictionary<string, int>();
	//部位上一次形体数据
	public Dictionary<string, int>  mLastPartDic = new Dictionary<string, int>();
	public List<int> mBeginList = new List<int>();
    private Dictionary<string, UnityEngine.GameObject> mPartLinkObjDic = new Dictionary<string, UnityEngine.GameObject>();
    /// <summary>
    /// mCurrentAniName, mAniTime, mCurrentClip and mPause make up the looping state shared by
    /// PlayAni, PauseAni, ContinueAni and UpdateAni.
    /// </summary>
    private string mCurrentAniName = String.Empty;
    /// <summary>
    /// Fetched by InitRoot, LoadAvatar or LoadAvatarCo. The parameterless constructor leaves it
    /// null, so one of those must run before any record lookup.
    /// </summary>
    private CRecordMgrSys mRecord = null;
    /// <summary>
    /// Index into the sex tables: 1 (cMale) selects "male", "m" and "maleSkeleton", and 2 (cFemale)
    /// selects the female entries.
    /// </summary>
    private int mCurrentsex = cMale;
	/// <summary>
	/// Stored by PlayDaceAni and passed back to it when UpdateAni restarts the loop.
	/// </summary>
	private int mCurrentID = 1;
	//是否已创建
	private bool mIsCreated = false;
    private float mAniTime = 0.0f;
    private UnityEngine.AnimationClip mCurrentClip = null;
    private bool mPause = false;
	/// <summary>
	/// Reset to false by each new load and by DestoryAvatar. LoadAvatar's callback sets it true
	/// when the list completes; under LoadAvatarCo, OnLoadDone sets it only when no request failed.
	/// </summary>
	public bool mLoadDone = false;
	/// <summary>
	/// Ids to load and then put on. Their order must match mLoadReqList.mList, because
	/// GetPrefabByID uses an id's position here as the index of its loaded prefab.
	/// </summary>
	public List<int> mAvatarList  = new List<int>();
	/// <summary>
	/// Ids whose resources DeletePartResourece unloads before LoadAvatar queues new ones.
	/// GetNeedPartInfo and IsPutOff fill it.
	/// </summary>
	public List<int> mAvatarDeleteList = new List<int>();
	/// <summary>
	/// Replaced by every LoadAvatar or LoadAvatarCo call. After that, GetPrefabByID only sees
	/// prefabs from the newest list.
	/// </summary>
	private CLoadReqList mLoadReqList = null;
	/// <summary>
	/// Loads no skeleton and leaves mRecord unset. CreateAvatarPrefab instantiates the skeleton
	/// later if it is still missing.
	/// </summary>
	public CAvatar()
	{
		mCurrentsex = cMale;
		m_PartEffect.Clear();
	}
	/// <summary>
	/// Loads the skeleton immediately with an empty id list, so CreateAvatar will only create the
	/// default parts.
	/// </summary>
	public CAvatar(int sex)
	{
		mCurrentsex = sex;
		mAvatarList.Clear();
		m_PartEffect.Clear();
        
		InitRoot();
	}
	/// <summary>
	/// Set through SetPlayerMode and read only when the default load finishes.
	/// </summary>
	private AvatarMode m_iPlayerMode = AvatarMode.AvatarMode_NULL;
    /// <summary>
    /// Copies the ids one by one, so later changes to the caller's list do not reach mAvatarList,
    /// then loads the skeleton.
    /// </summary>
    public CAvatar(int sex, List<int> list)
	{
		mCurrentsex = sex;
		mAvatarList.Clear();
		m_PartEffect.Clear();
		for(int i=0;i<list.Count;i++)
		{
			mAvatarList.Add(list[i]);
		}
		InitRoot();
	}
    /// <summary>
    /// Sex 0 is logged as an error and replaced by male before the path is built. For example, sex
    /// 2 gives "Avatar/Skeletons/femaleSkeleton". If Resources.Load finds no prefab it returns
    /// null, and Instantiate then throws.
    /// </summary>
    private void InitRoot()
    {
        mRecord = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (mCurrentsex == 0)
        {
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.Avatar, "no sex wrong");
            UnityEngine.Debug.LogError("no sex wrong");
            mCurrentsex = cMale;
        }
        string skeletonpath = c_skeletonpath + c_AvatarSkeleteon[mCurrentsex];
       mAvatarModel = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(skeletonpath));

    }
	/// <summary>
	/// Marks the skeleton root to survive scene loads; parts parented under it go with it.
	/// </summary>
	public void SetActorDontDestroy()
	{
		UnityEngine.Object.DontDestroyOnLoad(mAvatarModel);
	}
	//是否男性
	public bool IsMale()
	{
		// Only 1 counts as male. Every other value, 2 and 3 included, returns false, so SetInfo
		// gives those the female defaults.
		if(mCurrentsex == cMale)
		{
			return true;
		}
		else if(mCurrentsex == cFemale)
		{
			return false;
		}
		return false;
	}
	//是否创建
	public bool IsCreated() 
	{ 
		return mIsCreated; 
	}
	//创建avatar
	public void CreateAvatar()
	{
        //默认形体数据
        SetInfo(mCurrentsex);
        //创建部件
        CreateAvatarPrefab(mCurrentsex);
		//已创建
		mIsCreated = true;
        // Applies the scene's current shader LOD to the freshly built character. PutOn and PutOff
        // repeat this after each change because replaced parts are new objects.
        if (mAvatarModel)
        {
            CUtility.ChangePlayerShaderLod(mAvatarModel, CGameRoot.GetGameSystem<SceneLODSys>().m_LOD);
        }
	}
    /// <summary>
    /// Sets the layer on the root and on each descendant that GetComponentsInChildren returns.
    /// Without includeInactive, inactive children are skipped and keep their old layer.
    /// </summary>
    public void SetLayout(int lay)
    {
        if (mAvatarModel)
        {
            mAvatarModel.layer = lay;
        }
        Transform[] list = mAvatarModel.GetComponentsInChildren<Transform>();
        for (int i = 0; i < list.Length; ++i)
        {
            list[i].gameObject.layer = lay;
        }
        
    }
	//默认形体数据
	private void SetInfo(int sex)
	{
		//部位默认形体数据 形体数据为avatart表对应的id
		mPartDicDefault.Clear();
		// Fills mPartDicDefault with keys c_AvatarPart[1..8] ("Skeleton" to "boot") and their
		// default ids. The male or female branch is chosen through IsMale, which reads
		// mCurrentsex.
		mBeginList.Clear();
		//男装
		if(IsMale())
		{
			// Male case: i runs 1 to 8. For i = 4, "top" maps to 3*10000 + 101010000 = 101040000.
			for(int i=mDefualtMaleBegin;i<=mDefualtMaleEnd;i++)
			{
				mPartDicDefault.Add(c_AvatarPart[(i-mDefualtMaleBegin+1)],(i-mDefualtMaleBegin)*10000+mDefaultMale1);
			}
		}
		//女装
		else
		{
			// Female case: i runs 9 to 16. i - 9 + 1 gives the same keys 1..8, and the values run
			// from 102010000 to 102080000.
			for(int i=mDefualtFemaleBegin;i<=mDefualtFemaleEnd;i++)
			{
				mPartDicDefault.Add(c_AvatarPart[(i-mDefualtFemaleBegin+1)],(i-mDefualtFemaleBegin)*10000+mDefaultFeMale1);
			}
		}
	}
	//创建形体
    private void CreateAvatarPrefab(int sex)
    {
        // Builds the skeleton here only when no constructor has done so, as after the
        // parameterless constructor.
        if (mAvatarModel == null)
        {
            string skeletonpath = c_skeletonpath + c_AvatarSkeleteon[sex];
            mAvatarModel = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(skeletonpath));
        }
        
        // The entries come from SetInfo, so CreateAvatar calls it before this method.
        foreach (var a in mPartDicDefault)
        {	//跳过骨骼
            // The skeleton is the root object itself, not a part to attach.
            if (a.Key == "Skeleton")
            {
                continue;
            }
            //获得部件配置信息
            ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, a.Value);
            // Default ids resolve through GetPartpath to a Resources path without an extension,
            // which is why Resources.Load is called directly instead of reading the load request
            // list.
            string path = GetPartpathCommon(descavatar);
            //实例化部件
            mPartObjDic[c_AvatarPart[descavatar.bPartType]] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path, typeof(UnityEngine.GameObject)));
            // This first instance only fills the slot. ReplaceHairPhysx or ReplaceRolePart below
            // finds the key present and destroys it before attaching its own copy.
            mPartDic[c_AvatarPart[descavatar.bPartType]] = a.Value;
            // Seeding mLastPartDic lets PutOff restore the defaults even before any PutOn has
            // taken a snapshot.
            mLastPartDic[c_AvatarPart[descavatar.bPartType]] = a.Value;
            UnityEngine.GameObject obj = null;
            // bSkeleteonSelf == 1 switches to the "_physx" prefab, which hangs whole under the
            // b_hair_root bone instead of being skinned to the skeleton.
            if (descavatar.bSkeleteonSelf == 1)
            {
                path = path + "_physx";
                obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path, typeof(UnityEngine.GameObject)));
                ReplaceHairPhysx(a.Value, c_AvatarPart[descavatar.bPartType], obj, null);
            }
            else
            {
                obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path, typeof(UnityEngine.GameObject)));
                ReplaceRolePart(a.Value, c_AvatarPart[descavatar.bPartType], obj, null);
            }
            // The Replace methods attach their own copies of obj, so the loaded template is
            // destroyed here.
            if (obj)
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }
        // Runs after the defaults so each listed item's cover rules can clear default slots. PutOn
        // reads non-default prefabs from mLoadReqList, so these ids must already be loaded.
        for (int i = 0; i < mAvatarList.Count; i++)
        {
            PutOn(mAvatarList[i]);
        }
    }
    //por hair
    private bool IsHairPhysxModel(string path)
    {
        // Compares the last six characters with "_physx". A path shorter than six characters makes
        // Substring throw.
        string str = path.Substring(path.Length - 6, 6);
        if (str == "_physx")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Linear search by exact name over the node and the descendants GetComponentsInChildren
    /// returns, which skips inactive objects. The first match in hierarchy order wins. A null node
    /// or no match returns null.
    /// </summary>
    private UnityEngine.GameObject Find(UnityEngine.GameObject node, string szName)
    {
        if (node == null)
        {
            return null;
        }
        UnityEngine.Transform[] arr = node.GetComponentsInChildren<UnityEngine.Transform>();
        for (int i = 0; i < arr.Length; ++i)
        {
            if (arr[i].name == szName)
            {
                return arr[i].gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Places a newly parented object at its parent's origin with unit scale.
    /// </summary>
    private void TransformIdentity(UnityEngine.Transform t)
    {
        t.localPosition = new Vector3(0f, 0f, 0f);
        t.localRotation = new Quaternion();
        t.localScale = new Vector3(1f, 1f, 1f);
    }
    //加载头发 物理
    public void ReplaceHairPhysx(int avatarid, string partname, UnityEngine.GameObject skinobj, UnityEngine.Material curmat)
    {
        // Attaches a copy of the whole skinobj under the b_hair_root bone with no bone remapping,
        // then records it in mPartObjDic and mPartDic. The caller keeps skinobj and destroys it.
        if (mAvatarModel == null)
        {
            return;
        }
        if (null != skinobj)
        {
            
            string bindName = "b_hair_root";           
            UnityEngine.GameObject bind=Find(mAvatarModel, bindName);
            // Returns before the old hair is touched, so when the bone is missing the slot keeps
            // its previous object and id.
            if (bind == null)
            {
                UnityEngine.Debug.Log("hairphysx can't find bind obj");
                return;
            }
            if (null != skinobj)
            {
                if (mPartObjDic.ContainsKey(partname))//如果是换皮肤先清除皮肤
                {
                    UnityEngine.Object.DestroyImmediate(mPartObjDic[partname]);
                    mPartObjDic[partname] = null;
                    mPartDic[partname] = 0;
                }
                UnityEngine.GameObject newobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(skinobj);
                CResourceSys.UnpackAvatarMaterial(newobj);
                newobj.transform.parent = bind.transform;
                TransformIdentity(newobj.transform);
                // Layer 11 is the same layer that SetLayout(11) and AddEffect give the rest of the
                // character. It is set only on this root object, not on its children.
                newobj.layer = 11;
                //Unity 骨骼绑定操作
                if (!mPartObjDic.ContainsKey(partname))
                {
                    mPartObjDic.Add(partname, newobj);
                }
                else
                {
                    mPartObjDic[partname] = newobj;
                }

                if (!mPartDic.ContainsKey(partname))
                {
                    mPartDic.Add(partname, avatarid);
                }
                else
                {
                    mPartDic[partname] = avatarid;
                }
                
            }
        }
    }
	//加载皮肤
	public void ReplaceRolePartByPath(int avatarid, string partname, UnityEngine.GameObject skinobj, UnityEngine.Material curmat)
    {
		// Follows the same skinning steps as ReplaceRolePart but skips part effects, the face
		// emotionControl and UnpackAvatarMaterial. It matches bones against active skeleton
		// transforms only. A null skinobj clears the slot.
		if(mAvatarModel == null)
		{
			return;
		}
		if(null != skinobj)
		{

            if (mPartObjDic.ContainsKey(partname))//如果是换皮肤先清除皮肤
            {
                UnityEngine.Object.DestroyImmediate(mPartObjDic[partname]);
                mPartObjDic[partname] = null;
                mPartDic[partname] = 0;
            }
            UnityEngine.SkinnedMeshRenderer skin = skinobj.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            UnityEngine.GameObject newobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(skin.gameObject);
            newobj.name = skinobj.name;
            newobj.transform.parent = mAvatarModel.transform;
            newobj.layer = 11;
			//Unity 骨骼绑定操作
			if(!mPartObjDic.ContainsKey(partname))
			{
                mPartObjDic.Add(partname, newobj);
			}
			else 
			{
				mPartObjDic[partname] = newobj;
			}
			
			if(!mPartDic.ContainsKey(partname))
			{
				mPartDic.Add(partname,avatarid);
			}
			else 
			{
				mPartDic[partname] = avatarid;
			}

            //加载网格
            UnityEngine.SkinnedMeshRenderer render = newobj.GetComponent<UnityEngine.SkinnedMeshRenderer>();
            UnityEngine.GameObject load = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(skinobj);
            UnityEngine.SkinnedMeshRenderer sd = load.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            render.sharedMesh = sd.sharedMesh;
            // With several materials, the copy keeps the ones it was cloned with from
            // skin.gameObject.
            if (sd.sharedMaterials.Length <= 1)
            {
                render.sharedMaterial = sd.sharedMaterial;        
            }
            //或许之前绑定的骨骼
            UnityEngine.Transform[] bons = sd.bones;
            UnityEngine.Transform[] allChild = new UnityEngine.Transform[bons.GetLength(0)];
            //获得 主机之前绑定的骨骼
            UnityEngine.Transform[] myAllChild = mAvatarModel.GetComponentsInChildren<UnityEngine.Transform>();
            for (int a = 0; a < bons.GetLength(0); a++)
            {
                foreach (UnityEngine.Transform b in myAllChild)
                {
                    if (b.name.Equals(bons[a].name))
                    {
                        allChild[a] = b;
                        break;
                    }
                }
            }
            //替换骨骼绑定
            render.bones = allChild;
            render.updateWhenOffscreen = true;
            UnityEngine.Object.DestroyImmediate(load);
		}
		else   //清除皮肤节点
		{
			if(mPartObjDic.ContainsKey(partname))
			{
				UnityEngine.Object.DestroyImmediate(mPartObjDic[partname]);
				mPartObjDic[partname] = null;
				mPartDic[partname] = 0;

			}
		}
	}

	//销毁形体
    public void DestoryAvatar()
    {
        // Unloads the resources of worn non-default parts and of the link parts, destroys the
        // skeleton, and empties the id dictionaries and effect tables. Default parts were loaded
        // through Resources.Load, so they are not passed to UnloadRes.
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.None, "DestoryAvatar 500");
        //清除部件
        foreach (KeyValuePair<string, int> a in mPartDic)
        {
            if (mRecord != null)
            {
                ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, a.Value);
                if (descavatar != null)
                {
                    if (IsDefaultPart(descavatar.iAvatarID) == false)
                    {
                        string path = GetPartpathCommon(descavatar);
                        CResourceSys gs = CGameRoot.GetGameSystem<CResourceSys>();
                        gs.UnloadRes(ELoadType.Avatar, path);
                    }
                }
            }
        }
        mPartDic.Clear();
        // Cleared link slots hold 0, and ids whose record lookup returns null are skipped.
        foreach (KeyValuePair<string, int> a in mLinkPartDic)
        {
            ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, a.Value);
            if (descavatar != null)
            {
                string path = GetPartpathCommon(descavatar);
                CResourceSys gs = CGameRoot.GetGameSystem<CResourceSys>();
                gs.UnloadRes(ELoadType.Avatar, path);
            }
        }
        mLinkPartDic.Clear();
        // DestroyImmediate on the root also destroys the parts, link parts and part effects
        // parented under it or its bones.
        UnityEngine.Object.DestroyImmediate(mAvatarModel);
        mLoadDone = false;
        mAvatarModel = null;
        mIsCreated = false;
        // Part effects already destroyed with the skeleton test false in Unity, so
        // ClearAllPartEffect skips them.
        ClearAllPartEffect();
        foreach (KeyValuePair<string, UnityEngine.GameObject> a in mEffDic)
        {
            UnityEngine.Object.DestroyImmediate(a.Value);
        }
        mEffDic.Clear();
    }

    /// <summary>
    /// Restores the default in each slot that avatarid covers, but only where no other worn item
    /// covers that slot too. For example, taking off a coat that covers "bottom" (6) brings back
    /// mPartDicDefault["bottom"] unless another id in mPartDic also lists 6.
    /// </summary>
    private void ResetPart(int avatarid)
    {
        // Each helper keeps its own list, because GetOverList clears the list it is given and
        // sharing one would wipe a list still being walked.
        List<int> lis = new List<int>();
        GetOverList(avatarid, ref lis);
        for (int i = 0; i < lis.Count; ++i)
        {
            if (mPartDicDefault.ContainsKey(CAvatar.c_AvatarPart[lis[i]]))
            {
                //此部位有覆盖
                bool hasc = HasConvertExceptAvatarid(avatarid, lis[i]);
                if (!hasc)
                {
                    //此部位无覆盖则替换成默认
                    ReplacePart2(mPartDicDefault[CAvatar.c_AvatarPart[lis[i]]]);
                }
            }
        }

    }
    /// <summary>
    /// True when any worn item other than avatarid covers typeid. The match is by id value, so
    /// avatarid is excluded from every slot that holds it.
    /// </summary>
    public bool HasConvertExceptAvatarid(int avatarid, int typeid)
    {
        List<int> lis = new List<int>();
        lis.Clear();
        foreach (KeyValuePair<string, int> b in mPartDic)
        {
            if (b.Value != avatarid)
            {
                GetOverList(b.Value, ref lis);
                for (int a = 0; a < lis.Count; ++a)
                {
                    if (typeid == lis[a])
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Destroys the object in slot parttype (an index into c_AvatarPart) and sets its id to 0. The
    /// default does not come back here; ResetPart or ReplacePart2 restores it.
    /// </summary>
    public void DeletePart(int parttype)
    {
		int deletedefaultid = 0;
        if (mPartDicDefault.ContainsKey(CAvatar.c_AvatarPart[parttype]))
        {
			deletedefaultid = mPartDicDefault[CAvatar.c_AvatarPart[parttype]];
        }
		ReplaceRolePart(deletedefaultid, CAvatar.c_AvatarPart[parttype], null, null);
    }
    /// <summary>
    /// Returns the id worn in that slot, or 0 for a slot never filled or already cleared.
    /// </summary>
    private int GetLastAvatarID(int parttype)
    {
        if (mPartDic.ContainsKey(c_AvatarPart[parttype]))
        {
            return mPartDic[c_AvatarPart[parttype]];
        }
        return 0;
    }
    /// <summary>
    /// Snapshots mPartDic into mLastPartDic so PutOff can replay it. Only body parts are copied,
    /// not link parts.
    /// </summary>
    private void CopyPart()
    {
        mLastPartDic.Clear();
        foreach (KeyValuePair<string, int> a in mPartDic)
        {
            mLastPartDic.Add(a.Key, a.Value);
        }
    }
    /// <summary>
    /// Matches the 16 default ids by stepping 10000 from 101010000 to 101080000 and from 102010000
    /// to 102080000. Id 0 is not a default.
    /// </summary>
    public bool IsDefaultPart(int id)
    {
        for (int a = mDefaultMale1; a <= mDefaultMale8; a += 10000)
        {
            if (id == a)
            {
                return true;
            }
        }
        for (int a = mDefaultFeMale1; a <= mDefaultFeMale8; a += 10000)
        {
            if (id == a)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Works out, without changing anything, which ids putting on id adds and which worn ids it
    /// takes off. id itself is added. The removals are each worn item that covers id's part type,
    /// the non-default item now in id's slot, and the non-default items in slots id covers. An id
    /// without a record adds nothing.
    /// </summary>
    public void GetNeedPart(int id, ref List<int> addid, ref List<int> deleteid)
    {
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        addid.Add(id);
        List<int> lis = new List<int>();
        // lis is refilled for each worn item, because GetOverList clears it first.
        foreach (KeyValuePair<string, int> b in mPartDic)
        {
            ResTable.AvatarConfig_Client descavatarlast = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, b.Value);
            if (descavatarlast == null)
            {
                continue;
            }
            GetOverList(descavatarlast.iAvatarID, ref lis);
            for (int a = 0; a < lis.Count; ++a)
            {
                if (lis[a] == descavatar.bPartType)
                {
                    if(!deleteid.Contains(b.Value))
                    {
                        deleteid.Add(b.Value);
                    }
                }
            }
        }
        // plast is 0 for an empty slot. The test keeps 0 and default ids out of deleteid, because
        // default parts are not unloaded through CResourceSys.
        int plast = GetLastAvatarID(descavatar.bPartType);

        if (plast != 0 && !IsDefaultPart(plast) && !deleteid.Contains(plast))
        {
            deleteid.Add(plast);
        }
        List<int> lisl = new List<int>();
        GetOverList(id, ref lisl);
        for (int a = 0; a < lisl.Count; ++a)
        {
            plast = GetLastAvatarID(lisl[a]);
            if (!IsDefaultPart(plast))
            {
                if (!deleteid.Contains(plast))
                {
                    deleteid.Add(plast);
                }
            }
        }
    }
    /// <summary>
    /// Link parts toggle: a worn id goes to deleteid, and any other positive id with a record goes
    /// to addid.
    /// </summary>
    public void GetNeedLinkPart(int id, ref List<int> addid, ref List<int> deleteid)
    {
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        if (FindLinkPart(id) > 0)//存在
        {
            deleteid.Add(id);
        }
        else
        {
            if (id > 0)
            {
                addid.Add(id);
            }
        }
    }
    /// <summary>
    /// Prepares one parameterless PutOn: it stores id and rebuilds mAvatarList and
    /// mAvatarDeleteList, which LoadAvatar then unloads and loads. Expected order is
    /// GetNeedPartInfo, then LoadAvatar, then PutOn() once loading is done.
    /// </summary>
    public void GetNeedPartInfo(int id)
    {
        mCurrentPutonID = id;
        mAvatarList.Clear();
        mAvatarDeleteList.Clear();
        if (IsPart(id) == false)
        {
            GetNeedLinkPart(id, ref mAvatarList, ref mAvatarDeleteList);
        }
        else
        {
            GetNeedPart(id, ref mAvatarList, ref mAvatarDeleteList);
        }
    }
    /// <summary>
    /// Builds the same lists as GetNeedPartInfo for a body part, but leaves mCurrentPutonID
    /// unchanged. With no record it returns before clearing, keeping the old lists.
    /// </summary>
    public void IsPutOff(int id)
    {
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        mAvatarList.Clear();
        mAvatarDeleteList.Clear();
        GetNeedPart(id, ref mAvatarList, ref mAvatarDeleteList);
    }
    /// <summary>
    /// Puts on a body part. It first looks for a worn item whose cover list includes the new part's
    /// type. That item's covered slots are restored where free, and its own slot is cleared and
    /// refilled with its default. Only the first covering item found is handled, then ReplacePart2
    /// installs id.
    /// </summary>
    private void ReplacePart(int id)
    {
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        List<int> lis = new List<int>();
        bool finish = false;
        //查找是否有覆盖部位 有->部位替换为默认->替换到指定部位 
        foreach (KeyValuePair<string, int> b in mPartDic)
        {
            ResTable.AvatarConfig_Client descavatarlast = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, b.Value);
            if (descavatarlast == null)
            {
                continue;
            }
            GetOverList(descavatarlast.iAvatarID, ref lis);
            for (int a = 0; a < lis.Count; ++a)
            {
                //有部位覆盖
                if (lis[a] == descavatar.bPartType)
                {
                    //先讲覆盖的部位替换为默认的 如果该部位没有覆盖替换为默认的 
                    ResetPart(descavatarlast.iAvatarID);
                    DeletePart(descavatarlast.bPartType);
                    // mPartDicDefault must contain the covering item's slot name, or this indexer
                    // throws KeyNotFoundException.
                    ReplacePart2(mPartDicDefault[CAvatar.c_AvatarPart[descavatarlast.bPartType]]);
                    finish = true;
                    // The break also ends the walk over mPartDic, which the calls above have just
                    // modified.
                    break;
                }
            }
            if (finish)
            {
                break;
            }
        }

        ReplacePart2(id);
    }
    /// <summary>
    /// Installs id in its slot. It restores defaults freed by the slot's previous item and clears
    /// each slot id covers, resetting what those slots held. Defaults then load straight from
    /// Resources. Other ids must already be in mLoadReqList; if not, an error is logged and the new
    /// part is not installed.
    /// </summary>
    private void ReplacePart2(int id)
    {
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        //重置无覆盖的部位
        int i = GetLastAvatarID(descavatar.bPartType);
        // For example, if the old top covered "hand" (5), i is that top's id, and ResetPart(i)
        // restores the default hand unless another worn item covers 5.
        if (i != 0)
        {
            ResetPart(i);
        }
        //重置该部位覆盖的部位
        List<int> lis = new List<int>();
        GetOverList(id, ref lis);
        for (int a = 0; a < lis.Count; ++a)
        {
            i = GetLastAvatarID(lis[a]);
            // i is read before DeletePart because DeletePart sets the slot's id to 0.
            DeletePart(lis[a]);
            if (i != 0)
            {
                ResetPart(i);
            }
        }
        //替换成新得
        //路径
        string path = GetPartpathCommon(descavatar);
        // Both branches get the suffix, but GetPrefabByID looks up by id, so only the Resources
        // path actually uses it.
        if (descavatar.bSkeleteonSelf == 1)//如果骨骼自己带头发 换文件名
        {
            path = path + "_physx";
        }
        UnityEngine.GameObject obj = null;
        if (IsDefaultPart(id))
        {
            obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load(path, typeof(UnityEngine.GameObject)));
        }
        else 
        {
            UnityEngine.GameObject load = GetPrefabByID(id);
            if (load == null)
            {
                UnityEngine.Debug.LogError("has no part cache" + id);
                return;
            }
            obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)GetPrefabByID(id));
        }
        if (descavatar.bSkeleteonSelf == 1)
        {
            ReplaceHairPhysx(id, c_AvatarPart[descavatar.bPartType], obj, null);
        }
        else
        {
            ReplaceRolePart(id, c_AvatarPart[descavatar.bPartType], obj, null);
        }
        // obj is only a template: ReplaceRolePart and ReplaceHairPhysx attach their own copies, so
        // it is destroyed right away.
        UnityEngine.Object.DestroyImmediate(obj);
    }
    //替换链接部位 头发 脸 腰带 耳朵等
    private void ReplaceLinkPart(int id)
    {
        // Toggles a link part. A worn id is removed from its bone; otherwise the cached prefab is
        // instantiated and attached. The slot name is c_AvatarLinkPart[bPartType - 8], so type 10
        // gives "head". An id missing from the load cache only logs the contents of mAvatarList.
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }
        if (FindLinkPart(id) > 0)//已经存在此链接部位 ->摘取
        {
            ReplaceRoleLinkPart(id, c_AvatarLinkPart[descavatar.bPartType - cLinkPartBegin], null, null);
        }
        else//不存在 替换连接部位
        {
            UnityEngine.GameObject obj = null; 
            UnityEngine.GameObject load = GetPrefabByID(id);
            if (load != null)
            {
                //链接部位已经缓存 直接应用
                obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)GetPrefabByID(id));
                // Unlike body parts, this instance itself becomes the attached object.
                // ReplaceRoleLinkPart owns it from here and destroys it if no bone matches.
                ReplaceRoleLinkPart(id, c_AvatarLinkPart[descavatar.bPartType - cLinkPartBegin], obj, null);
            }
            else
            {
            	 for(int i=0;i<mAvatarList.Count;i++)
            {
            	Debug.Log("temptemptemp      "+mAvatarList[i]+"\t\t\t\t\t"+id);
            }
            }
        }
    }

    /// <summary>
    /// Destroys both effects of every entry. Unity's boolean test is false for objects already
    /// destroyed with the skeleton, so those are skipped.
    /// </summary>
    private void ClearAllPartEffect()
    {
        foreach(KeyValuePair<string,AvatarInfo> each in m_PartEffect)
        {
            if(each.Value == null)
            {
                continue;
            }
            if(each.Value.TopEffect)
            {
                UnityEngine.Object.DestroyImmediate(each.Value.TopEffect);
            }
            if (each.Value.BottomEffect)
            {
                UnityEngine.Object.DestroyImmediate(each.Value.BottomEffect);
            }
        }
        m_PartEffect.Clear();
    }
    /// <summary>
    /// Swaps the effects of a part slot. It destroys the slot's old effects; then, if the record
    /// names an effect, it instantiates "Prefabs/AvatarEffect/&lt;name&gt;" under b_effect_top and
    /// "&lt;name&gt;_bottom" under b_effect_bottom. If the slot had effects and the new record
    /// names none, the entry stays null and an error is logged; a slot that never had effects logs
    /// nothing.
    /// </summary>
    private void ReplacePartEffect(int avatarid, string partname)
    {
        if (m_PartEffect.ContainsKey(partname) && m_PartEffect[partname] != null)
        {
            if (m_PartEffect[partname].TopEffect)
                UnityEngine.Object.DestroyImmediate(m_PartEffect[partname].TopEffect);
            if (m_PartEffect[partname].BottomEffect)
                UnityEngine.Object.DestroyImmediate(m_PartEffect[partname].BottomEffect);
            m_PartEffect[partname] = null;
        }
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, avatarid);
        if (descavatar == null)
        {
            if (m_PartEffect.ContainsKey(partname) && m_PartEffect[partname] == null)
            {
                string str = String.Format("缺少Avatar特效id={0},部件{1}", avatarid, partname);
                Debug.LogError(str);
            }
            return;
        }
        // szEffectName is a byte field turned into a string by CUtility.TdrBytesToString; an empty
        // result means no effect.
        string effectname = CUtility.TdrBytesToString(descavatar.szEffectName);
        if (effectname != String.Empty)
        {
			UnityEngine.GameObject bindtop = Find(mAvatarModel, "b_effect_top");
			string stop = "Prefabs/AvatarEffect/"+effectname;
			AvatarInfo info = new AvatarInfo();
			UnityEngine.GameObject topobj = null;
			object cs = UnityEngine.Resources.Load(stop) ;
			UnityEngine.GameObject prefabtop = cs as UnityEngine.GameObject;
			// Each prefab half is optional, so either field of the stored AvatarInfo may be null.
			if(prefabtop)
			{
				topobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefabtop);
				if(topobj)
				{
					topobj.transform.parent = bindtop.transform;
					TransformIdentity(topobj.transform);
				}
			}
			string sdown = "Prefabs/AvatarEffect/"+effectname+"_bottom";

			UnityEngine.GameObject bindbottom = Find(mAvatarModel, "b_effect_bottom");		
			UnityEngine.GameObject bottomobj = null;
			object cs2 = UnityEngine.Resources.Load(sdown) ;
			UnityEngine.GameObject prefabdown = cs2 as UnityEngine.GameObject;
			if(prefabdown)
			{
				bottomobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefabdown);
				if(bottomobj)
				{
					bottomobj.transform.parent = bindbottom.transform;
					TransformIdentity(bottomobj.transform);
				}
			}
			if(m_PartEffect.ContainsKey(partname))
			{
				info.TopEffect = topobj;
				info.BottomEffect = bottomobj;
				m_PartEffect[partname] = info;
			}
			else
			{
				info.TopEffect = topobj;
				info.BottomEffect = bottomobj;
				m_PartEffect.Add(partname,info);
			}
        }
		if(m_PartEffect.ContainsKey(partname) && m_PartEffect[partname] == null)
		{
			string str =String.Format("缺少Avatar特效id={0},部件{1}",avatarid,partname);
			Debug.LogError(str);
		}
    }

    //加载部件
    private void ReplaceRolePart(int avatarid, string partname, UnityEngine.GameObject skinobj, UnityEngine.Material curmat)
    {
        // Skins a part onto the shared skeleton. It copies the renderer's GameObject from skinobj,
        // parents it to the skeleton root, gives it the template's mesh and rebinds its bones to
        // skeleton transforms of the same name. skinobj stays with the caller. A null skinobj
        // destroys the slot's object and sets its id to 0, whatever avatarid is passed.
        if (mAvatarModel == null)
        {
            return;
        }
		if(null != skinobj)
		{
            // Effects are swapped and the old part destroyed before the renderer check. A template
            // without a SkinnedMeshRenderer therefore leaves the slot empty with id 0, while the
            // new record's effects stay.
            ReplacePartEffect(avatarid, partname);
            if (mPartObjDic.ContainsKey(partname))//如果是换皮肤先清除皮肤
            {
                UnityEngine.Object.DestroyImmediate(mPartObjDic[partname]);
                mPartObjDic[partname] = null;
                mPartDic[partname] = 0;
            }
            UnityEngine.SkinnedMeshRenderer skin = skinobj.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            if (skin == null)
            {
                Debug.LogError("Has no skinnedMeshRender "+skinobj.name);
                return;
            }
            UnityEngine.GameObject newobj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(skin.gameObject);
            newobj.name = skinobj.name;
            newobj.transform.parent = mAvatarModel.transform;
            newobj.layer = 11;
            // Face parts get one emotionControl on the copy; the check avoids adding a second when
            // the template already has one.
            if (partname == "face" && newobj.GetComponent<emotionControl>() == null)
            {
                newobj.AddComponent<emotionControl>();
            }
			//Unity 骨骼绑定操作
			if(!mPartObjDic.ContainsKey(partname))
			{
                mPartObjDic.Add(partname, newobj);
			}
			else 
			{
				mPartObjDic[partname] = newobj;
			}
			
			if(!mPartDic.ContainsKey(partname))
			{
				mPartDic.Add(partname,avatarid);
			}
			else 
			{
				mPartDic[partname] = avatarid;
			}
            //加载网格
            UnityEngine.SkinnedMeshRenderer render = newobj.GetComponent<UnityEngine.SkinnedMeshRenderer>();
            // A second instance of the template supplies the mesh and the original bone array. It
            // is destroyed once the bones are remapped.
            UnityEngine.GameObject load = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(skinobj);
            UnityEngine.SkinnedMeshRenderer sd = load.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            render.sharedMesh = sd.sharedMesh;
			CResourceSys.UnpackAvatarMaterial(newobj);

            //或许之前绑定的骨骼
            UnityEngine.Transform[] bons = sd.bones;
            UnityEngine.Transform[] allChild = new UnityEngine.Transform[bons.GetLength(0)];
            //获得 主机之前绑定的骨骼
            UnityEngine.Transform[] myAllChild = mAvatarModel.GetComponentsInChildren<UnityEngine.Transform>(true);
            for (int a = 0; a < bons.GetLength(0); a++)
            {
                foreach (UnityEngine.Transform b in myAllChild)
                {
                    if (b.name.Equals(bons[a].name))
                    {
                        allChild[a] = b;
                        break;
                    }
                }
            }
            //替换骨骼绑定
            render.bones = allChild;
            // Bounds are recalculated every frame from the skeleton's pose, so stale bounds do not
            // cull the part.
            render.updateWhenOffscreen = true;
            UnityEngine.Object.DestroyImmediate(load);
		}
		else   //清除皮肤节点
		{
			if(mPartObjDic.ContainsKey(partname))
			{
				UnityEngine.Object.DestroyImmediate(mPartObjDic[partname]);
				mPartObjDic[partname] = null;
				mPartDic[partname] = 0;

			}
		}
    }
    //加载链接部位 简单添加
    private void ReplaceRoleLinkPart(int avatarid, string partname, UnityEngine.GameObject skinobj, UnityEngine.Material curmat)
    {
        // Attaches skinobj itself, not a copy, at zero offset to the bone that GetLinkParent finds
        // for "b_" + partname, then records it. If no bone matches, skinobj is destroyed and the
        // old link part stays. A null skinobj removes that slot's link part and sets its id to 0.
        if (mAvatarModel == null)
        {
            return;
        }
        if (null != skinobj)
        {
            SkeletonCtrl skele = mAvatarModel.GetComponent<SkeletonCtrl>();

            UnityEngine.GameObject par = GetLinkParent(skele, partname);
            if (par == null)
            {
                UnityEngine.Object.DestroyImmediate(skinobj);
                return;
            }
            if (mLinkPartObjDic.ContainsKey(partname))
            {
                UnityEngine.Object.DestroyImmediate(mLinkPartObjDic[partname]);
                mLinkPartObjDic[partname] = null;
                mLinkPartDic[partname] = 0;
            }
            skinobj.transform.parent = par.transform;
            skinobj.transform.localPosition = UnityEngine.Vector3.zero;
            skinobj.transform.localEulerAngles = UnityEngine.Vector3.zero;
            skinobj.transform.localScale = UnityEngine.Vector3.one;
            skinobj.layer = 11;
			CResourceSys.UnpackAvatarMaterial(skinobj);
            if (!mLinkPartObjDic.ContainsKey(partname))
            {
                mLinkPartObjDic.Add(partname, skinobj);
            }
            else
            {
                mLinkPartObjDic[partname] = skinobj;
            }

            if (!mLinkPartDic.ContainsKey(partname))
            {
                mLinkPartDic.Add(partname, avatarid);
            }
            else
            {
                mLinkPartDic[partname] = avatarid;
            }
        }
        else   //清除皮肤节点
        {
            if (mLinkPartObjDic.ContainsKey(partname))
            {
                UnityEngine.Object.DestroyImmediate(mLinkPartObjDic[partname]);
                mLinkPartObjDic[partname] = null;
                mLinkPartDic[partname] = 0;

            }
        }
    }
	//脱下
	public void PutOff()
	{
        // Replays the snapshot from the last CopyPart, undoing the body-part changes of the latest
        // PutOn or PutOnMul. Ids of 0 from cleared slots have no record, so ReplacePart returns at
        // once for them. Link parts are not restored.
        foreach (KeyValuePair<string, int> a in mLastPartDic)
        {
            ReplacePart(a.Value);
        }
        if (mAvatarModel)
        {
            CUtility.ChangePlayerShaderLod(mAvatarModel, CGameRoot.GetGameSystem<SceneLODSys>().m_LOD);
        }
	}
	//穿上
    public void PutOn(int coatid)
    {
        // Body parts are snapshotted and then replaced. Link parts toggle, so two calls with the
        // same link id put it on and take it off. Non-default ids must first be loaded through
        // mAvatarList.
        if (IsPart(coatid))
        {
            CopyPart();
            ReplacePart(coatid);
        }
        else
        {
            ReplaceLinkPart(coatid);
        }
        if (mAvatarModel)
        {
            CUtility.ChangePlayerShaderLod(mAvatarModel, CGameRoot.GetGameSystem<SceneLODSys>().m_LOD);
        }
    }
    /// <summary>
    /// Same as PutOn(int), using the id stored by GetNeedPartInfo.
    /// </summary>
    public void PutOn()
    {
        if (IsPart(mCurrentPutonID))
        {
            CopyPart();
            ReplacePart(mCurrentPutonID);
        }
        else
        {
            ReplaceLinkPart(mCurrentPutonID);
        }
		
		if(mAvatarModel)
		{
			CUtility.ChangePlayerShaderLod(mAvatarModel,CGameRoot.GetGameSystem<SceneLODSys>().m_LOD);
		}
    }
    /// <summary>
    /// One snapshot covers the whole batch, so a single PutOff reverts all of it. Every id goes
    /// through ReplacePart, and unlike PutOn the shader LOD is not reapplied.
    /// </summary>
    public void PutOnMul(List<int> coatlist)
    {
        CopyPart();
        for (int i = 0; i < coatlist.Count; i++)
        {
            ReplacePart(coatlist[i]);
        }
    }
    /// <summary>
    /// Activating or deactivating the root shows or hides everything parented under it.
    /// </summary>
    public void SetAvatarVisible(bool visible)
    {
        if (mAvatarModel != null)
        {
            mAvatarModel.SetActive(visible);
        }
    }
	//获得部位路径
    public string GetPartpathCommon(ResTable.AvatarConfig_Client descavatar)
    {
        // Picks the path form from the id. Default body parts get an extensionless Resources path;
        // other body parts and all link parts get a ".prefab" path for CResourceSys. A null record
        // gives String.Empty.
        if (descavatar == null)
        {
            return String.Empty;
        }
        if (IsPart(descavatar.iAvatarID))//是否是部位
        {
			if(IsDefaultPart(descavatar.iAvatarID))//是否是默认
			{
			return GetPartpath(descavatar.bPartType, descavatar.bSex, descavatar.iResourceID);
			}
			else
			{
			return GetPartpathEx(descavatar.bPartType, descavatar.bSex, descavatar.iResourceID);
			}
        }
        else
        {
            return GetLinkPartpath(descavatar.bPartType, descavatar.bSex, descavatar.iResourceID);
        }
    }
	
    //获取部位路径
    public static string GetPartpath(int parttype, int sex, int resourceid)
    {
        // Builds a path from part type, sex and a resource number padded to four digits. For type
        // 4, sex 1 and resource 7 the result is "AvatarA/male/top/m_0007_top"; resource 1234 gives
        // "m_1234_top". Type 1 gives c_skeletonpath + "male" + "Skeleton".
        string path = null;
        int p = parttype;
        int s = sex;
        if (p == 1)//骨骼
        {
            path = c_skeletonpath + c_AvatarSex[s] + c_AvatarPart[p];
        }
        else//部位
        {
            string b = null;
            // Numbers of 1000 or more get no padding, so 12345 stays five digits.
            if (resourceid < 10)
            {
                b = c_AvatarSexpre[s] + "_000" + resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
            }
            else if (resourceid < 100)
            {
                b = c_AvatarSexpre[s] + "_00" + resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
            }
            else if (resourceid < 1000)
            {
                b = c_AvatarSexpre[s] + "_0" + resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
            }
            else
            {
                b = c_AvatarSexpre[s] + "_" + resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
            }
            path = c_partpath + c_AvatarSex[s] + "/" + c_AvatarPart[p] + "/" + b;
        }
        return path;
    }	
	
    /// <summary>
    /// Uses the same naming as GetPartpath with the c_skeletonpathex and c_partpathex prefixes,
    /// plus ".prefab". For example, type 2, sex 2 and resource 12 give c_partpathex +
    /// "female/hair/f_0012_hair.prefab".
    /// </summary>
    public static string GetPartpathEx(int parttype, int sex, int resourceid)
	{
		string path = null;
		int p = parttype;
		int s = sex;
		if(p == 1)//骨骼
		{
			path = c_skeletonpathex + c_AvatarSex[s] + c_AvatarPart[p];
		}
		else//部位
		{
			string b = null;
			if(resourceid < 10)
			{
			b = c_AvatarSexpre[s]+"_000"+resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
			}
			else if(resourceid < 100) 
			{
			b = c_AvatarSexpre[s]+"_00"+resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
			}
			else if (resourceid < 1000)
			{
			b = c_AvatarSexpre[s]+"_0"+resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
			}
			else 
			{
			b = c_AvatarSexpre[s]+"_"+resourceid.ToString() + "_" + c_AvatarPart[p];//AvatarName
			}
			path = c_partpathex + c_AvatarSex[s] + "/" +c_AvatarPart[p]+"/"+ b;
		}
	path = path + ".prefab";
	return path;
	}
	//链接部位路径
    public static string GetLinkPartpath(int parttype, int sex, int resourceid)
    {
        // Indexes c_AvatarLinkPart with parttype - 8, so parttype must lie in 8..14. Type 13, sex
        // 1 and resource 3 give c_partpathex + "male/back/m_0003_back.prefab".
        string path = null;
        int p = parttype;
        int s = sex;
        string b = null;
        if (resourceid < 10)
        {
            b = c_AvatarSexpre[s] + "_000" + resourceid.ToString() + "_" + c_AvatarLinkPart[p - cLinkPartBegin];//AvatarName
        }
        else if (resourceid < 100)
        {
            b = c_AvatarSexpre[s] + "_00" + resourceid.ToString() + "_" + c_AvatarLinkPart[p - cLinkPartBegin];//AvatarName
        }
        else if (resourceid < 1000)
        {
            b = c_AvatarSexpre[s] + "_0" + resourceid.ToString() + "_" + c_AvatarLinkPart[p - cLinkPartBegin];//AvatarName
        }
        else
        {
            b = c_AvatarSexpre[s] + "_" + resourceid.ToString() + "_" + c_AvatarLinkPart[p - cLinkPartBegin];//AvatarName
        }
        path = c_partpathex + c_AvatarSex[s] + "/" + c_AvatarLinkPart[p - cLinkPartBegin] + "/" + b;
        path = path + ".prefab";
        return path;
    }
    /// <summary>
    /// Fills reflist with the c_AvatarPart indices the record covers: hair 2, face 3, top 4, hand
    /// 5, bottom 6, leg 7, boot 8, skipping the record's own type. A top (type 4) with bCHand and
    /// bCBottom set yields [5, 6]. reflist is cleared first, so an unknown id yields an empty list.
    /// </summary>
    public void GetOverList(int id, ref List<int> reflist)
    {
        reflist.Clear();
        ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar == null)
        {
            return;
        }

        if (descavatar.bCHair == 1 && descavatar.bPartType != 2)
        {
            reflist.Add(2);
        }
        if (descavatar.bCFace == 1 && descavatar.bPartType != 3)
        {
            reflist.Add(3);
        }
        if (descavatar.bCTop == 1 && descavatar.bPartType != 4)
        {
            reflist.Add(4);
        }
        if (descavatar.bCHand == 1 && descavatar.bPartType != 5)
        {
            reflist.Add(5);
        }
        if (descavatar.bCBottom == 1 && descavatar.bPartType != 6)
        {
            reflist.Add(6);
        }
        if (descavatar.bCLeg == 1 && descavatar.bPartType != 7)
        {
            reflist.Add(7);
        }
        if (descavatar.bCBoot == 1 && descavatar.bPartType != 8)
        {
            reflist.Add(8);
        }
    }
	
	/// <summary>
	/// Plays the clip named "curani" at speed 1. id is only stored so UpdateAni can pass it back
	/// when looping.
	/// </summary>
	public void PlayDaceAni(int id)
	{
		mCurrentID = id;
		string name = "curani";
		float speed = 1.0f;
		
		PlayAni(name,speed);
	}
    //播放动作
    public void PlayAni(string name, float speed = 1.0f)
    {
        // Resets the loop bookkeeping and cross-fades to the named clip on the legacy Animation
        // component. The clip must already be on that component, since its state is indexed by
        // name.
        if (mAvatarModel != null && mAvatarModel.animation != null)
        {
            mCurrentAniName = name;
            mAniTime = 0.0f;
            mCurrentClip = mAvatarModel.animation.GetClip(name);
            mAvatarModel.animation[name].speed = speed;
            mAvatarModel.animation.CrossFade(name);
			
        }
    }
    //暂停
    public void PauseAni()
    {
        // Disables the current clip's state and sets mPause so UpdateAni stops advancing mAniTime.
        // It needs a clip started by PlayAni.
        mPause = true;
        mAvatarModel.animation[mCurrentAniName].enabled = false;
    }
    //继续
    public void ContinueAni()
    {
        // Re-enables the state; mAniTime resumes from where it stopped.
        mPause = false;
        mAvatarModel.animation[mCurrentAniName].enabled = true;
    }
    //每帧动画的播放状态
    public void UpdateAni()
    {
        // Call once per frame. It adds RealTime.deltaTime to mAniTime and, once the total reaches
        // the clip length, clears the state and plays "curani" again; a 2-second clip restarts on
        // the first frame where the total reaches 2. Cross-fade time is counted like normal
        // playback.
        if (mAvatarModel != null && mAvatarModel.animation != null && null != mCurrentClip)
        {
            if (!mPause)
            {
                float at = RealTime.deltaTime;
                //计算动作切换的过程中 时间可能有问题
                mAniTime += at;
                if (mAniTime >= mCurrentClip.length)
                {
                    //播放完毕 重新播放
                    ResetAniInfo();
                    PlayDaceAni(mCurrentID);
                }
            }
        }
    }
	//动作播放完毕 重置动作信息
	public void ResetAniInfo()
	{
	    // Clearing mCurrentClip stops UpdateAni's loop until PlayAni runs again.
	    mAniTime = 0.0f;
	    mCurrentClip = null;
		mCurrentAniName = String.Empty;
	}
	
	//加载形体

	public void LoadAvatarDefault()
	{
		// Starts the asynchronous load of mAvatarList. When it finishes,
		// OnCreateDefaultResLoadFinish builds and dresses the character.
		LoadAvatar(OnCreateDefaultResLoadFinish);
	}
    /// <summary>
    /// Coroutine form of loading. It queues every id in mAvatarList, ids without a record included,
    /// so request positions match mAvatarList, then yields each frame until all requests are done.
    /// It does not unload mAvatarDeleteList, and OnLoadDone throws on any failed request.
    /// </summary>
    public IEnumerator LoadAvatarCo()
    {
        mLoadDone = false;
        mRecord = CGameRoot.GetGameSystem<CRecordMgrSys>();
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        mLoadReqList = new CLoadReqList("CAvatar", OnLoadDone);
        for (int i = 0; i < mAvatarList.Count; i++)
        {
            ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, mAvatarList[i]);
            string path = GetPartpathCommon(descavatar);
            // "_physx" is inserted before ".prefab", so "a/b.prefab" becomes "a/b_physx.prefab".
            if (descavatar != null && descavatar.bSkeleteonSelf == 1)//如果骨骼自己带头发 换文件名
            {
                string temppath = path;
                int inde = temppath.IndexOf(".prefab");
                temppath = temppath.Substring(0, inde);
                temppath += "_physx.prefab";
                path = temppath;
            }
            mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.Avatar, path));
        }
        resourceSys.AddLoadRequestList(mLoadReqList);
        while (!mLoadReqList.AllDone)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Unloads the resources of mAvatarDeleteList, then queues low-priority loads for mAvatarList.
    /// When the list completes it sets mLoadDone and calls callBack. GetPrefabByID reads results by
    /// position in mAvatarList, so every listed id needs a record here.
    /// </summary>
    public void LoadAvatar(DLoadReqListDoneCallBack callBack)
    {
        mLoadDone = false;
        mRecord = CGameRoot.GetGameSystem<CRecordMgrSys>();
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        mLoadReqList = new CLoadReqList("CAvatar", (CLoadReqList list) => {
            mLoadDone = true;
            callBack(list);
        });
        //卸载旧的
        DeletePartResourece();
        //加载新的
        for (int i = 0; i < mAvatarList.Count; i++)
        {
            ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, mAvatarList[i]);
            if (descavatar == null)
            {
                UnityEngine.Debug.LogError("Error avatar id=" + mAvatarList[i]);
                continue;
            }
            string path = GetPartpathCommon(descavatar);
            if (descavatar.bSkeleteonSelf == 1)//如果骨骼自己带头发 换文件名
            {
                string temppath = path;
                int inde = temppath.IndexOf(".prefab");
                temppath = temppath.Substring(0, inde);
                temppath += "_physx.prefab";
                path = temppath;
                UnityEngine.Debug.Log("physx " + path);
            }
            CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Avatar, path);
            loadReq.mPriority = ELoadPriority.Low;
            mLoadReqList.AddLoadRequest(loadReq);
        }
        resourceSys.AddLoadRequestList(mLoadReqList);
    }
    /// <summary>
    /// Checks the first mAvatarList.Count requests. Any error throws; otherwise mLoadDone becomes
    /// true.
    /// </summary>
    private void OnLoadDone(CLoadReqList loadReqList)
    {
        bool haveError = false;
        for (int i = 0; i < mAvatarList.Count; i++)
        {
            haveError = loadReqList.mList[i].HaveError;
            if (haveError)
            {
                break;
            }
        }
        if (haveError)
        {
            throw new Exception();
        }
        mLoadDone = true;
    }
    /// <summary>
    /// Returns the prefab loaded for id in the current mLoadReqList, taken from the request at id's
    /// first position in mAvatarList. Returns null when id is not listed.
    /// </summary>
    public UnityEngine.GameObject GetPrefabByID(int id)
	{
		int ind = GetPrefabIdxByID(id);
		if(ind == -1)
		{
			return null;
        }
        
        UnityEngine.GameObject obj = (UnityEngine.GameObject)mLoadReqList.mList[ind].mObject;
		return obj;
	}
	private int GetPrefabIdxByID(int id)
	{
        for (int i = 0; i < mAvatarList.Count; ++i)
        {
            if (id == mAvatarList[i])
            {
                return i;
            }
        }
        return -1;
	}
	
    public void IsItem()
    {
    }
    public void IsInBody()
    {
    }
	
	/// <summary>
	/// Read by the next OnCreateDefaultResLoadFinish, so set it before loading.
	/// </summary>
	public void SetPlayerMode(AvatarMode mode)
	{
		m_iPlayerMode=mode;
	}
	
	/// <summary>
	/// Load-finished callback for LoadAvatarDefault. It builds the character, starts the stand
	/// animation for its sex, moves everything to layer 11 and raises a CGameEvent carrying the
	/// skeleton. It does nothing if the skeleton was destroyed before the load finished.
	/// </summary>
	private void OnCreateDefaultResLoadFinish(CLoadReqList loadReqList)
    {
        int actived = 0;
        if (mAvatarModel == null)
        {
            return;
        }
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Avatar, "OnCreateDefaultResLoadFinish");
        if (mAvatarModel)
        {
            // An inactive parent makes the whole skeleton inactive in the hierarchy, and the Find
            // and GetComponentsInChildren calls used while building skip inactive objects. So the
            // parent is switched on for the build and switched off again below.
            UnityEngine.Transform parent = mAvatarModel.transform.parent as UnityEngine.Transform;
            if (parent)
            {
                bool act = parent.gameObject.activeSelf;
                if (!act)
                {
                    parent.gameObject.SetActive(true);
                    actived = 1;
                }
            }
        }

        //此处创建的是默认avatar 
        CreateAvatar();
        CAnimLoadSys animSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
        if (mCurrentsex == cFemale)
        {
            UnityEngine.AnimationClip an = animSys.LoadAnim("animation/interactive/f_stand");
            if (an)
            {
                // The clip is added under its own name but played as "f_stand", so the loaded clip
                // must carry that name; the male branch needs "m_stand" in the same way.
                mAvatarModel.animation.AddClip(an, an.name);
                mAvatarModel.animation.Play("f_stand");
            }
        }
        else 
        {
            UnityEngine.AnimationClip an = animSys.LoadAnim("animation/interactive/m_stand");
            if (an)
            {
                mAvatarModel.animation.AddClip(an, an.name);
                mAvatarModel.animation.Play("m_stand");
            }
        }
        SetLayout(11);
		if(m_iPlayerMode==AvatarMode.AvatarMode_SelectPlayer)
		{
		// In select-player mode every rigidbody under the skeleton becomes kinematic, so physics
		// no longer moves it.
		UnityEngine.Rigidbody[] obj=mAvatarModel.GetComponentsInChildren<UnityEngine.Rigidbody>();
		for(int i=0;i<obj.Length;i++)
		{
			obj[i].isKinematic = true;
		}
		}
        if (actived == 1)
        {
            if (mAvatarModel.transform.parent)
            {
                mAvatarModel.transform.parent.gameObject.SetActive(false);
            }
        }

        CEventMgr mgr = CGameRoot.GetGameSystem<CEventMgr>();
        // The event is created with mDefualtFemaleEnd (16) as its first argument and the skeleton
        // as payload.
        mgr.TriggerEvent(new CGameEvent(mDefualtFemaleEnd, mAvatarModel));
    }
    /// <summary>
    /// A record type of 8 or less is a body part, and anything above is a link part. An unknown id
    /// returns false, so PutOn sends it down the link-part path.
    /// </summary>
    public static bool IsPart(int id)
    {
        CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.AvatarConfig_Client descavatar = record.GetRecord<ResTable.AvatarConfig_Client>(0, id);
        if (descavatar != null)
        {
            if (descavatar.bPartType <= cLinkPartBegin)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Maps "b_" + partname to one of six SkeletonCtrl bone references by comparing their names;
    /// "hand_r" matches m_bHand_r when that bone is named "b_hand_r". No match returns null.
    /// </summary>
    private UnityEngine.GameObject GetLinkParent(SkeletonCtrl skeleton, string partname)
    {
        string name = "b_" + partname;
        UnityEngine.GameObject p = null;
        if (skeleton.m_bBack.name == name)
        {
            p = skeleton.m_bBack.gameObject;
        }
        else if (skeleton.m_bBoot.name == name)
        {
            p = skeleton.m_bBoot.gameObject;
        }
        else if (skeleton.m_bFace.name == name)
        {
            p = skeleton.m_bFace.gameObject;
        }
        else if (skeleton.m_bHand_r.name == name)
        {
            p = skeleton.m_bHand_r.gameObject;
        }
        else if (skeleton.m_bHead.name == name)
        {
            p = skeleton.m_bHead.gameObject;
        }
        else if (skeleton.m_bTail.name == name)
        {
            p = skeleton.m_bTail.gameObject;
        }
        return p;
    }
	
	/// <summary>
	/// Searches worn ids in both the body and link dictionaries. An avatarid of 0 matches any
	/// cleared slot.
	/// </summary>
	public bool HasInBody(int avatarid)
	{
		foreach (KeyValuePair<string, int> key in mPartDic)
        {
            if (key.Value == avatarid)
            {
                return true;
            }
        }
		foreach (KeyValuePair<string, int> key in mLinkPartDic)
        {
            if (key.Value == avatarid)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Unloads each id in mAvatarDeleteList through CResourceSys, using the same path rules as
    /// LoadAvatar, the _physx variant included. Ids without a record are skipped.
    /// </summary>
    public void DeletePartResourece()
    {
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        for (int i = 0; i < mAvatarDeleteList.Count; i++)
        {
            ResTable.AvatarConfig_Client descavatar = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, mAvatarDeleteList[i]);
            if (descavatar == null)
            {
                continue;
            }
            string path = GetPartpathCommon(descavatar);

            if (descavatar.bSkeleteonSelf == 1)//如果骨骼自己带头发 换文件名
            {
                string temppath = path;
                int inde = temppath.IndexOf(".prefab");
                temppath = temppath.Substring(0, inde);
                temppath += "_physx.prefab";
                path = temppath;
                Debug.Log("physx " + path);
            }
            resourceSys.UnloadRes(ELoadType.Avatar, path);
        }
    }
	
	/// <summary>
	/// Returns linkid itself when a link slot holds it, otherwise -1; callers test for a value
	/// above 0.
	/// </summary>
	private int FindLinkPart(int linkid)
	{
		foreach(KeyValuePair<string, int> key in mLinkPartDic)
	    {
	      if(key.Value == linkid)
	      {
		  return key.Value;
	      }
	    }
        return -1;
	}
	/// <summary>
	/// Returns the record's part type, or 0 for an unknown id.
	/// </summary>
	private int GetPartType(int avatarid)
	{
        ResTable.AvatarConfig_Client avatarinfo = mRecord.GetRecord<ResTable.AvatarConfig_Client>(0, avatarid);
		if(avatarinfo != null)
		{
			return avatarinfo.bPartType;
		}
        return 0;
	}

    //特效系统
    
    public void AddEffect(string effectname, Transform effparent)
    {
        // Instantiates "Prefabs/Effect/<effectname>", sets the root and its active children to
        // layer 11, attaches it at zero offset under effparent and leaves it inactive until
        // PlayEffect. An existing effect with the same name is destroyed and replaced.
        string effpath = "Prefabs/Effect/";
        GameObject effobj = (GameObject)GameObject.Instantiate(Resources.Load(effpath + effectname));
        Transform[] trans = effobj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            GameObject obj = trans[i].gameObject;
            obj.layer = 11;
        }
        effobj.transform.parent = effparent.transform;
        effobj.transform.localPosition = Vector3.zero;
        effobj.transform.localRotation = Quaternion.identity;
        effobj.transform.localScale = Vector3.one;
        effobj.SetActive(false);
       
        if (mEffDic.ContainsKey(effectname))
        {
            UnityEngine.Object.DestroyImmediate(mEffDic[effectname]);
        }
        mEffDic[effectname] = effobj;
    }

	/// <summary>
	/// Shows or hides a named effect and plays or stops its particle systems, children included.
	/// Unknown names and destroyed entries are ignored.
	/// </summary>
	public void PlayEffect(string effectname,bool play)
	{
		if(mEffDic.ContainsKey(effectname) && mEffDic[effectname] != null)
		{
            mEffDic[effectname].SetActive(play);
			ParticleSystem[] par =mEffDic[effectname].GetComponentsInChildren<ParticleSystem>();
			for(int i=0;i<par.Length;i++)
			{
				if(play)
					par[i].Play(true);
				else
					par[i].Stop(true);
			}
		}
	}



}
