/*
 * Holds the widgets and index of one line entry in a list and colours its status label green on
 * Awake.
 */
using UnityEngine;

public class LineNodeCtrl : MonoBehaviour
{
    public UIEventListener m_EL_Spt_Node;
    public UILabel m_Lab_Name;
    public UILabel m_Lan_Statue;
    public int mLineIdx;

    void Awake()
    {
		m_Lan_Statue.color = Color.green;
	}
}
