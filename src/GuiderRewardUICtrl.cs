/*
 * Reward popup that, when clicked, reports a Close result with its guider type to the assigned
 * callback and then destroys itself.
 */
using UnityEngine;

public class GuiderRewardUICtrl : CBaseUICtrl
{
    public delegate void FinishGuiderReward(EMsgBoxBtnType btnType, bool hideByCode, int nGuiderType);
    public UILabel m_labelNum;
    public UILabel m_labelName;
    public UITexture m_texIcon;
    public FinishGuiderReward m_finishGuiderReward;
    public int m_nType;

    private float m_fBeginTime;

	void Start()
    {
        m_fBeginTime = Time.time;
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        UnityEngine.Debug.Log("ReleaseTexture");
    }

    public void OnClick()
    {
        // Clicks within one second of Start are ignored, so the popup cannot close before it has
        // been up for a second.
        if (Time.time - m_fBeginTime < 1.0f)
        {
            return;
        }

        if (m_finishGuiderReward != null)
        {
            m_finishGuiderReward(EMsgBoxBtnType.Close, false, m_nType);
        }

        Destroy(gameObject);
    }
}
