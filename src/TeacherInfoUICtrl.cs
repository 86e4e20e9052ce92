/*
 * Animates one teacher card flip. ShowTeacher starts it, and Update squeezes the Swivel sprite's
 * x-scale to zero over the first half of m_TimeShow, swaps to the front sprites through Change,
 * then widens it back. When the flip ends, the card calls its owner's ShowTooltips with its index.
 * Clear restores the back face so the card can flip again.
 */
using UnityEngine;

public class TeacherInfoUICtrl : MonoBehaviour
{
    public UISprite Swivel;
    public UISprite Teahcer;
    public GameObject Effect;
    public GameObject EffectTurn;
    public GameObject EffectEnd;
    public string str_Back;
    public string str_Teacher;
    private float m_TimeShow;
    private float m_BeginTime;
    private TeacherUICtrl m_TeacherUICtrl;
    private int m_index;
    private bool m_bPlay;
    private bool bChange = false;

    void Start()
    {
        if (null != Effect)
        {
            Effect.gameObject.transform.localPosition = this.gameObject.transform.localPosition;
        }

        NGUITools.SetActive(EffectTurn, false);
        NGUITools.SetActive(EffectEnd, false);
    }

    public void SetTeacherUICtrl(TeacherUICtrl uiCtrl, int index, float time)
    {
        m_TeacherUICtrl = uiCtrl;
        m_index = index;
        m_TimeShow = time;
        if (null != Effect)
        {
            Effect.gameObject.transform.localPosition = this.gameObject.transform.localPosition;
        }
    }

    public void Clear()
    {
        Swivel.spriteName = "SwivelBack";
        Teahcer.spriteName = str_Back;
        // Depth 3 for the back face and 5 for the front face set the sprite's draw order.
        Teahcer.depth = 3;
        NGUITools.SetActive(EffectTurn, false);
        NGUITools.SetActive(EffectEnd, false);
        m_bPlay = false;
        bChange = false;
    }

    public void ShowTeacher()
    {
        NGUITools.SetActive(EffectTurn, true);
        m_BeginTime = Time.time;
        m_bPlay = true;
    }

    public bool IsPlay()
    {
        return m_bPlay;
    }

    private void Change()
    {
        Swivel.spriteName = "SwivelFore";
        Teahcer.spriteName = str_Teacher;
        Teahcer.depth = 5;
        NGUITools.SetActive(EffectEnd, true);
        bChange = true;
    }

    float m_Scale = 1f;
    void Update()
    {
        if (!m_bPlay)
        {
            return;
        }

        // With m_TimeShow at 0.5 the half is 0.25 s. At 0.1 s the scale is 0.6, and at 0.4 s it is
        // 0.4/0.25 − 1 = 0.6 again.
        float time = m_TimeShow / 2;
        if (Time.time - m_BeginTime < time)
        {
            m_Scale = 1 - (Time.time - m_BeginTime) / time;
            SetScale(m_Scale);
        }
        else
        { 
            //p播放动画
            if (!bChange)
            {
                // bChange limits the sprite swap to once per flip.
                Change();
            }

            if (Time.time - m_BeginTime < m_TimeShow)
            {
                m_Scale = (Time.time - m_BeginTime) / time - 1;
                SetScale(m_Scale);
            }
            else 
            {
                if (null != m_TeacherUICtrl)
                {
                    // Calling back only at the end puts the tooltip up after the card is fully
                    // open.
                    m_TeacherUICtrl.ShowTooltips(m_index);
                }
                SetScale(1f);
                m_bPlay = false;
            }
        }
    }

    private void SetScale(float Scale)
    {
        Vector3 pos = Swivel.transform.localScale;
        pos.x = Scale;
        Swivel.transform.localScale = pos;
    }
}
