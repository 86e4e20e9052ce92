/*
 * Holds click listeners for three channel buttons and hides the system button at start when it is
 * assigned.
 */
using UnityEngine;
using ResTable;

public class ChannelSelect : MonoBehaviour
{
    public UIEventListener m_LaBaClick;
    public UIEventListener m_SystemClick;
    public UIEventListener m_RoomClick;

    #region Unity lifecycle

    private void Start()
    {
        if (m_SystemClick)
        {
            m_SystemClick.gameObject.SetActive(false);
        }
    }

    #endregion
}
