/*
 * Shows m_dialogPanel entries one at a time, using m_index as the current step. Start hides them
 * all, shows entry 0 and marks the SING_PROCESS guide as showing in GuiderSys. NextStep hides the
 * current entry and shows the next one, and stepping past the last entry requests the SING_PROCESS
 * reward. OnDelayShowNext hides the current entry behind the mask and calls NextStep after a
 * delay, and NextStep hides the mask again.
 */
using UnityEngine;

/// <summary>
/// 功能：唱歌乐园的新手引导
/// </summary>
// zGui用
public class SoundGamingProcessGuiderUICtrl : CBaseUICtrl
{
    public GameObject m_mask;
    public GameObject m_maskTop;
    public GameObject[] m_dialogPanel;
    /// <summary>
    /// Index of the visible panel. It equals m_dialogPanel.Length after the last step, and every
    /// range check then fails, so the reward is requested once.
    /// </summary>
    int m_index;

	// Use this for initialization
	void Start () 
    {
        // With no panel array, nothing is shown and the showing flag stays unset.
        if (m_dialogPanel != null)
        {
            for (int i = 0; i < m_dialogPanel.Length; ++i)
            {
                m_dialogPanel[i].SetActive(false);
            }
            m_mask.SetActive(false);
            m_index = 0;
            // Guards an empty array, where index 0 is out of range.
            if(m_index<m_dialogPanel.Length && m_dialogPanel[m_index]!=null)
            {
                m_dialogPanel[m_index].SetActive(true);
            }
            CGameRoot.GetGameSystem<GuiderSys>().m_bIsShowing[(int)ResTable.EResNewbieType.RES_NEWBIE_TYPE_SING_PROCESS] = true;
        } 
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        Debug.Log("ReleaseTexture");
    }

    public void NextStep()
    {
        // Clears the mask that OnDelayShowNext turned on.
        if(m_mask.activeSelf)
        {
            m_mask.SetActive(false);
        }
        if(m_dialogPanel!=null && m_index>=0 && m_index<m_dialogPanel.Length)
        {
            if (m_dialogPanel[m_index] != null)
            {
                m_dialogPanel[m_index].SetActive(false);
                m_index++;
                // With 3 panels, index 2 becomes 3 here, so the else branch requests the reward.
                if (m_index < m_dialogPanel.Length )
                {
                    m_dialogPanel[m_index].SetActive(true);
                }
                else
                {
                    GuiderSys _guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
                    _guiderSys.NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_SING_PROCESS, false);
                }
            }        
        }
    }

    public void OnDelayShowNext(float sec=0.5f)
    {
        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length)
        {
            if (m_dialogPanel[m_index] != null)
            {
                m_dialogPanel[m_index].SetActive(false);
                m_mask.SetActive(true);
            }
        }
        // Invoke is called even when the range check failed, so NextStep still runs after sec
        // seconds (0.5 by default).
        Invoke("NextStep", sec);
    }

    public void OnHideCurDialog()
    {
        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length)
        {
            if (m_dialogPanel[m_index] != null)
            {
                // m_index is kept, so a later NextStep still starts from this panel.
                m_dialogPanel[m_index].SetActive(false);
            }
        }
    }

    public void OnShowMoveLeft()
    {
        // Advances only while the ninth panel (index 8) is current; at every other index the call
        // does nothing.
        if(m_index==8)
        {
            NextStep();
        }
    }
}
