/*
 * Shows one main-room player model. It deactivates the first two entries of m_MainPlayer and then
 * activates the one at avaterId, which every path leaves at 0.
 */
using UnityEngine;

public class MainRoomSelectPlayer : MonoBehaviour {

	void Start () {
		SelectPlayer();
	}

	private void SelectPlayer()
    {
        for (int i = 0; i < 2; i++)
        {
            m_MainPlayer[i].SetActive(false);
        }

        int avaterId = 0;

        CShopSys shoSys = CGameRoot.GetGameSystem<CShopSys>();
        if (shoSys)
        {
            avaterId = 0;
        }

        if (avaterId < 0)
        {
            avaterId = 0;
        }
        m_MainPlayer[avaterId].SetActive(true);

    }

    public GameObject[] m_MainPlayer;
}
