/*
 * Picks a graphics level 0–2 from the device performance rank, sets antialiasing from it, and can
 * render the scene at reduced resolution. SysInitial records the screen size in landscape order.
 * CheckLOD then sets the level and builds a low-resolution render texture plus a persistent
 * display-buffer object. CameraUseBackBuffer later points the scene camera at that texture and
 * shows the buffer. Display-mode setting events change the level at runtime.
 */
using UnityEngine;

/// <summary>
/// 镜头内画面effect的级别控制
/// </summary>
public class FiterGameObject : MonoBehaviour
{
    /// <summary>
    /// Runs once, so later level changes don't affect these particles; with no SceneLODSys the
    /// default level 2 leaves them on.
    /// </summary>
    private void Start()
    {
        int nLod = 2;

        SceneLODSys pSvr = CGameRoot.GetGameSystem<SceneLODSys>();
        if (null != pSvr)
        {
            nLod = pSvr.GetLOD();
        }

        if (nLod <= 0)
        {
            // Passing true also collects particle systems on inactive children.
            ParticleSystem[] lists = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < lists.Length; i++)
            {
                lists[i].gameObject.SetActive(false);
            }
        }
    }
}


public class SceneLODSys : CGameSystem
{
    //硬件评估系统判定的机器等级 0 1 2 级别
    public int m_LOD = 0;
    /// <summary>
    /// Set only by CheckLOD; until then it is 0, so ApplayLOD always turns antialiasing off.
    /// </summary>
    int m_nRank = 0;
    private RenderTexture m_SceneRenderTexture = null;
    /// <summary>
    /// Landscape screen size (the longer side is the width), used for the render texture and by
    /// displayBackBuffer to size its quad.
    /// </summary>
    public int m_Width = 0;
    public int m_Height = 0;
    bool m_bUseDiffScreen;

    int m_renderWidth = 320;
    int m_renderHeight = 240;
    /// <summary>
    /// Replaced by the result of CreateSceneRenderTexture, so after a failed creation
    /// GetSceneRenderTexture returns null.
    /// </summary>
    bool m_bUseRenderTexture = true;
    GameObject m_DisplayBufferObj = null;
    string displayeBufferPrefab = "Prefabs/DisplayBackBuffer/displayBackbuffer";
    int m_nBackBufferMask = 25;     //00000011001
    float m_Ration = 0.5f;
    public int GetLOD()
    {
        return m_LOD;
    }

    public void SetLOD(int nLod)
    {
        m_LOD = nLod;
        ApplayLOD(m_LOD);
    }
    /// <summary>
    /// Must run before CheckLOD, since the texture size comes from these values; a 1080x1920 screen
    /// is stored as 1920x1080.
    /// </summary>
    public override void SysInitial()
    {
        base.SysInitial();
        m_Width = Screen.width;
        m_Height = Screen.height;
        if (m_Height > m_Width)
        {
            int nTemp = m_Width;
            m_Width = m_Height;
            m_Height = nTemp;
        }
    }
    public int CheckLOD()
    {
        RuntimePlatform pln = Application.platform;
        m_LOD = 2;

        // A rank of 1500 or less gives level 0, 1501–2400 gives level 1, and above 2400 gives
        // level 2.
        m_nRank = Performance.defaultPerformance.getRank();
        if (m_nRank <= 1500)
        {
            m_LOD = 0;
        }
        else if (m_nRank <= 2400)
        {
            m_LOD = 1;
        }
        else
        {
            m_LOD = 2;
        }

        m_bUseDiffScreen = true;
        m_bUseRenderTexture = CreateSceneRenderTexture();


        ApplayLOD(m_LOD);
        return m_LOD;
    }

    /// <summary>
    /// Antialiasing is 4x only at level 2 with a rank of at least 3000; rank 2800 gives level 2 but
    /// still no antialiasing.
    /// </summary>
    private void ApplayLOD(int lod)
    {
        if (lod <= 1)
        {
            QualitySettings.antiAliasing = 0;
        }
        else
        {
            QualitySettings.antiAliasing = 4;
        }

        if (m_nRank < 3000)
        {
            QualitySettings.antiAliasing = 0;
        }
    }
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]{
            new SEventData((int)ESysEvent.SettingDisplayModeChange, OnLodChanged)
        };
    }
    /// <summary>
    /// Maps the display mode to a level: low gives 0, high gives 2, mode value 0 gives 1, and other
    /// modes keep the level. Only when the level changes does it reapply antialiasing, the
    /// character's shader level and the scene LOD config.
    /// </summary>
    bool OnLodChanged(IEvent evt)
    {
        CGameEvent gameEvent = evt as CGameEvent;
        SettingSys.EnumDisplayMode nMode = (SettingSys.EnumDisplayMode)(int)gameEvent.GetParam1();
        int nLod = m_LOD;
        if (nMode == SettingSys.EnumDisplayMode.DisplayModeLow)
        {
            nLod = 0;
        }
        else if (nMode == SettingSys.EnumDisplayMode.DisplayModeHigh)
        {
            nLod = 2;
        }
        else if (nMode == 0)
        {
            nLod = 1;
        }

        if (nLod != m_LOD)
        {
            m_LOD = nLod;
            ApplayLOD(m_LOD);

            CActorSys pActorSvr = CGameRoot.GetGameSystem<CActorSys>();
            CCharacter pChar = pActorSvr.GetSelfChar();
            if (null == pChar)
            {
                pChar = CGameRoot.GetGameSystem<MainCharacter>().GetMaincharacter();
            }
            ActorManagerSysX.ChangeShaderLod(pChar.AvatarModel, m_LOD);


            SceneLODCfg pSceneLODCfg = SceneLODCfg.GetCurSceneLODCfg();
            if (null != pSceneLODCfg)
            {
                pSceneLODCfg.ChangeSceneLOD();
            }
        }
        return true;
    }
    /// <summary>
    /// Level 0 and unknown levels use 40% scale; levels 1 and 2 use 70%.
    /// </summary>
    private float GetCurRation(int iLod)
    {
        if (iLod == 0)
        {
            return 0.4f;
        }
        else if (iLod == 1)
        {
            return 0.7f;
        }
        else if (iLod == 2)
        {
            return 0.7f;
        }
        return 0.4f;

    }
    public void ActiveBackBuffer(bool bActive)
    {
        if (null != m_DisplayBufferObj)
        {
            m_DisplayBufferObj.SetActive(bActive);
        }
    }
    bool CreateSceneRenderTexture()
    {
        if (!m_bUseDiffScreen)
        {
            return false;
        }
        if (!m_bUseRenderTexture)
            return false;
        if (SystemInfo.supportsRenderTextures)
        {
            RenderTextureFormat textureFomrat = RenderTextureFormat.RGB565;
            bool bFormat = SystemInfo.SupportsRenderTextureFormat(textureFomrat);
            if (!bFormat)
            {
                return false;
            }
            m_Ration = GetCurRation(m_LOD);

            // At 1920x1080 and level 1 this gives a 1344x756 texture with a 16-bit depth buffer.
            m_SceneRenderTexture = new RenderTexture((int)(m_Width * m_Ration), (int)(m_Height * m_Ration), 16, textureFomrat);
            m_SceneRenderTexture.name = "scene renderTexure";

            // displayBackBuffer reads the texture through GetSceneRenderTexture, which still sees
            // m_bUseRenderTexture as true, because CheckLOD assigns the result only after this
            // returns.
            m_DisplayBufferObj = (GameObject)GameObject.Instantiate(Resources.Load(displayeBufferPrefab));
            m_DisplayBufferObj.name = "displayBackbuffer voc";
            displayBackBuffer pVocScript = m_DisplayBufferObj.GetComponent<displayBackBuffer>();
            Debug.Log("displayBackbuffer voc used ration = " + GetCurRation(m_LOD));
            // Kept across scene loads and hidden until CameraUseBackBuffer shows it.
            DontDestroyOnLoad(m_DisplayBufferObj);
            m_DisplayBufferObj.SetActive(false);
            return true;
        }
        return false;
    }
    public RenderTexture GetSceneRenderTexture()
    {
        if (m_bUseRenderTexture)
            return m_SceneRenderTexture;
        return null;
    }
    /// <summary>
    /// Uses the scene config's camera, or else Camera.main, and hides the buffer when there is no
    /// camera.
    /// </summary>
    public void CameraUseBackBuffer()
    {
        Camera pMainCamera = null;
        SceneCfg pCfg = SceneCfg.GetCurSceneCfg();
        GameObject pObj = null;
        if (pCfg != null)
        {
            pObj = pCfg.GetSceneCam();
        }
        if (pObj)
        {
            pMainCamera = pObj.GetComponent<Camera>();
        }
        else
        {
            pMainCamera = Camera.main;
        }

        if (pMainCamera)
        {
            if (m_bUseRenderTexture && m_SceneRenderTexture != null)
            {
                pMainCamera.targetTexture = m_SceneRenderTexture;
            }
            ActiveBackBuffer(true);
        }
        else
        {
            ActiveBackBuffer(false);
        }
    }

    void OnDestroy()
    {
        if (m_SceneRenderTexture)
        {
            m_SceneRenderTexture.Release();
            m_SceneRenderTexture = null;
        }
    }
}
