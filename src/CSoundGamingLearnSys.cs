/*
 * Runs the learning mode on top of CSoundGamingCore. On entry it hides the top corner UI, starts
 * loading the lesson audio and pauses it at once. It also creates a hidden guide dialog whose
 * teacher markers are aligned two seconds later. Each update ends the session through
 * SoundGamingEnd when the core reports an error or end status. Once the core's audio time reaches
 * 18 it spawns a hint a single time and switches StudyTiming on. Pause and return events only log.
 */
using UnityEngine;
using System.Collections;

public class CSoundGamingLearnSys : CGameSystem
{
	public GameObject m_dialogObj;
    private CSoundGamingCore m_soundCore;

    /// <summary>
    /// Set true on entry and cleared when the hint is spawned, so the hint appears at most once per
    /// entry.
    /// </summary>
    private bool m_isShowHint = false;

	public CSoundGamingLearnSys()
	{
	}

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] 
        { 
			new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnGameReturn),
			new SEventData((int)ESysEvent.GuiderPopupFinish, OnStartSing)
        };
    }
    /// <summary>
    /// 进入这个系统
    /// 用来初始化系统运行用到的一些对象
    /// </summary>
    public override bool SysEnter()
    {
		m_soundCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (m_soundCore != null)
        {
            m_soundCore.ShowTopLeftUI(false);
            m_soundCore.ShowTopRightUI(false);
            // StudyTiming stays off until the hint in SysUpdate switches it on.
            m_soundCore.StudyTiming = false;
        }
        m_isShowHint = true;
        // The lesson audio starts loading here, then the song is paused at once; only the end of
        // the guide dialog (GuiderPopupFinish) resumes it.
        StartCoroutine(SelectPlayerCo());
        if (m_soundCore != null)
        {
            m_soundCore.Pause();

            m_dialogObj = Instantiate(Resources.Load("UI/Guider/SoundGamingDialog1_GuiderUICtrl")) as GameObject;
            // The dialog is created inactive, so CalcuPos can move its markers before it is shown.
            m_dialogObj.SetActive(false);
            // Invoke finds CalcuPos by its string name, so renaming that method stops this call
            // without a compile error.
            Invoke("CalcuPos", 2); //2秒后调整界面位置 否则会显示问题
        }
		return false;
    }

    /// <summary>
    /// Copies each teacher's Swivel world position onto the guide marker with the same index, then
    /// raises the marker by 60 times GetAjustWidth divided by Screen.width. For example, 1280 /
    /// 1920 gives about 0.667, so the marker moves up 40. The loop assumes m_teacherPos has at
    /// least as many entries as the teacher list.
    /// </summary>
    void CalcuPos()
    {
        if (m_soundCore.m_UISound != null)
        {
            TeacherInfoUICtrl[] teachList = m_soundCore.m_UISound.GetComponent<MidiSpriteMgrUICtrl>().m_TeacherCtrl.m_TeacherList;
            SoundGamingDialog1_GuiderUICtrl guider = m_dialogObj.GetComponent<SoundGamingDialog1_GuiderUICtrl>();
            if (guider != null)
            {
                for (int i = 0; i < teachList.Length; i++)
                {
                    guider.m_teacherPos[i].transform.position = teachList[i].Swivel.transform.position;
                    float fHeightScale = UIRoot.GetAjustWidth() / Screen.width;
                    Vector3 pos = guider.m_teacherPos[i].transform.localPosition;
                    guider.m_teacherPos[i].transform.localPosition = new Vector3(pos.x, pos.y + 60 * fHeightScale, pos.z);
                }
            }
        }
    }

    /// <summary>
    /// 离开这个系统
    /// 用来清理系统运行时产生的一些临时对象
    /// </summary>
    public override void SysLeave()
    {
        int iState = (int)m_soundCore.SoundPlayStatus;
        Debug.Log("Voc -------------- game learn SysLeave, status=" + iState);

        // Turned off so the flag set during the lesson does not carry into the next mode.
        m_soundCore.StudyTiming = false;
        base.SysLeave();
    }

    /// <summary>
    /// 系统运行中
    /// </summary>
    public override void SysUpdate()
    {
		// Error and end are handled alike, by raising SoundGamingEnd.
		if(m_soundCore.SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR)
		{
			CGameSystem.EventMgr.TriggerEvent(new CSystemEvent((int)ESysEvent.SoundGamingEnd, 0, 0));
		}
		else if ( m_soundCore.SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_END )
		{
            CGameSystem.EventMgr.TriggerEvent(new CSystemEvent((int)ESysEvent.SoundGamingEnd, 0, 0));
		}
        else if (m_isShowHint && m_soundCore.AudioTime >= 18)
        {
            GameObject guide = Instantiate(Resources.Load("UI/Guider/GuiderHint")) as GameObject; //引导提示
			m_isShowHint = false;
            m_soundCore.StudyTiming = true;
        }
    }

    /// <summary>
    /// 选择游戏角色
    /// </summary>
    IEnumerator SelectPlayerCo()
    {
        // The scene's Mc_ctrl, when present, is started before the coroutine waits for
        // LoadLearnAudio to finish.
        Mc_ctrl ctrl = SceneCfg.GetCurSceneCfg().gameObject.GetComponent<Mc_ctrl>();
        if (ctrl)
        {
            ctrl.BeginStart();
        }
        yield return StartCoroutine(m_soundCore.LoadLearnAudio());
    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    private bool OnGamePause(IEvent evt)
    {
		Debug.Log("voc OnGamePause");
        if (SysEnabled)
        {
        }
        return false;
    }

    /// <summary>
    /// 游戏继续
    /// </summary>
    private bool OnGameReturn(IEvent evt)
    {
		Debug.Log("voc OnGameReturn");
        if (SysEnabled)
        {
        }
        return false;
    }

	private bool OnStartSing(IEvent evt)
	{
		// Resume only while this system is active, so a guide dialog ending in other modes cannot
		// unpause the lesson.
		if (SysEnabled)
        {
            if (m_soundCore != null)
            {
                m_soundCore.Resume();
            }
		}
        return false;
	}

}
