/*
 * Hides the hand object once m_endTime seconds of scaled frame time have passed after OnFinish;
 * until OnFinish is called, Update does nothing.
 */
using UnityEngine;

public class GuiderHandUICtrl : MonoBehaviour
{
    public TweenPosition m_tweenPos;
    [System.NonSerialized]
    public float m_endTime;
    private float m_time;
    private bool m_bIsUpdateTime;

	void Start()
    {
	}
	
	void Update()
    {
        if (m_bIsUpdateTime)
        {
            m_time += Time.deltaTime;

            if (m_time >= m_endTime)
            {
                gameObject.SetActive(false);
                m_bIsUpdateTime = false;
            }
        }
	}

    public void OnFinish()
    {
        // Calling again restarts the countdown from zero.
        m_bIsUpdateTime = true;
        m_time = 0;
    }
}
