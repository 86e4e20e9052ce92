/*
 * Scene-wide configuration component that GetCurSceneCfg finds by object name. Its serialized
 * IActorInfo entries say where the main and other actors stand, chosen by how many actors
 * CActorSys reports. They also say which start and end show clips each actor plays by sex and
 * partner count, which bones the camera follows and which effects attach to which bone. The
 * component also switches scene objects and the background root on and off. It plays the scene
 * camera's start and end animations, and the end one also opens the red mask effect and nudges the
 * avatar camera by screen aspect.
 */
using System;
using UnityEngine;

public class SceneCfg : MonoBehaviour {


    [System.Serializable]
    public class Effect
    {
        /// <summary>
        /// GetDummyPoint uses these values as indexes into m_DummyList, so each value must stay
        /// equal to the position of its bone name there.
        /// </summary>
        public enum DUMMY
        {
            Bip001 = 0,
            Bip001_L_Hand = 1,
            Bip001_R_Hand = 2,
            Bip001_L_Finger3 = 3,
            Bip001_R_Finger3 = 4,

        };

        //挂点
        public DUMMY dummyPoint;
        public GameObject EffectObj;
        public bool mAttachParent;



        /// <summary>
        /// Private counter that starts at 0 and is changed only by AddRefCount; GetRefCount reads
        /// it.
        /// </summary>
        private int nRefCount;

        public void AddRefCount()
        {
            nRefCount += 1;
        }

        public int GetRefCount()
        {
            return nRefCount;
        }
    }

    [System.Serializable]
    public class ActorCameraTargetInfo
    {
        public string BoneName;
        public int TargetId;

        public string GetBoneName()
        {
            return BoneName;
        }

        public int GetTargetId()
        {
            return TargetId;
        }
    }

    [System.Serializable]
    public class ShowClip
    {
        public string[] m_BoyShowClip = new string[3];
        public string[] m_GirlShowClip = new string[3];

        /// <summary>
        /// Fills all three slots of each array with a default solo-start path; Unity serialization
        /// can then replace them with inspector values.
        /// </summary>
        public ShowClip()
        {
            for(int i=0; i< m_BoyShowClip.Length; i++)
            {
                m_BoyShowClip[i] = "animation/ingame/m_solo_start";
            }

            for (int i = 0; i < m_GirlShowClip.Length; i++)
            {
                m_GirlShowClip[i] = "animation/ingame/f_solo_start";
            }
        }
        //player
        public string GetCurAnimPath(bool bMainPlayer, CommonEnum.Sex bGirl, int nTotalPartnner)
        {
            if (m_GirlShowClip == null || m_BoyShowClip == null)
                return null;
            if (bMainPlayer)
            {
                // The main player's index equals the partner count, since (n + 1) - 1 = n, so 2
                // partners select slot 2; other actors use n - 1, so 2 partners select slot 1. An
                // index at or past the girl array's length returns null.
                int nClipIdx = (nTotalPartnner + 1) - 1;
                if (nClipIdx >= m_GirlShowClip.Length)
                    return null;
                if (bGirl == CommonEnum.Sex.Female)
                {
                    return m_GirlShowClip[nClipIdx];
                }
                else if (bGirl == CommonEnum.Sex.Male)
                {
                    return m_BoyShowClip[nClipIdx];
                }
            }
            else
            {
                int nClipIdx = nTotalPartnner - 1;
                if (nClipIdx >= m_GirlShowClip.Length)
                    return null;
                if (bGirl == CommonEnum.Sex.Female)
                {
                    return m_GirlShowClip[nClipIdx];
                }
                else if (bGirl == CommonEnum.Sex.Male)
                {
                    return m_BoyShowClip[nClipIdx];
                }
            }
            // Reached when sex is neither Female nor Male.
            return null;
        }

        public AnimationClip GetCurAnimation(bool bMainPlayer, CommonEnum.Sex bGirl, int nTotalPartnner)
        {
            // When no path is resolved, this returns null without calling the loader; otherwise
            // the clip is loaded through CAnimLoadSys by that path.
            string curShow = GetCurAnimPath(bMainPlayer, bGirl, nTotalPartnner);
            if (curShow != null)
            {
                CAnimLoadSys sys = CGameRoot.GetGameSystem<CAnimLoadSys>();
                AnimationClip clip = sys.LoadAnim(curShow);
                return clip;
            }
            return null;
        }
    }

    [System.Serializable]
  public class IActorInfo
  {
        public GameObject m_ActorPosObj;
        public GameObject m_ActorPosObj3P;//3个人
        public GameObject m_ActorPosObj2P;
        public GameObject m_ActorPosObj1P;
        public bool m_UseAlpha;
        public ActorCameraTargetInfo[] m_CameraTargetInfo;

        //开始演出
        public ShowClip m_BeginShowClipX;

        //结束演出
        public ShowClip m_EndShowClipX;

        //挂点信息
        public Effect[] m_EffectList;

        public Quaternion m_PlayerRor;


        public GameObject GetActorPosObj()
        {
            // The count includes the local actor, so three other actors give 4. It stays 0 when
            // CActorSys is unavailable, which falls through to m_ActorPosObj.
            int nTotalPartnerCount = 0;
            CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
            if (actorSys != null)
            {
                //自己本身是一定存在的
                nTotalPartnerCount = actorSys.GetOtherActorCnt() + 1;
            }

            // Four actors use m_ActorPosObj directly. A count of 3, 2 or 1 uses the matching 3P,
            // 2P or 1P object when it is assigned, and any unassigned slot or other count falls
            // back to m_ActorPosObj. For example, two other actors give a count of 3, which
            // selects m_ActorPosObj3P if it is set.
            if (nTotalPartnerCount == 4)
            {
                return m_ActorPosObj;
            }
            else
            {
                if (nTotalPartnerCount == 3)
                {
                    if (m_ActorPosObj3P != null)
                    {
                        return m_ActorPosObj3P;
                    }
                }
                else
                {
                    if (nTotalPartnerCount == 2)
                    {
                        if (m_ActorPosObj2P)
                        {
                            return m_ActorPosObj2P;
                        }
                    }
                    else
                    {
                        if (nTotalPartnerCount == 1 && m_ActorPosObj1P)
                        {
                            return m_ActorPosObj1P;
                        }
                    }
                }
            }
            return m_ActorPosObj;
        }

        public string GetCamerTargetBoneName(int index)
        {
            int nCnt = m_CameraTargetInfo.Length;
            // An index outside m_CameraTargetInfo yields an empty string instead of throwing.
            if (index >= 0 && index < nCnt)
            {
                return m_CameraTargetInfo[index].GetBoneName();
            }
            return string.Empty;
        }

        //摄像机跟随的骨骼ID
        public int GetCamerTargetId(int index)
        {
            int nCnt = m_CameraTargetInfo.Length;
            if (index >= 0 && index < nCnt)
            {
                return m_CameraTargetInfo[index].GetTargetId();
            }
            // -1 marks an index outside m_CameraTargetInfo.
            return -1;
        }

        //得到目标数量
        public int GetCameraTargetCount()
        {
            return m_CameraTargetInfo.Length;
        }
   }

   public IActorInfo m_MainPlayer;

   //其他演员信息
   public IActorInfo[] m_OtherPlayer;


   public bool m_MainRoom; //全局状态检测用


    //红遮罩屏特效
  public GameObject screff; 
    //开始光屏特效
   public GameObject m_BeginShowEffect;

   //场景分为全局和背景墙两部分，这样可以关闭背景墙
   public GameObject sceneRoot;

   GameObject m_CurMainObj; 
   GameObject[] m_CurPartenerObj; 
   GameObject[] m_curPartnerAnim;

   [System.Obsolete("双人合唱模式已经没有，考虑干掉相关内容")]
   bool m_bChorus;
   Quaternion m_MainPlayerRor;

   //淡出材质引用，用于中场淡出
   public GameObject m_ScreenFadeOutObj;

   //主演播放动画时候的位移偏移
   public Vector3 m_OffsetMainPlayer;

   //保存场景物件
   public GameObject[] m_SceneObj;


    public Transform m_CameraRoot;
    public GameObject m_SceneCamera;
    public GameObject m_AvatarCamera;

    #region function
    //得到当前使用的摄像机
    public GameObject GetCurMainCamera() {


        // Always returns the scene camera; m_AvatarCamera is reached only through GetAvatarCam.
        return m_SceneCamera;

    }

   //得到主演员
   public IActorInfo GetMainPlayer()
   {
       return m_MainPlayer;
   }

   //得到其他演员的信息
   public IActorInfo GetOtherPlayerInfo(int index)
   {
       int nCnt = m_OtherPlayer.Length;
       // An index outside m_OtherPlayer returns null instead of throwing.
       if (index >= 0 && index < nCnt)
       {
           return m_OtherPlayer[index];
       }
       return null;
   }

        /// <summary>
        /// Bone names listed in DUMMY order; the enum uses underscores where these names have
        /// spaces.
        /// </summary>
        private string[] m_DummyList = new string[]{
        "Bip001",
        "Bip001 L Hand",
        "Bip001 R Hand",
        "Bip001 L Finger3",
        "Bip001 R Finger3",
    };

    //这里相当于把字符串换成了这个列表，在数据库表格中可以无需重新加载二进制就改名挂点
        public string GetDummyPoint(Effect.DUMMY dummy)
        {
            // The enum value is the array index, so Bip001_L_Hand (1) gives "Bip001 L Hand".
            int idx = (int)dummy;
            return m_DummyList[idx];
        }
     
    
   public static SceneCfg GetCurSceneCfg()
   {
        // Looks up the object named "SceneCfg", the same object SceneLODCfg.GetCurSceneLODCfg
        // uses. The result is null when no active object has that name or when the object lacks
        // this component.
        GameObject sceneCfgObj = GameObject.Find("SceneCfg");
        if (sceneCfgObj)
        {
            SceneCfg pCfg = (SceneCfg)sceneCfgObj.GetComponent<SceneCfg>();
            return pCfg;
        }
        return null;
   }




   public void openUIeff() {

       // Does nothing when screff is unassigned; the blackscreen flag is set only if that
       // component is present.
       if (screff) {
           screff.SetActive(true);

           blackscreen s_blackscreen = screff.GetComponent<blackscreen>();
           if (s_blackscreen) {
               s_blackscreen.isopenUI = true;
           }
       }
   }


   public void ShowScene(bool bShow)
   {
        // Affects only sceneRoot, not the m_SceneObj list that DisableAllScene and ShowAllScene
        // handle.
        if (sceneRoot != null)
        {
            sceneRoot.SetActive(bShow);
        }
    }

   //禁用当前场景所有物件
   public void DisableAllScene()
   {
       int nCount = m_SceneObj.Length;
       for (int i = 0; i < nCount; i++)
       {
           GameObject gameObj = m_SceneObj[i];
           // Unassigned or destroyed entries test false and are skipped.
           if (gameObj)
           {
               gameObj.SetActive(false);
           }
       }
   }
   public void ShowAllScene()
   {
       int nCount = m_SceneObj.Length;
       for (int i = 0; i < nCount; i++)
       {
           GameObject gameObj = m_SceneObj[i];
           if (gameObj)
           {
               gameObj.SetActive(true);
           }
       }
   }



   //播放开始演出光屏特效
   public void PlayBeginShowEffect()
   {
       if (m_BeginShowEffect)
       {
           m_BeginShowEffect.SetActive(true);
       }
   }

   public void PlayBeginShowCamera()
   {
       // Adds an Animation component on first use so that the clip can be attached.
       if (m_SceneCamera.animation == null)
       {
           m_SceneCamera.AddComponent<Animation>();
       }

       // On every call the clip is loaded from Resources and registered under its own name, then
       // played.
       m_SceneCamera.animation.AddClip(Resources.Load("animation/Scene/cam_song_start") as AnimationClip, "cam_song_start");
       m_SceneCamera.animation.Play("cam_song_start");
   }

   public void PlaySumCamAnim(bool bRoomMode=false)
   {
       if (m_SceneCamera.animation == null)
       {
           m_SceneCamera.AddComponent<Animation>();
       }

       // Room mode plays the _02 end camera clip and otherwise the _01 clip; both cases then open
       // the UI screen effect.
       if (bRoomMode)
       {
           Debug.Log("play cam_song_end_02");
           m_SceneCamera.animation.AddClip(Resources.Load("animation/Scene/cam_song_end_02") as AnimationClip, "cam_song_end_02");
           m_SceneCamera.animation.Play("cam_song_end_02");
       }
       else
       {
           Debug.Log("play cam_song_end_01");
           m_SceneCamera.animation.AddClip(Resources.Load("animation/Scene/cam_song_end_01") as AnimationClip, "cam_song_end_01");
           m_SceneCamera.animation.Play("cam_song_end_01");
       }
        openUIeff();


        if (m_AvatarCamera != null)
        {
            float h75 = 0.6f;

            Vector3 oldPos = m_AvatarCamera.transform.localPosition;
            Vector3 newPos = new Vector3(oldPos.x, oldPos.y, oldPos.z);
            Vector3 newPos69 = new Vector3(oldPos.x - 0.15f, oldPos.y,oldPos.z);

            // The aspect is height / width, checked against 0.6. At 1920x1080 it is 0.5625, which
            // leaves the avatar camera where it is; at 1024x768 it is 0.75, which moves the camera
            // 0.15 left of its current local position. At exactly 0.6 both branches run and the
            // shifted position wins.
            float ratio = (float)Screen.height / (float)Screen.width;
            if (ratio <= h75)
            {
                m_AvatarCamera.transform.localPosition = newPos;
            }
            if (ratio >= h75)
            {
                m_AvatarCamera.transform.localPosition = newPos69;
            }
        }
    }

   //得到演员的演出动画
   public string GetMainEndShowAnim(CommonEnum.Sex sex, int partnerCnt)
   {
       // End-show path for the main actor, with the partner count used directly as the clip index.
       return m_MainPlayer.m_EndShowClipX.GetCurAnimPath(true, sex, partnerCnt);
   }

   //得到其他演员的演出动画
    public string GetOtherEndShowAnim(CommonEnum.Sex sex, int idx, int partnerCnt)
   {
        // idx picks the m_OtherPlayer entry, and the clip index is partnerCnt - 1.
        return m_OtherPlayer[idx].m_EndShowClipX.GetCurAnimPath(false, sex, partnerCnt);
    }

   //蒙太奇动画开始播放
   public void BeginMC()
   {
       // Starts the montage only when an Mc_ctrl sits on this same object.
       Mc_ctrl pMcCtrl = this.gameObject.GetComponent<Mc_ctrl>();
       if (pMcCtrl)
       {
           pMcCtrl.BeginStart();
       }
   }

   public Transform GetCameraRoot()
   {
       return m_CameraRoot;
   }

   public GameObject GetSceneCam()
   {
       return m_SceneCamera;
   }

   public GameObject GetAvatarCam()
   {
       return m_AvatarCamera;
   }

   //special start
   public GameObject m_ShowTimeEff;
   //special end
    #endregion
}
