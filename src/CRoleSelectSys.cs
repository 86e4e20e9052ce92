/*
 * Drives the role-creation screen. SysEnter reads the figure table, splits its rows by gender, and
 * starts loading one male and one female avatar. Each load-done callback parents its model under
 * AvatarRoot, adds the create and stand clips, and hides the model. SelectGender shows the chosen
 * model and plays its create clip. SysUpdate then switches to the stand clip once that clip's
 * length has passed. ReqAccountRegister sends the chosen gender and suit, and the registered
 * response handler moves to the main page on success. SysLeave destroys the models and unloads the
 * clips, but the UI object is kept until SysLastLeave.
 */
using csproto;
using System;
using System.Collections.Generic;
using ResTable;
using UnityEngine;

public class CRoleSelectSys : CGameSystem
{
    /// <summary>
    /// Uniform local scale given to the female model once it loads; the male model gets
    /// MPlayerScale instead.
    /// </summary>
    private const float PlayerScale = 1.25f;
    private const float MPlayerScale = 1.23f;
    private List<ResTable.RoleCreateFigure_C> m_FemaleAvatarList;
    private List<ResTable.RoleCreateFigure_C> m_MaleAvatarList;
    /// <summary>
    /// Index into m_MaleAvatarList of the figure shown. -1 means none, which it stays when the
    /// table yields no male rows, and CreateMaleAvatar then logs and skips. m_CurFemaleAvatar
    /// follows the same rule for the female list.
    /// </summary>
    private int m_CurMaleAvatar = -1;
    private int m_CurFemaleAvatar = -1;
    private GameObject m_UIRoleSelect;
    private RoleSelectUICtrl m_UICtrl;
    private CAvatar m_MaleAvatar;
    private CAvatar m_FemaleAvatar;

    //播放动画用
    private float fStartTime = 0f;
    /// <summary>
    /// Start time and length of the create clip. SysUpdate treats fStartTime 0 as no clip pending
    /// and switches to the stand clip once Time.time passes fStartTime + fAnimDur.
    /// </summary>
    private float fAnimDur = 0f;
    /// <summary>
    /// Selected gender as the code uses it: 1 male, 2 female, and 0 before any selection and after
    /// SysLeave.
    /// </summary>
    private SByte m_Gender;

    protected string StrUIRoleSelectPrefab
    {
        get { return ("UI/RoleSelect/RoleSelectUI"); }
    }

    public SByte SelGender
    {
        get { return (m_Gender); }
    }

    /// <summary>
    /// Suit id of the current figure for the selected gender, sent as the initial avatar when
    /// registering; 0 when no gender is selected.
    /// </summary>
    private int SuitResID
    {
        get
        {
            if (m_Gender == 1)
            {
                return m_MaleAvatarList[m_CurMaleAvatar].iSuitID;
            }
            else if (m_Gender == 2)
            {
                return m_FemaleAvatarList[m_CurFemaleAvatar].iSuitID;
            }

            return (0);
        }
    }

    public override SEventData[] GetEventMap()
    {
        return (new SEventData[]
				{
					new SEventData(csprotoMacros.CS_RES_ACCOUNT_REGISTER, new DGameEventHandle(OnResAccountRegister))
				});
    }

    /// <summary>
    /// Registered in GetEventMap for the register response. Result 0 moves the game to the main
    /// page; any other result is only logged, and the screen stays as it is.
    /// </summary>
    public bool OnResAccountRegister(IEvent netEvent)
    {
        CNetSysEvent msg = netEvent as CNetSysEvent;

        if (msg != null)
        {
            CSMsgResponse rel = msg.GetParam1() as CSMsgResponse;

            if (rel.stBody.stAccRegister.dwResult == 0)
            {
                CGameRoot.SwitchToState(EStateType.MainPage);
            }
            else
            {
                Debug.Log(rel.stBody.stAccRegister.dwResult);
            }
        }


        return (false);
    }

    /// <summary>
    /// Sends the selected gender and suit id as a register request and names the response id to
    /// wait for. The delegate only checks and logs the outcome; the state switch happens in
    /// OnResAccountRegister.
    /// </summary>
    public void ReqAccountRegister()
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_ACCOUNT_REGISTER);
        msg.stAccRegister.chGender = this.m_Gender;
        msg.stAccRegister.iInitAvatar = this.SuitResID;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_ACCOUNT_REGISTER, msg, csprotoMacros.CS_RES_ACCOUNT_REGISTER, delegate(bool success, CNetSysEvent netEvt)
        {
            if (success)
            {
                CSResAccountRegister RegisterResult = netEvt.mMsg.stBody.stAccRegister;

                // When RemindNetResult returns true for this result code, the delegate returns
                // before the success log.
                if (CGameSystem.RemindNetResult((int)RegisterResult.dwResult))
                {
                    return;
                }
                Debug.Log("Create Role Sucess");
            }
        });
    }

    /// <summary>
    /// Instantiates the UI prefab on the first call only and reuses it afterwards. It then shows
    /// just the model of the selected gender; for example, gender 2 activates the female model and
    /// hides the male one.
    /// </summary>
    void ShowUI()
    {
        if (m_UIRoleSelect == null)
        {
            GameObject result = Resources.Load(StrUIRoleSelectPrefab) as GameObject;

            if (result != null)
            {
                m_UIRoleSelect = GameObject.Instantiate(result) as GameObject;
            }
        }

        m_UIRoleSelect.SetActive(true);
        if (m_FemaleAvatar != null && m_FemaleAvatar.mAvatarModel != null)
        {
            m_FemaleAvatar.mAvatarModel.SetActive(m_Gender == 2);
        }

        if (m_MaleAvatar != null && m_MaleAvatar.mAvatarModel != null)
        {
            m_MaleAvatar.mAvatarModel.SetActive(m_Gender == 1);
        }
    }

    //播放动画
    public override void SysUpdate()
    {
        // Example: a create clip of length 2.5 started at Time.time 10 gives fAnimDur 2.5. The
        // first update after time 12.5 starts the stand clip of the selected gender.
        if (fStartTime != 0 && Time.time - fStartTime > fAnimDur)
        {
            if (m_Gender == 2)
            {
                if (m_FemaleAvatar != null && m_FemaleAvatar.mAvatarModel != null
                    && m_FemaleAvatar.mAvatarModel.animation["f_stand"] != null)
                {
                    m_FemaleAvatar.mAvatarModel.animation.Play("f_stand");
                }
                else
                {
                    Log(ELogLevel.Verbose, ELogTag.RoleSelect, "f_stand is not loaded");
                }
            }

            if (m_Gender == 1)
            {
                if (m_MaleAvatar != null && m_MaleAvatar.mAvatarModel != null
                    && m_MaleAvatar.mAvatarModel.animation["m_stand"] != null)
                {
                    m_MaleAvatar.mAvatarModel.animation.Play("m_stand");
                }
                else
                {
                    Log(ELogLevel.Verbose, ELogTag.RoleSelect, "m_stand is not loaded");
                }
            }

            // Cleared so the stand clip is started once per create clip rather than on every
            // frame.
            fStartTime = 0;  //播放完毕
        }

        base.SysUpdate();
    }

    public override bool SysEnter()
    {
        m_FemaleAvatarList = new List<ResTable.RoleCreateFigure_C>();
        m_MaleAvatarList = new List<ResTable.RoleCreateFigure_C>();

        // The lists must exist before this fills them. Each index is set afterwards, so it becomes
        // 0 only when its list has at least one row.
        InitRoleCreateFigure();
        if (m_MaleAvatarList.Count > 0)
        {
            m_CurMaleAvatar = 0;
        }
        if (m_FemaleAvatarList.Count > 0)
        {
            m_CurFemaleAvatar = 0;
        }

        // Both models are requested up front so that a later gender switch needs no load; each is
        // finished in its load-done callback.
        CreateMaleAvatar();
        CreateFemaleAvatar();
        ShowCamEff();
        CGameRoot.GetGameSystem<GuiderSys>().m_bIsEnable[5] = true;
        CGameRoot.GetGameSystem<GuiderSys>().TriggerGuider(EGuiderType.ERoleCreateGuider);

        return (false);
    }

    /// <summary>
    /// Shows the selected model and restarts its create clip. If that model is not loaded yet,
    /// nothing happens here; its load-done callback calls this again if the gender still matches.
    /// </summary>
    void OnGenderChange()
    {
        if (m_Gender == 1)
        {
            if (m_MaleAvatar != null && m_MaleAvatar.mAvatarModel != null)
            {
                m_MaleAvatar.mAvatarModel.SetActive(true);
                // Stopping first makes a repeated call restart the create clip from its beginning.
                m_MaleAvatar.mAvatarModel.animation.Stop();
                if (m_MaleAvatar.mAvatarModel.animation["m_create"] != null)
                {
                    m_MaleAvatar.mAvatarModel.animation.Play("m_create");
                    fAnimDur = m_MaleAvatar.mAvatarModel.animation["m_create"].length;
                }
                else
                {
                    Log(ELogLevel.Error, ELogTag.RoleSelect, "m_create is not exist!");
                }
                // Set even when the clip is missing, so SysUpdate still moves on to the stand clip
                // after fAnimDur.
                fStartTime = Time.time;
            }
        }
        else if (m_Gender == 2)
        {
            //女性尚未加载
            if (m_FemaleAvatar != null && m_FemaleAvatar.mAvatarModel != null)
            {
                m_FemaleAvatar.mAvatarModel.SetActive(true);
                m_FemaleAvatar.mAvatarModel.animation.Stop();
                if (m_FemaleAvatar.mAvatarModel.animation["f_create"] != null)
                {
                    m_FemaleAvatar.mAvatarModel.animation.Play("f_create");
                    fAnimDur = m_FemaleAvatar.mAvatarModel.animation["f_create"].length;
                }
                else
                {
                    Log(ELogLevel.Error, ELogTag.RoleSelect, "f_create is not exist!");
                }
                fStartTime = Time.time;
            }
        }
        else
        {
            Log(ELogLevel.Error, ELogTag.RoleSelect, "Gender erro!");
        }
    }

    /// <summary>
    /// Acts only on a real change, so picking the current gender again neither restarts the clip
    /// nor touches the UI. ShowUI runs after OnGenderChange and hides the other gender's model.
    /// </summary>
    public void SelectGender(EResGender eGender)
    {
        if ((sbyte)eGender != m_Gender)
        {
            m_Gender = (sbyte)eGender;
            OnGenderChange();
            ShowUI();
        }
    }

    //OnStateLeave
    public override void SysLeave()
    {
        // Both models were parented under AvatarRoot, so destroying the root removes them. The
        // references and timing are then reset, so a later SysEnter starts with no selection. The
        // four unloaded clip paths are the ones loaded in the load-done callbacks.
        StopAllCoroutines();

        GameObject AvatarRootObj = AvatarRoot;

        if (AvatarRootObj != null)
        {
            GameObject.DestroyObject(AvatarRootObj);
        }

        m_MaleAvatar = null;
        m_FemaleAvatar = null;
        m_Gender = 0;
        fStartTime = 0;
        fAnimDur = 0;
        CAnimLoadSys LoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
        LoadSys.UnLoadAnim("animation/interactive/f_stand");
        LoadSys.UnLoadAnim("animation/interactive/m_stand");
        LoadSys.UnLoadAnim("animation/interactive/f_create");
        LoadSys.UnLoadAnim("animation/interactive/m_create");
        CGameRoot.GetGameSystem<GuiderSys>().EndGuider();
    }

    //OnStateFinnaly
    public override void SysLastLeave()
    {
        // Releases the UI that SysLeave keeps; a later ShowUI would instantiate a new one.
        GameObject.DestroyObject(m_UIRoleSelect);
        m_UIRoleSelect = null;
    }

    //InitRoleCreateFigure
    protected void InitRoleCreateFigure()
    {
        // Splits the table rows by iGender: 1 goes to the male list, and any other value goes to
        // the female list. If the manager or table is missing, it logs and returns, and after
        // SysEnter both lists are then empty.
        RecordTable<ResTable.RoleCreateFigure_C> pRecordFigure = null;
        CRecordMgrSys pRecordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();

        if (pRecordMgrSys != null)
        {
            pRecordFigure = pRecordMgrSys.LoadTable<ResTable.RoleCreateFigure_C>(1);
        }

        if (pRecordFigure == null)
        {
            Log(ELogLevel.Error, ELogTag.RoleSelect, "RoleCreateFigure_C table is null");
            return;
        }

        m_FemaleAvatarList.Clear();
        m_MaleAvatarList.Clear();
        for (int i = 0; i < pRecordFigure.Count; ++i)
        {
            ResTable.RoleCreateFigure_C pFigurePar = (ResTable.RoleCreateFigure_C)pRecordFigure.GetRecord(i);
            if (pFigurePar.iGender == 1)
            {
                //male
                m_MaleAvatarList.Add(pFigurePar);
            }
            else
            {
                //famale
                m_FemaleAvatarList.Add(pFigurePar);
            }
        }
    }

    //GetPartList
    private List<int> GetPartList(int nSuitId)
    {
        // Collects the positive part ids of the suit in table order. For example, PartID {101, 0,
        // 205, -1} gives [101, 205]. An unknown suit or a missing manager gives an empty list.
        List<int> nRetList = new List<int>();
        CRecordMgrSys pRecordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (pRecordMgrSys != null)
        {
            RecordTable<ResTable.ResAvatarSuit> pSuitTable = pRecordMgrSys.LoadTable<ResTable.ResAvatarSuit>(2);

            ResTable.ResAvatarSuit pSuit = (ResTable.ResAvatarSuit)pSuitTable.FindRecord(nSuitId);
            if (pSuit != null)
            {
                for (int i = 0; i < pSuit.PartID.Length; ++i)
                {
                    if (pSuit.PartID[i] > 0)
                    {
                        nRetList.Add(pSuit.PartID[i]);
                    }
                }
            }
        }
        return nRetList;
    }

    //CreateMaleAvatar
    private void CreateMaleAvatar()
    {
        // Builds a CAvatar from the parts of the current male figure's suit and starts its load;
        // the model itself is created in DLoadMaleAvatarDoneCallBack.
        if (m_CurMaleAvatar >= 0)
        {
            ResTable.RoleCreateFigure_C pRoleCreateFigure_C = m_MaleAvatarList[m_CurMaleAvatar];

            List<int> PartList = GetPartList(pRoleCreateFigure_C.iSuitID);
            m_MaleAvatar = new CAvatar(1, PartList);
            m_MaleAvatar.LoadAvatar(new DLoadReqListDoneCallBack(DLoadMaleAvatarDoneCallBack));
        }
        else
        {
            Log(ELogLevel.Error, ELogTag.RoleSelect, "m_CurMaleAvatar = -1");
        }
    }

    //CreateFemaleAvatar
    private void CreateFemaleAvatar()
    {
        if (m_CurFemaleAvatar >= 0)
        {
            ResTable.RoleCreateFigure_C pRoleCreateFigure_C = m_FemaleAvatarList[m_CurFemaleAvatar];

            List<int> PartList = GetPartList(pRoleCreateFigure_C.iSuitID);
            m_FemaleAvatar = new CAvatar(2, PartList);
            m_FemaleAvatar.LoadAvatar(new DLoadReqListDoneCallBack(DLoadFemaleAvatarDoneCallBack));
        }
        else
        {
            Log(ELogLevel.Error, ELogTag.RoleSelect, "m_CurFemaleAvatar = -1");
        }
    }

    //DLoadMaleAvatarDoneCallBack
    private void DLoadMaleAvatarDoneCallBack(CLoadReqList loadReqList)
    {
        // Does nothing unless the avatar is still held and its load is complete, so a callback
        // arriving after SysLeave cleared m_MaleAvatar is ignored.
        if (m_MaleAvatar != null && m_MaleAvatar.mLoadDone)
        {
            GameObject root = AvatarRoot;

            m_MaleAvatar.CreateAvatar();
            // Parented before the local transform is set, so scale, position and rotation are
            // relative to AvatarRoot and the model sits at its origin.
            m_MaleAvatar.mAvatarModel.transform.parent = root.transform;

            m_MaleAvatar.mAvatarModel.transform.localScale = new Vector3(MPlayerScale, MPlayerScale, MPlayerScale); ;
            m_MaleAvatar.mAvatarModel.transform.localPosition = Vector3.zero;
            m_MaleAvatar.mAvatarModel.transform.localRotation = Quaternion.identity;

            CAnimLoadSys LoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
            //加载男motion动画
            AnimationClip tempM_create = LoadSys.LoadAnim("animation/interactive/m_create");
            if (tempM_create != null)
            {
                // Clips are added under their own names. OnGenderChange and SysUpdate look them up
                // as m_create and m_stand, so they find a clip only if it carries one of those
                // names.
                m_MaleAvatar.mAvatarModel.animation.AddClip(tempM_create, tempM_create.name);
            }
            else
            {
                Log(ELogLevel.Error, ELogTag.RoleSelect, "m_create load failed");
            }

            AnimationClip tempM_stand = LoadSys.LoadAnim("animation/interactive/m_stand");
            if (tempM_stand != null)
            {
                m_MaleAvatar.mAvatarModel.animation.AddClip(tempM_stand, tempM_stand.name);
            }
            else
            {
                Log(ELogLevel.Error, ELogTag.RoleSelect, "m_stand load failed");
            }

            // Kept hidden until selected. If male is already selected, OnGenderChange shows the
            // model and starts its create clip now that it exists.
            m_MaleAvatar.mAvatarModel.SetActive(false);

            //这个时间点刷新也可以
            if (m_Gender == 1)
            {
                OnGenderChange();
            }
        }
    }

    private GameObject AvatarRoot
    {
        get
        {
            // Looks the root up by name and instantiates the prefab when it is absent. The rename
            // matters because Unity appends (Clone) to instantiated objects, and later Find calls
            // by name would otherwise miss it and create a second root.
            var root = GameObject.Find("AvatarRoot");

            if (root == null)
            {
                var AvatarRootPrefab = Resources.Load("UI/RoleSelect/AvatarRoot") as GameObject;

                root = GameObject.Instantiate(AvatarRootPrefab) as GameObject;
                root.name = "AvatarRoot";
            }

            return root;
        }
    }

    //ShowCamEff
    private void ShowCamEff()
    {
    }

    //DLoadFemaleAvatarDoneCallBack
    private void DLoadFemaleAvatarDoneCallBack(CLoadReqList loadReqList)
    {
        // Same steps as the male callback, except the clips are added before the transform is set
        // and the scale is PlayerScale.
        if (m_FemaleAvatar != null && m_FemaleAvatar.mLoadDone)
        {
            GameObject root = AvatarRoot;

            m_FemaleAvatar.CreateAvatar();
            m_FemaleAvatar.mAvatarModel.transform.parent = root.transform;

            CAnimLoadSys LoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
            AnimationClip tempF_create = LoadSys.LoadAnim("animation/interactive/f_create");
            if (tempF_create != null)
            {
                m_FemaleAvatar.mAvatarModel.animation.AddClip(tempF_create, tempF_create.name);
            }
            else
            {
                Log(ELogLevel.Error, ELogTag.RoleSelect, "f_create load failed");
            }

            AnimationClip tempF_stand = LoadSys.LoadAnim("animation/interactive/f_stand");
            if (tempF_stand != null)
            {
                m_FemaleAvatar.mAvatarModel.animation.AddClip(tempF_stand, tempF_stand.name);
            }
            else
            {
                Log(ELogLevel.Error, ELogTag.RoleSelect, "f_stand load failed");
            }

            m_FemaleAvatar.mAvatarModel.transform.localScale = new Vector3(PlayerScale, PlayerScale, PlayerScale);
            m_FemaleAvatar.mAvatarModel.transform.localPosition = Vector3.zero;
            m_FemaleAvatar.mAvatarModel.transform.localRotation = Quaternion.identity;
            m_FemaleAvatar.mAvatarModel.SetActive(false);

            if (m_Gender == 2)
            {
                OnGenderChange();
            }
        }
    }
}
