/*
 * Hides the text object m_endTime seconds of scaled frame time after StartCounting. Calling
 * StartCounting again restarts the count from zero.
 */
using UnityEngine;

public class GuiderTextUICtrl : MonoBehaviour
{
    public UILabel m_labelText;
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

    public void StartCounting()
    {
        m_bIsUpdateTime = true;
        m_time = 0;
    }
}
