/*
 * Manages four teacher cards, each with a progress slider. Init waits one frame, spaces the cards
 * evenly between two markers and resets them, then sets IsAssigned. ShowTeacher flips a card,
 * hides its slider, plays a short clip and counts reveals, telling the game core whether one card
 * or all four are shown. Update then plays a clap once that clip ends. Each finished flip calls
 * ShowTooltips to place a caption above the card.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TeacherUICtrl : MonoBehaviour
{
    public TeacherInfoUICtrl[] m_TeacherList = new TeacherInfoUICtrl[4];
    public UISlider[] m_SliderList = new UISlider[4];

    public GameObject m_LeftPos;
    public GameObject m_RightPos;
    public float m_TimeShow = 0.5f;
    private int SwivelWidth = 60;
    private int curIndex = 0;
    private bool m_bAssigned = false;
    private bool m_bPlayClap = true;
    private AudioSource m_AudioSource;

    public TooltipsUICtrl m_Tips;

    private TeacherPhase m_TeacherPhase = TeacherPhase.NoneTeacher;

    void Start()
    {
        m_bAssigned = false;
        m_AudioSource = gameObject.AddComponent<AudioSource>();
        StartCoroutine(Init());
    }

    public bool IsAssigned
    {
        get
        { return m_bAssigned; 
        }
    }

    private IEnumerator Init()
    {
        yield return null;

        float fleft = m_LeftPos.transform.localPosition.x;
        float fright = m_RightPos.transform.localPosition.x;
        // For example, markers at -300 and 300 with four cards give a step of 200 and positions
        // -300, -100, 100 and 300.
        float scale = (fright - fleft) / (m_TeacherList.Length - 1);

        for (int i = 0; i < m_TeacherList.Length; i++)
        {
            Vector3 pos = m_TeacherList[i].Swivel.transform.localPosition;
            pos.x = fleft + scale * i;
            m_TeacherList[i].Swivel.transform.localPosition = pos;

            m_TeacherList[i].Clear();
            m_TeacherList[i].SetTeacherUICtrl(this, i, m_TimeShow);

            m_SliderList[i].value = 0;
        }

        // Set only after the layout and reset, one frame after Start.
        m_bAssigned = true;
    }

    public void Clear()
    {
        for (int i = 0; i < m_TeacherList.Length; i++)
        {
            m_TeacherList[i].Clear();

            m_SliderList[i].value = 0;
            m_SliderList[i].gameObject.SetActive(true);
        }

        curIndex = 0;
        m_TeacherPhase = TeacherPhase.NoneTeacher;
    }

    public void SetTeacherProgress(int nIndex, float frate)
    {
        if (null == m_SliderList)
        {
            return;
        }

        // Only indices 0 to 3 are accepted.
        if (nIndex < 0 || nIndex > 3)
        {
            return;
        }

        m_SliderList[nIndex].value = frate;
    }

    public void ShowTeacher(int nIndex)
    {
        // Stops after four reveals. curIndex counts calls and does not track which nIndex was
        // flipped.
        if (curIndex >= 4)
        {
            return;
        }

        m_TeacherList[nIndex].ShowTeacher();

        m_SliderList[nIndex].gameObject.SetActive(false);

        //音效
        if (null != m_AudioSource)
        {
            // Clearing the flag makes Update play the clap once this clip stops.
            m_bPlayClap = false;
            AudioClip clip = Resources.Load("Audio/clap/teacher_01") as AudioClip;
            if (null != clip)
            {
                m_AudioSource.PlayOneShot(clip);
                m_AudioSource.volume = 0.05f;
            }
        }

        curIndex++;

        CSoundGamingCore core = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (curIndex == 4)
        {
            core.SetAllTeacherTurnEffect();
        }
        else
        {
            core.SetOneTeacherTurnEffect();
        }
    }

    /// <summary>
    /// 当前展示的数字
    /// </summary>
    public int GetTeacherCnt()
    {
        return curIndex;
    }

    void Update()
    {
        // isPlaying turns false when the reveal clip ends, and the flag flips back so the clap
        // plays once per reveal.
        if (!m_AudioSource.isPlaying && !m_bPlayClap)
        {
            m_bPlayClap = true;
            AudioClip clip = Resources.Load("Audio/clap/clap") as AudioClip;
            if (null != clip)
            {
                m_AudioSource.PlayOneShot(clip);
                m_AudioSource.volume = 0.25f;
            }
        }
    }

    public void ShowTooltips(int index)
    {
        if (index >= 4)
        {
            return;
        }

        if (null != m_Tips)
        {
            // Places the tooltip above the card. x shifts by half the swivel width minus 60, and y
            // by the sprite height plus 30.
            Vector3 pos = m_TeacherList[index].transform.localPosition;

            //偏移
            pos.x += m_TeacherList[index].Swivel.width / 2 - SwivelWidth;
            pos.y += m_TeacherList[index].Teahcer.height + 30;

            m_Tips.transform.localPosition = pos;

            // Each card has its own caption, shown for 2 seconds.
            switch (index)
            { 
                case 0:
                    m_Tips.SetText("Good!", 2); break;
                case 1:
                    m_Tips.SetText("Nice Voice!", 2); break;
                case 2:
                    m_Tips.SetText("碉堡了!", 2); break;
                case 3:
                    m_Tips.SetText("牛逼啊!", 2); break;
            }
        }
    }
}
