/*
 * Drives the settings screen. Start reads SettingSys values into the music, sound-effect and
 * display-mode widgets, shows the version, shows which login platform is active and hooks up the
 * three quality buttons. Each setting handler changes a value in m_settingSys.m_settingValue,
 * refreshes its widgets, saves and raises an ESysEvent. Menu handlers open pages, start guider
 * scenes or log out, and each hides m_Menu. OnBackClick plays a second TweenScale on the root
 * panel, and tweenScaleFinish destroys this object. The handlers depend on Start having fetched
 * m_settingSys.
 */
using UnityEngine;


public class SettingCtrl : MonoBehaviour
{
    public UIButton button_Back;

    public GameObject m_panelMusicOn;
    public GameObject m_panelMusicOff;
    public GameObject m_panelSoundEffectOn;
    public GameObject m_panelSoundEffectOff;
    public GameObject m_panelDisplayModeHigh;
    public GameObject m_panelDisplayModeLow;
    public GameObject m_PanelDisplayNormal;
    public GameObject m_labelVersion;

    public UILabel m_platformInfoLabelTxt;

    public GameObject       m_rootPanel;

    private SettingSys      m_settingSys;

    public UIEventListener  m_HightClick;
    public UIEventListener m_NormalClick;
    public UIEventListener m_LowClick;
    public GameObject m_HighSprite;
    public GameObject m_LowSprite;
    public GameObject m_NormalSprite;

    public GameObject m_Menu;
    public UISprite m_QQorWeixinIcon;
    
    /// <summary>
    /// true shows the "QQ" sprite; false shows "weixin".
    /// </summary>
    private void SetQQIcon(bool isQQ)
    {
        if (isQQ)
            m_QQorWeixinIcon.spriteName = "QQ";
        else
            m_QQorWeixinIcon.spriteName = "weixin";
    }

    /// <summary>
    /// lod 0, 1 and 2 show only the low, normal or high sprite; any other value leaves all three as
    /// they are.
    /// </summary>
    private void SetCurQualityMode(int lod)
    {
        if (lod == 0)
        {
            m_LowSprite.SetActive(true);
            m_NormalSprite.SetActive(false);
            m_HighSprite.SetActive(false);    
        }
        else if (lod == 1)
        {
            m_LowSprite.SetActive(false);
            m_NormalSprite.SetActive(true);
            m_HighSprite.SetActive(false);    
        }
        else if (lod == 2)
        {
            m_LowSprite.SetActive(false);
            m_NormalSprite.SetActive(false);
            m_HighSprite.SetActive(true);    
        }
 
    }

    /// <summary>
    /// Assigning onClick replaces any handler already set on these listeners.
    /// </summary>
    private void SetEventClick()
    {
        m_HightClick.onClick = new UIEventListener.VoidDelegate(OnHightClick);
        m_LowClick.onClick = new UIEventListener.VoidDelegate(OnLowClick);
        m_NormalClick.onClick = new UIEventListener.VoidDelegate(OnNormalClick);
    }
    void OnHightClick(GameObject go)
    {
        OnDisplayModeHighClick();
    }

    void OnNormalClick(GameObject go)
    {
        OnDisplayModeNormalClick();
    }

    void OnLowClick(GameObject go)
    {
        OnDisplayModeLowClick();
    }
	// Use this for initialization
	void Start () {
        // Clicks can reach the handlers once bound, and each handler checks m_settingSys for null.
        SetEventClick();
        m_settingSys = CGameRoot.GetGameSystem<SettingSys>();

        // Without SettingSys, every widget keeps the state it has in the scene.
        if (m_settingSys != null)
        {        
            SetMusicSelector();
            SetSoundEffectSelector();

            SceneLODSys lodSys = CGameRoot.GetGameSystem<SceneLODSys>();

            // The display toggles are set only when all three panels are assigned. Each branch
            // turns on exactly one toggle and the matching sprite; a mode other than Low, Normal
            // or High changes neither.
            if ((m_panelDisplayModeHigh != null) && (m_panelDisplayModeLow != null) && (m_PanelDisplayNormal != null))
            {
                SettingSys.EnumDisplayMode displayMode = m_settingSys.m_settingValue.m_displayMode;
                if (SettingSys.EnumDisplayMode.DisplayModeLow == displayMode)
                {
                    m_panelDisplayModeHigh.GetComponent<UIToggle>().value = false;
                    m_PanelDisplayNormal.GetComponent<UIToggle>().value = false;
                    m_panelDisplayModeLow.GetComponent<UIToggle>().value = true;
                    SetCurQualityMode(0);
                }else 
                    if (SettingSys.EnumDisplayMode.DisplayModeNormal == displayMode)
                {
                    SetCurQualityMode(1);
                    m_panelDisplayModeHigh.GetComponent<UIToggle>().value = false;
                    m_PanelDisplayNormal.GetComponent<UIToggle>().value = true;
                    m_panelDisplayModeLow.GetComponent<UIToggle>().value = false;
               
                }
                else
                {
                    if (SettingSys.EnumDisplayMode.DisplayModeHigh == displayMode)
                    {
                        SetCurQualityMode(2);
                        m_panelDisplayModeHigh.GetComponent<UIToggle>().value = true;
                        m_PanelDisplayNormal.GetComponent<UIToggle>().value = false;
                        m_panelDisplayModeLow.GetComponent<UIToggle>().value = false;
                 
                    }
                }                
            }                     
        }

        if (m_labelVersion != null)
        {
            CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
            if ((resourceSys != null) && (resourceSys.GameCfg != null))
            {
                // The text comes from the platform's GetVersion, even though the guard checks
                // GameCfg.
                m_labelVersion.GetComponent<UILabel>().text = "版本号：" + CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.GetVersion();
            }
        }
        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
        if (loginSys != null)
        {
            // Any login that is not WeChat is shown as QQ; with no login system the icon is left
            // untouched.
            if (loginSys.IsWeiXin)
            {
                m_platformInfoLabelTxt.text = "已登录微信";
                SetQQIcon(false);
            }
            else
            {
                m_platformInfoLabelTxt.text = "已登录手Q";
                SetQQIcon(true);
            }
        }
        else
        {
            m_platformInfoLabelTxt.text = "未登录";
        }
        
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    /// <summary>
    /// Shows exactly one of the on and off music panels, according to m_isMusicOn, and does so only
    /// when the panels, the system and its value are all present.
    /// </summary>
    private void SetMusicSelector()
    {
        if (m_panelMusicOn != null && m_panelMusicOff != null && m_settingSys != null && m_settingSys.m_settingValue != null)
        {
            if (m_settingSys.m_settingValue.m_isMusicOn)
            {
                m_panelMusicOn.SetActive(true);
                m_panelMusicOff.SetActive(false);
            }
            else
            {
                m_panelMusicOn.SetActive(false);
                m_panelMusicOff.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows either the on or the off sound-effect panel, according to m_isSoundEffectOn.
    /// </summary>
    private void SetSoundEffectSelector()
    {
        if (m_panelMusicOn != null && m_panelMusicOff != null && m_settingSys != null && m_settingSys.m_settingValue != null)
        {
            if (m_settingSys.m_settingValue.m_isSoundEffectOn)
            {
                m_panelSoundEffectOn.SetActive(true);
                m_panelSoundEffectOff.SetActive(false);
            }
            else
            {
                m_panelSoundEffectOn.SetActive(false);
                m_panelSoundEffectOff.SetActive(true);
            }
        }
    }

    private void OnMusicSelectorClick()
    {
        if (m_settingSys != null              
                && m_settingSys.m_settingValue != null )
        {
            // The value is flipped, shown and then saved, so the saved value matches the widgets.
            m_settingSys.m_settingValue.m_isMusicOn = !m_settingSys.m_settingValue.m_isMusicOn;
            SetMusicSelector();
            m_settingSys.SaveSetting();

            int[] param = new int[]{m_settingSys.m_settingValue.m_isMusicOn ? 1 : 0};
            // The event carries no payload. ToggleSound takes no argument, so the background sound
            // is flipped rather than set from m_isMusicOn.
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.SettingMusicChange));

            CBGSoundSys soundSys = CGameRoot.GetGameSystem<CBGSoundSys>();
            soundSys.ToggleSound();
        }
    }

    private void OnSoundEffectSelectorClick()
    {
        if (m_settingSys != null
                && m_settingSys.m_settingValue != null)
        {
            m_settingSys.m_settingValue.m_isSoundEffectOn = !m_settingSys.m_settingValue.m_isSoundEffectOn;
            SetSoundEffectSelector();
            m_settingSys.SaveSetting();

            int[] param = new int[] { m_settingSys.m_settingValue.m_isSoundEffectOn ? 1 : 0 };
            // The event carries 1 or 0 for the new state. The trigger system's enabled flag is
            // then inverted, not set from the setting.
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.SettingSoundEffectChange, param));
            SoundTriggerSys soundTriggerSys = CGameRoot.GetGameSystem<SoundTriggerSys>();
            soundTriggerSys.enabled = !soundTriggerSys.enabled;
        }
    }

    private void OnDisplayModeHighClick()
    {
        // A click while the mode is already High does nothing, so nothing is saved or raised
        // twice; the Low and Normal handlers have no such check and always save and raise the
        // event.
        if (m_settingSys != null              
                && m_settingSys.m_settingValue != null 
                && m_settingSys.m_settingValue.m_displayMode != SettingSys.EnumDisplayMode.DisplayModeHigh)
        {
            m_settingSys.m_settingValue.m_displayMode = SettingSys.EnumDisplayMode.DisplayModeHigh;
            m_settingSys.SaveSetting();
             SetCurQualityMode(2);
            int[] param = new int[] { (int)m_settingSys.m_settingValue.m_displayMode };
            // The mode is passed as its integer value.
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.SettingDisplayModeChange, param[0]));            
        }
    }
    private void OnDisplayModeLowClick()
    {
        if (m_settingSys != null
                && m_settingSys.m_settingValue != null)
        {
            SetCurQualityMode(0);
            m_settingSys.m_settingValue.m_displayMode = SettingSys.EnumDisplayMode.DisplayModeLow;
            m_settingSys.SaveSetting();

            int[] param = new int[] { (int)m_settingSys.m_settingValue.m_displayMode };
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.SettingDisplayModeChange, param[0]));
        }
    }
    private void OnDisplayModeNormalClick()
    {
        if (m_settingSys != null
                && m_settingSys.m_settingValue != null)
        {
           
                SetCurQualityMode(1);
            m_settingSys.m_settingValue.m_displayMode = SettingSys.EnumDisplayMode.DisplayModeNormal;
            m_settingSys.SaveSetting();

            int[] param = new int[] { (int)m_settingSys.m_settingValue.m_displayMode };
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.SettingDisplayModeChange, param[0]));
        }
    }
    private void OnLogOutClick()
    {                     
        // The menu is hidden first. The logout coroutine runs on this component, so it stops if
        // this GameObject is destroyed.
        ShowMenu(false);
        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();        
        if (loginSys != null)
        {
            StartCoroutine(loginSys.ReqAccountLoginOut()); 
        }  
    }

    private void OnFeedBackClick()
    {
         // Opens the feedback page through MSDK, then hides the menu.
         MSDK.Instance.OpenURL("http://feedback.example/queryLogSystem/ceQuery.html");
         ShowMenu(false);
    }

    /// <summary>
    /// Each click flips the menu between shown and hidden.
    /// </summary>
    private void OnWanfaStudyClick()
    {
        if (m_Menu.activeSelf)
            ShowMenu(false);
        else
            ShowMenu(true);
    }
    private void OnUserProxyClick2()
    {
        MSDK.Instance.OpenURL("http://portal.example/contract.shtml");
        ShowMenu(false);
    }

    /// <summary>
    /// Starts the sound gaming guider through OnAboutClick. OnGuStudy starts the rhythm guider
    /// through OnHelpClick, and OnDanceStudy only closes the menu.
    /// </summary>
    private void OnSingStudy()
    {
        ShowMenu(false);
        OnAboutClick();
    }
    private void OnDanceStudy()
    {
        
        ShowMenu(false);
    }
    private void OnGuStudy()
    {       
        OnHelpClick();

        
        ShowMenu(false);
      
    }

    void ShowMenu(bool bshow) 
    {
       m_Menu.SetActive(bshow);
    }
    private void OnHelpClick()
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        // The current state is recorded before the switch, so the guider scene has the state it
        // was entered from. Skip is turned off after the guider is triggered but before the state
        // changes.
        guiderSys.m_switchStateRecorder = CGameRoot.CurState;
        guiderSys.TriggerGuider(EGuiderType.ERhythmGuider);
        guiderSys.m_isShowSkip = false;
        CGameRoot.SwitchToState(EStateType.GuiderScene);
    }

    private void OnAboutClick()
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        guiderSys.m_switchStateRecorder = CGameRoot.CurState;
        guiderSys.TriggerGuider(EGuiderType.ESoundGamingGuider);
        guiderSys.m_isShowSkip = false;
        CGameRoot.SwitchToState(EStateType.GuiderScene);
    }
        
    public void OnBackClick()
    {
        if ( m_rootPanel != null )
        {
            // ts[1] is the second TweenScale on m_rootPanel, in component order.
            TweenScale[] ts = m_rootPanel.GetComponents<TweenScale>();
            if (ts[1] != null)
            {
                ts[1].Play();            
            }
        }
    }

    public void tweenScaleFinish()
    {
        // Destroys the whole settings GameObject, and any coroutine running on it ends with it.
        GameObject.Destroy(this.gameObject);
    }
}
