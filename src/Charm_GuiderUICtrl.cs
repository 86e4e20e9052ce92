/*
 * Steps through a sequence of dialog panels one at a time, and once the last panel is passed asks
 * GuiderSys for the charm-value newbie reward. Start hides every panel and the mask, shows the
 * first panel and sets slot 4 of GuiderSys.m_bIsShowing. OnDelayShowNext hides the current panel,
 * shows the mask and schedules NextStep half a second later. NextStep then clears the mask and
 * shows the next panel.
 */
using UnityEngine;

public class Charm_GuiderUICtrl : CBaseUICtrl
{
    public GameObject m_mask;
    public GameObject[] m_dialogPanel;
    public int m_rewardIndex = 5;

    /// <summary>
    /// Index of the shown panel. Once it equals m_dialogPanel.Length, the bounds check in NextStep
    /// fails, so the reward is requested at most once per instance.
    /// </summary>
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

            CGameRoot.GetGameSystem<GuiderSys>().m_bIsShowing[4] = true;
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
            m_index ++;

            if (m_index < m_dialogPanel.Length)
            {
                m_dialogPanel[m_index].SetActive(true);
            }
            else
            {
                GuiderSys sys = CGameRoot.GetGameSystem<GuiderSys>();
                sys.NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_CHARM_VALUE, false);   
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
