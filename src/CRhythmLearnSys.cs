/*
 * Runs a scripted tutorial on top of the rhythm core. On entering, it shows the board, turns on
 * auto-play, starts the time manager, spawns two hidden hand guides and a hidden text guide, and
 * loads a time-ordered list of directives. Each update compares the core's current note time with
 * the head of that list, fires at most one directive, and removes it. A directive either animates
 * one or both hands or shows a text prompt. Leaving destroys the spawned objects and empties the
 * list, so nothing fires again until the next SysEnter.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRhythmLearnSys : CGameSystem
{
    /// <summary>
    /// One scheduled tutorial step: m_startTime is compared against the core's CurNoteTime, m_type
    /// picks the branch in StartDirective (1 to 7), and m_text is only read by type 7.
    /// </summary>
    public class GuideRhythmDirective
    {
        public float m_startTime = 0.0f;
        public int m_type = 0;
        public string m_text = null;

        public GuideRhythmDirective()
        {
        }

        public GuideRhythmDirective(float sTime, int type, string text = null)
        {
            m_startTime = sTime;
            m_type = type;
            m_text = text;
        }
    };

	GameObject m_text = null;
    CRhythmGamingCore m_rhythmCore = null;
	public GameObject[] m_hand = new GameObject[2];
    public List<GuideRhythmDirective> m_guideRhythmTimeList = new List<GuideRhythmDirective>();

	/// <summary>
	/// The list must stay in ascending start-time order, because SysUpdate only ever tests the
	/// first entry; an entry placed out of order would hold back every entry behind it until its
	/// own time is reached. Each text prompt (type 7) is queued shortly before its matching hand
	/// step, e.g. text at 10.0 then the left hand at 11.529.
	/// </summary>
	public void InitRhythmDirective()
	{
        m_guideRhythmTimeList.Clear();

        m_guideRhythmTimeList.Add(new GuideRhythmDirective(10.0f, 7, "当左音键到达判定区域时，请点击左侧操作按钮"));
        m_guideRhythmTimeList.Add(new GuideRhythmDirective(11.529f, 1));
	 
		m_guideRhythmTimeList.Add(new GuideRhythmDirective(14.53f,  7, "当右音键到达判定区域时，请点击右侧操作按钮"));
		m_guideRhythmTimeList.Add(new GuideRhythmDirective(15.53f,  2));

		m_guideRhythmTimeList.Add(new GuideRhythmDirective(18.0f, 7, "当双音键到达判定区域时，请同时点击两侧按钮"));
		m_guideRhythmTimeList.Add(new GuideRhythmDirective(19.53f, 3));

        m_guideRhythmTimeList.Add(new GuideRhythmDirective(22.0f, 7, "当左长音键达判定区域时，请长按左侧操作按钮"));
        m_guideRhythmTimeList.Add(new GuideRhythmDirective(23.53f, 4));

        m_guideRhythmTimeList.Add(new GuideRhythmDirective(26.0f, 7, "当右长音键达判定区域时，请长按右侧操作按钮"));
        m_guideRhythmTimeList.Add(new GuideRhythmDirective(27.53f, 5));

        m_guideRhythmTimeList.Add(new GuideRhythmDirective(30.0f, 7, "当双长音键达判定区域时，请长按两侧操作按钮"));
        m_guideRhythmTimeList.Add(new GuideRhythmDirective(31.529f, 6));
	}


    // ==============================
	public override bool SysEnter()
	{
        // -----
        m_rhythmCore = (CRhythmGamingCore)CGameRoot.GetGameSystem<CRhythmGamingCore>();
        m_rhythmCore.ShowBoard();
        m_rhythmCore.mAutoPlay = true;
		CGameRoot.GetGameSystem<CTimeMgr>().Play();

		// -----
		m_hand[0] = Instantiate(Resources.Load("UI/Guider/GuiderHandL")) as GameObject;
		m_hand[1] = Instantiate(Resources.Load("UI/Guider/GuiderHandR")) as GameObject;
		m_hand[0].SetActive(false);
		m_hand[1].SetActive(false);
		
		m_text = Instantiate(Resources.Load("UI/Guider/GuiderText")) as GameObject;
		m_text.SetActive(false);

        // -----
        InitRhythmDirective();

		return false;
	}


    // ==============================
	public override void SysLeave()
    {
		base.SysLeave();

		// The null checks, together with nulling each slot after Destroy, make a repeated SysLeave
		// skip objects that are already gone.
		if(m_hand[0] != null)
		{
			Destroy(m_hand[0]);
			m_hand [0] = null;
		}

		if(m_hand[1] != null)
		{
			Destroy(m_hand[1]);
			m_hand [1] = null;
		}

		if(m_text != null)
		{
			Destroy(m_text);
			m_text = null;
		}

        // With the core reference cleared and the list empty, SysUpdate does nothing until
        // SysEnter runs again.
        m_rhythmCore = null;
        m_guideRhythmTimeList.Clear();
    }


    // ==============================
    public override void SysUpdate()
    {
        // Only the head entry is tested, so at most one directive fires per frame; if several
        // start times have already passed, they fire on successive frames.
        if (m_rhythmCore != null && 
            m_guideRhythmTimeList.Count > 0 &&
            m_rhythmCore.CurNoteTime >= m_guideRhythmTimeList[0].m_startTime)
        {
            StartDirective(m_guideRhythmTimeList[0]);

            // Remove matches the first element equal to the head reference, which is index 0
            // itself.
            m_guideRhythmTimeList.Remove(m_guideRhythmTimeList[0]);
        }
    }


    // ==============================
    void StartDirective(GuideRhythmDirective directive)
    {
        // Types 1 to 3 animate the left, right or both hands with m_endTime 0; types 4 to 6 do the
        // same with m_endTime 2; type 7 shows m_text; any other value only logs an error. The left
        // guide is placed at x -1.4 and the right at x 1.4, both at y -0.66, and each hand branch
        // restarts its position tween from the beginning, so a hand already visible replays its
        // motion.
        switch(directive.m_type)
        {
            case 1:
                {
					m_hand[0].SetActive(true);
					m_hand[0].transform.localPosition = new Vector3(-1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl1 = m_hand[0].GetComponent<GuiderHandUICtrl>();
					ctrl1.m_tweenPos.ResetToBeginning();
					ctrl1.m_tweenPos.PlayForward();
					ctrl1.m_endTime = 0;
				}
                break;
            case 2:
                {
					m_hand[1].SetActive(true);
					m_hand[1].transform.localPosition = new Vector3(1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl2 = m_hand[1].GetComponent<GuiderHandUICtrl>();
					ctrl2.m_tweenPos.ResetToBeginning();
					ctrl2.m_tweenPos.PlayForward();
					ctrl2.m_endTime = 0;
				}
                break;
            case 3:
                {
					m_hand[0].SetActive(true);
					m_hand[0].transform.localPosition = new Vector3(-1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl1 = m_hand[0].GetComponent<GuiderHandUICtrl>();
					ctrl1.m_tweenPos.ResetToBeginning();
					ctrl1.m_tweenPos.PlayForward();
					ctrl1.m_endTime = 0;
					
					m_hand[1].SetActive(true);
					m_hand[1].transform.localPosition = new Vector3(1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl2 = m_hand[1].GetComponent<GuiderHandUICtrl>();
					ctrl2.m_tweenPos.ResetToBeginning();
					ctrl2.m_tweenPos.PlayForward();
					ctrl2.m_endTime = 0;
				}
                break;
            case 4:
                {
					m_hand[0].SetActive(true);
					m_hand[0].transform.localPosition = new Vector3(-1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl1 = m_hand[0].GetComponent<GuiderHandUICtrl>();
					ctrl1.m_tweenPos.ResetToBeginning();
					ctrl1.m_tweenPos.PlayForward();
					ctrl1.m_endTime = 2;
				}
                break;
            case 5:
                {
					m_hand[1].SetActive(true);
					m_hand[1].transform.localPosition = new Vector3(1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl2 = m_hand[1].GetComponent<GuiderHandUICtrl>();
					ctrl2.m_tweenPos.ResetToBeginning();
					ctrl2.m_tweenPos.PlayForward();
					ctrl2.m_endTime = 2;
				}
                break;
            case 6:
                {
					m_hand[0].SetActive(true);
					m_hand[0].transform.localPosition = new Vector3(-1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl1 = m_hand[0].GetComponent<GuiderHandUICtrl>();
					ctrl1.m_tweenPos.ResetToBeginning();
					ctrl1.m_tweenPos.PlayForward();
					ctrl1.m_endTime = 2;
					
					m_hand[1].SetActive(true);
					m_hand[1].transform.localPosition = new Vector3(1.4f, -0.66f, 0);
					GuiderHandUICtrl ctrl2 = m_hand[1].GetComponent<GuiderHandUICtrl>();
					ctrl2.m_tweenPos.ResetToBeginning();
					ctrl2.m_tweenPos.PlayForward();
					ctrl2.m_endTime = 2;
				}
                break;
            case 7:
                {
					m_text.SetActive(true);
					GuiderTextUICtrl ctrl3 = m_text.GetComponent<GuiderTextUICtrl>();
					ctrl3.m_labelText.text = directive.m_text;
					ctrl3.m_endTime = 2;
					ctrl3.StartCounting();
                }
                break;
            default:
                Debug.LogError("CRhythmLearnSys.StartDirective switch-default error.");
                break;
        }
    }
}
