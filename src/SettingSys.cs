/*
 * Keeps the user's sound and display settings in an XML file. SysInitial loads them, using
 * defaults taken from SoundSettings and the scene LOD check if no file loads, and applies them to
 * sound effects, background music, volumes, reverb and, for stored settings, LOD and CPU level.
 * SysEnter shows the settings UI, whose back button returns to the main page. SaveSetting writes
 * the current values back to the same file.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
public class SettingSys : CGameSystem
{
    /// <summary>
    /// The mode is cast to and from int when passed to SceneLODSys and to the platform CPU level.
    /// </summary>
    public enum EnumDisplayMode
    {
        DisplayModeHigh = 2,
        DisplayModeLow = 1,
        DisplayModeNormal = 0,
    }
    //系统设置
    public class Setting
    {
        public bool m_isMusicOn = false;
        public bool m_isSoundEffectOn = false;
        public EnumDisplayMode m_displayMode = EnumDisplayMode.DisplayModeNormal;
        public bool m_isEarphoneTips = false;

        /// <summary>
        /// Percent values from 0 to 100; LoadSetting multiplies by 0.01, so 80 becomes a volume of
        /// 0.8.
        /// </summary>
        public int m_nMusicePercent = 80;
        public int m_nVoicePercent = 80;
        public VOC_ReverbType m_eReverbtype = VOC_ReverbType.REVERBTYPE_KTV;
    }

    /// <summary>
    /// Null until LoadSetting runs in SysInitial, so IsEarphoneTips must not be used before then.
    /// </summary>
    public Setting m_settingValue = null;
    private SoundSettings m_SoundSettings = null;
    GameObject m_uiSettingClone;
    private string SettingCfgName
    {
        get { return CResourceSys.CacheBasePath + "/VocSetting.xml"; }
    }
    public SoundSettings SndSettings
    {
        get { return m_SoundSettings; }
    }
    public bool IsEarphoneTips
    {
        set {
            // Each assignment is written to disk at once through SaveSetting.
            this.m_settingValue.m_isEarphoneTips = value;
            SaveSetting();
        }
        get
        {
            return this.m_settingValue.m_isEarphoneTips;
        }
    }
    public override void SysInitial()
    {
        base.SysInitial();
        
        LoadSetting();
    }

    public override bool SysEnter()
    {
        UnityEngine.Object go = Resources.Load("UI/MainPage/UISetting");
        if (go != null)
        {
            this.m_uiSettingClone = (GameObject)GameObject.Instantiate(go);
        }
        // The back button of the instantiated settings UI leads to the main page.
        EventDelegate.Add(m_uiSettingClone.GetComponent<SettingCtrl>().button_Back.onClick, this.TopBar_Button_Back_OnClick);

        return false;
    }

    private void TopBar_Button_Back_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }

    public override void SysLeave()
    {
        if (m_uiSettingClone != null)
        {
            GameObject.DestroyObject(m_uiSettingClone);
        }
        EventDelegate.Remove(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, this.TopBar_Button_Back_OnClick);
    }

    #region 设置信息存储

    /// <summary>
    /// 读取声音设置配置
    /// </summary>
    void LoadSetting()
    {
        // Created before the file is read, because the default volumes and reverb come from it.
        m_SoundSettings = new SoundSettings();
        m_SoundSettings.Init();

        string dir = Path.GetDirectoryName(SettingCfgName);
        // Makes sure the directory exists so that SaveSetting can write the file later.
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        // A null result sends control to the defaults branch, which also saves the file.
        m_settingValue = (Setting)XMLHelper.DeSerializerObject(SettingCfgName, typeof(Setting));

        if (m_settingValue == null)
        {
            m_settingValue = new Setting();

            m_settingValue.m_isMusicOn = true;
            m_settingValue.m_isSoundEffectOn = true;
            // The default display mode is the LOD check's result cast to the enum; this branch
            // does not call SetLOD.
            m_settingValue.m_displayMode = (EnumDisplayMode)CGameRoot.GetGameSystem<SceneLODSys>().CheckLOD();
            // The cast truncates: a default volume of 0.756 is stored as 75 percent.
            m_settingValue.m_nMusicePercent = (int)(m_SoundSettings.DefaulMusicVolume * 100);
            m_settingValue.m_nVoicePercent = (int)(m_SoundSettings.DefaultVoiceVolume * 100);
            m_settingValue.m_eReverbtype = m_SoundSettings.DefaultReverbType;
            m_settingValue.m_isEarphoneTips = false;
            

            SaveSetting();
        }
        else
        {
            // Stored settings push the display mode to both the scene LOD and the platform CPU
            // level.
            CGameRoot.GetGameSystem<SceneLODSys>().SetLOD((int)m_settingValue.m_displayMode);
            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.SetCpuLevel((int)m_settingValue.m_displayMode);
        }

        // Runs for both loaded and default settings, so the sound systems always match
        // m_settingValue.
        CGameRoot.GetGameSystem<SoundTriggerSys>().enabled = m_settingValue.m_isSoundEffectOn;
        CGameRoot.GetGameSystem<CBGSoundSys>().m_bPlaySound = m_settingValue.m_isMusicOn;
        // Converts percentages back to volumes: 75 becomes 0.75.
        m_SoundSettings.CurMusiceVolume = (float)(m_settingValue.m_nMusicePercent) * 0.01f;
        m_SoundSettings.CurVoiceVolume = (float)(m_settingValue.m_nVoicePercent) * 0.01f;
        m_SoundSettings.CurReverbType = m_settingValue.m_eReverbtype;
        m_SoundSettings.SetSoundPara();
    }

    //////////////////////////////////////////////////////////////////////////
    //设置信息保存
    public void SaveSetting()
    {
        // Overwrites the whole file with the current values.
        XMLHelper.SerializerObject(SettingCfgName, this.m_settingValue);
    }
    #endregion

}
