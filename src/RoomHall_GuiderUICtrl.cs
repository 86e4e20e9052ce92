/*
 * Steps through dialog panels one at a time; passing the last panel triggers nothing further.
 * Start hides all panels and the mask, shows the first panel and sets slot 6 of
 * GuiderSys.m_bIsShowing. OnDelayShowNext hides the current panel, shows the mask and calls
 * NextStep half a second later, which clears the mask and moves on.
 */
using UnityEngine;

public class RoomHall_GuiderUICtrl : CBaseUICtrl
{
    public GameObject m_mask;
    public GameObject[] m_dialogPanel;
    public int m_rewardIndex = 5;

    private int m_index;
    void Start()
    {
        if (m_dialogPanel != null)
        {
            for (int i = 0; i < m_dialogPanel.Length; i++)
            {
                m_dialogPanel[i].SetActive(false);
            }

            m_mask.SetActive(false);
            m_index = 0;

            if (m_index < m_dialogPanel.Length && m_dialogPanel[m_index] != null)
            {
                m_dialogPanel[m_index].SetActive(true);
            }

            CGameRoot.GetGameSystem<GuiderSys>().m_bIsShowing[6] = true;
        }
    }
    
	protected override void OnDestroy()
	{
		base.OnDestroy();
        ReleaseTexture();
		UnityEngine.Debug.Log("ReleaseTexture");
	}

    public void NextStep()
    {
        if (m_mask.activeSelf)
        {
            m_mask.SetActive(false);
        }

        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length && m_dialogPanel[m_index] != null)
        {
            m_dialogPanel[m_index].SetActive(false);
            m_index++;

            // After the last panel, m_index equals the array length, so later calls fail the
            // bounds check and only clear the mask.
            if (m_index < m_dialogPanel.Length)
            {
                m_dialogPanel[m_index].SetActive(true);
            }
        }
    }

    public void OnDelayShowNext()
    {
        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length && m_dialogPanel[m_index] != null)
        {
            m_dialogPanel[m_index].SetActive(false);
            m_mask.SetActive(true);
        }

        Invoke("NextStep", 0.5f);
    }
}
