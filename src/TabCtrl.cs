/*
 * One tab in the music box tab row. A click stores this tab's name as
 * MusicBoxSys.m_currentTabName, then starts MusicBoxSys.initAwardList as a coroutine on the tab
 * itself, so the name is set before the award list is built.
 */
using UnityEngine;

public class TabCtrl : CBaseUICtrl {

    public UISprite         m_characterSptite;
    public UILabel          m_typeLabel;
    public UIEventListener  m_clickEL;

    private string          m_tabName=string.Empty;

    public TabCtrl(){}

    // Use this for initialization
    void Start () {
        m_clickEL.onClick = onClick;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void onClick(GameObject go)
    {
        MusicBoxSys musicBoxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
        if(null == musicBoxSys)
            return;

        musicBoxSys.m_currentTabName = m_tabName;
        StartCoroutine(musicBoxSys.initAwardList());
    }
    public  void setTabName(string name)
    {
        m_tabName =  name;
    }
}
