/*
 * Drives the main-city newbie guide as a tap-driven sequence of three pages, Sing, Rythm and
 * Finish, with one panel active at a time. Each touch or mouse press seen in Update calls
 * TriggerNext. On the Sing and Rythm pages it shows the following page; on the Finish page it asks
 * GuiderSys for the room newbie reward. It then advances m_curType. Start opens directly on the
 * Finish page.
 */
using UnityEngine;

/// <summary>
/// 主城界面的新手引导面板
/// </summary>
public class MainPageGuider : CBaseUICtrl
{
    private enum EMainPageGuiderType
    {
        MainPageSing = 0,
        MainPageRythm = 1,
        MainPageFinish = 2,
    }

    public GameObject goMask;

    public GameObject m_panelSing;
    public GameObject m_panelRythm;
    public GameObject m_panelFinish;

    private EMainPageGuiderType m_curType;

	void Start()
    {
        m_curType = EMainPageGuiderType.MainPageFinish;
        ShowPage(m_curType);
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        UnityEngine.Debug.Log("ReleaseTexture");
    }

    void TriggerNext()
    {
        switch(m_curType)
        {
            case EMainPageGuiderType.MainPageSing:
                ShowPage(EMainPageGuiderType.MainPageRythm);
                break;
            case EMainPageGuiderType.MainPageRythm:
                ShowPage(EMainPageGuiderType.MainPageFinish);
                break;
            case EMainPageGuiderType.MainPageFinish:
                CGameRoot.GetGameSystem<GuiderSys>().NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_ROOM, false);
                break;
            default:
                Debug.LogError("MainPageGuider.TriggerNext() switch-default error");
                break;
        }

        // Advanced after the switch so that m_curType names the page just shown; for example, from
        // Sing, Rythm is shown and m_curType becomes Rythm.
        ++m_curType;
    }

	void Update()
    {
        // While any touch is present, only a Began phase on the first touch counts; the mouse
        // button is checked only when there are no touches.
        if (Input.touchCount >= 1)
        {
            Touch touch0 = Input.GetTouch( 0 );
            if (touch0.phase == TouchPhase.Began)
            {
                TriggerNext();
            }
        }
        else if (Input.GetMouseButtonDown( 0 ))
        {
            TriggerNext();
        }
	}

    void ShowPage(EMainPageGuiderType state)
    {
        // Each case activates exactly one of the three panels and deactivates the other two.
        switch (state)
        {
            case EMainPageGuiderType.MainPageSing:
                m_panelSing.SetActive(true);
                m_panelRythm.SetActive(false);
                m_panelFinish.SetActive(false);
                break;
            case EMainPageGuiderType.MainPageRythm:
                m_panelSing.SetActive(false);
                m_panelRythm.SetActive(true);
                m_panelFinish.SetActive(false);
                break;
            case EMainPageGuiderType.MainPageFinish:
                m_panelSing.SetActive(false);
                m_panelRythm.SetActive(false);
                m_panelFinish.SetActive(true);
                break;
            default:
                Debug.LogError("RythmGuiderUICtrl.ShowPage() switch-default error");
                break;
        } 
    }
}
