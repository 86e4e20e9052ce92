/*
 * Hides the room chat menu as soon as the component wakes.
 */
using UnityEngine;

public class RoomChatUICtrl : MonoBehaviour
{
    public GameObject m_Menu;
	void Awake () 
    {
        m_Menu.SetActive(false);
	}
	
	void Start () 
    {
	
	}
    void Update()
    {
    }
}
