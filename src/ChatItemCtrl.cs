/*
 * Holds two ChatSubItem references, one for the player's own messages and one for others'.
 */
using UnityEngine;


public class ChatItemCtrl : MonoBehaviour
{
    public ChatSubItem m_SelfItemUI;
    public ChatSubItem m_OtherItemUI;

    #region Unity lifecycle

    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion
}
