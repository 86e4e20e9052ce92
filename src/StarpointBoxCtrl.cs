/*
 * Shows a star-point gain label. Awake replaces the inspector's m_OnClick with the UIEventListener
 * on the same object. SetStarPoint writes the point count after an NGUI colour code and a fixed
 * Chinese prefix, so 5 ends in "+5".
 */
using UnityEngine;

public class StarpointBoxCtrl : MonoBehaviour
{
    public UILabel m_StarPointText;
    public UIEventListener m_OnClick;

    public float m_DeleteTime = 1.0f;
    void Awake()
    {
        m_OnClick = this.GetComponent<UIEventListener>();
    }

    void Start()
    {
    }

    public void SetStarPoint( int point )
    {
        if (m_StarPointText)
        {
            m_StarPointText.text = "[e6a53e]星光值+" + point;
        }
    }

}
