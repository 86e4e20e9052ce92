/*
 * Shows a score split into two halves plus the total.
 */
using UnityEngine;

public class SoundSumUICtrl : MonoBehaviour {

    public UILabel m_Great;
    public UILabel m_Perfect;
    public UILabel m_Total;

    void Start()
    {
        
    }

    public void SetScore(int TotalScore)
    {
        if (null == m_Great
            || null == m_Perfect
            || null == m_Total)
        {
            return;
        }

        // Integer division happens before rounding, so a total of 7 shows 3 and 3.
        m_Great.text = Mathf.RoundToInt( TotalScore / 2 ).ToString();
        m_Perfect.text = Mathf.RoundToInt(TotalScore / 2).ToString();
        m_Total.text = TotalScore.ToString();
    }
}
