/*
 * Provides the view side of the mail system. Four tabs each have a prefab, a table, a content
 * root, a click listener, an empty-mail marker and an infinite list populator, all held in arrays
 * indexed by tab. Awake hides the red badges, looks up MailSys and wires the get-all and tab click
 * handlers. It also stores itself on MailSys as m_MailSysCtrl. The get-all button is hidden in
 * both Awake and Start. SetMailUIType decides what GetAllMailBtnClick requests.
 */
using UnityEngine;

public class MailSysCtrl : CBaseUICtrl
{

    public MailSys m_MailSys;

    /// <summary>
    /// The array sizes here are defaults. Values set in the inspector replace them, but the code
    /// below assumes four tabs and three badges.
    /// </summary>
    public GameObject[] m_Prefab = new GameObject[4];
    public UITable[] m_Table = new UITable[4];
    public GameObject[] m_Content = new GameObject[4];
    public UIEventListener[] eventListener_OnTableClick = new UIEventListener[4];

    public GameObject[] m_RedPoints = new GameObject[3];//1-5-》妙友互动,0-》舞者之约，2->赠言点击不会消失
    public GameObject[] m_NoMails = new GameObject[4];//没有信件
    public UIEventListener eventListener_GetAllMailBtnClick;

    public GameObject m_GetAllBtnObj;//全部接收按钮
    public UILabel m_TotalDanceCoins;

    public GameObject m_BackSpriteObj;//返回按钮

    public InfiniteListPopulator[] m_InfiniteScrollView = new InfiniteListPopulator[4];
    public UIButton button_Back;

    MailUIType m_MailUIType;


    public void SetMailUIType(MailUIType type)
    {
        m_MailUIType = type;

    }
    //显示跳舞金币
    public void ShowDanceTotalCoins(int nCount)
    {
        // Zero or negative counts hide the coin label instead of showing 0.
        if (nCount <= 0)
        {
            m_TotalDanceCoins.gameObject.SetActive(false);
        }
        else
        {
            m_TotalDanceCoins.gameObject.SetActive(true);
            m_TotalDanceCoins.text = nCount.ToString();
        }
    }

    //设置邮箱的顺序】
    public enum MailUIType
    {
        MailUIType_MainMailUI,//主界面邮储Open
        MailUIType_DancePartenerUI,//主界面点击舞伴时候打开Open
    }

    /// <summary>
    /// idx must be a valid tab index, because it is used without a bounds check.
    /// </summary>
    public void ShowNoMail(int idx, bool bSHow)
    {
        m_NoMails[idx].SetActive(bSHow);
    }


    public void HideGetAllMailBtn()
    {
        if (m_GetAllBtnObj)
        {
            m_GetAllBtnObj.SetActive(false);
        }

    }

    void Awake()
    {
        for (int i = 0; i < m_RedPoints.Length; i++)
        {
            GameObject redPoint = m_RedPoints[i];
            if (redPoint)
            {
                redPoint.SetActive(false);//起始的时候隐藏小红点
            }
        }


        m_MailSys = CGameRoot.GetGameSystem<MailSys>();

        this.eventListener_GetAllMailBtnClick.onClick = GetAllMailBtnClick;//一键全部领取按钮

        for (int i = 0; i < eventListener_OnTableClick.Length; i++)
        {
            // Every tab shares one handler, which finds the tab by comparing the clicked object
            // with each listener's GameObject.
            this.eventListener_OnTableClick[i].onClick = OnTableClick;
        }

        if (m_MailSys)
        {
            // Gives MailSys a reference back to this view.
            m_MailSys.m_MailSysCtrl = this;//创建实例化引用当前界面
        }
        HideGetAllMailBtn();
        if (m_TotalDanceCoins)
        {
            m_TotalDanceCoins.active = false;
        }
    }

    /// <summary>
    /// A positive count shows the badge with the count in its first child label, and zero or less
    /// hides it. The badge is 33x34 for 1 to 9, 44x34 for 10 to 99, and 63x34 above 99, where the
    /// text becomes "99+". For example, 150 shows "99+".
    /// </summary>
    public void SetRedPoint(int idx, int nPoints)
    {
        GameObject redPoint = m_RedPoints[idx];
        if (redPoint)
        {
            if (nPoints > 0)
            {
                redPoint.SetActive(true);
                UILabel label = redPoint.transform.GetChild(0).gameObject.GetComponent<UILabel>();
                if (label)
                {
                    label.transform.localPosition = new Vector3(0.0f, 1.65f, 0.0f);//为了让红点处于文字上面
                    label.text = nPoints.ToString();

                    UISprite sprite = redPoint.GetComponent<UISprite>();
                    if (sprite)
                    {
                        sprite.width = 33;//为了让显示居中
                        sprite.height = 34;
                    }
                    label.width = 42;
                    label.height = 27;
                    if (nPoints >= 10)
                    {
                        sprite.width = 44;
                        sprite.height = 34;
                    }
                    if (nPoints > 99)
                    {
                        sprite.width = 63;
                        sprite.height = 34;
                        label.text = "99+";
                    }

                }

            }
            else
            {
                redPoint.SetActive(false);
            }
        }
    }

    private void OnTableClick(GameObject go)
    {
        for (int i = 0; i < 4; i++)
        {
            if (go == eventListener_OnTableClick[i].gameObject)//点击结果有变化
            {
                m_NoMails[i].SetActive(m_NoMails[i].activeSelf);
                // When MailSys uses the infinite list, the table is not repositioned here.
                if (m_MailSys.m_bUseInfinite == false)//列表没有使用的时候刷新列表
                {
                    m_Table[i].Reposition();
                }

                // The fourth tab lets MailSys refresh the gift list and clears badge 2.
                if (i == 3)
                {
                    m_MailSys.m_bClickGifLogTable = true;//可刷新礼物列表
                    SetRedPoint(2, 0);//赠言小红点
                }
                break;
            }
        }
    }

    public void GetAllMailBtnClick(GameObject go)
    {
        // In the main mail UI, an active second content root claims mail types 1 and 5, and an
        // active third root claims type 0. Other tabs, and the dance-partner mode, request
        // nothing.
        if (m_MailUIType == MailUIType.MailUIType_MainMailUI)
        {
            if (m_Content[1].activeSelf)
            {
                m_MailSys.RequestGetAllMailByType(1);
                m_MailSys.RequestGetAllMailByType(5);//活跃信：5好友请求
            }
            else if (m_Content[2].activeSelf)
            {
                m_MailSys.RequestGetAllMailByType(0);
            }
        }
        else if (m_MailUIType == MailUIType.MailUIType_DancePartenerUI)
        {

        }

    }


    /// <summary>
    /// Resets the local position to the origin and the local scale to one. Callers use it after
    /// reparenting so new items sit where the table places them.
    /// </summary>
    public void TransformIdentity(Transform t)
    {
        t.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        t.localRotation = new Quaternion();
        t.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }


    /// <summary>
    /// Fills each of the four tables with ten prefab copies named "0" to "9". Each copy gets a
    /// numbered player name, and every table repositions after its batch.
    /// </summary>
    void TestAddItem()//测试用
    {
        for (int j = 0; j < 4; j++)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject go = (GameObject)Instantiate(m_Prefab[j]);
                MailItemUI ui = go.GetComponent<MailItemUI>();
                if (ui)
                {
                    ui.SetPlayerName("我是一测试" + j.ToString());
                }
                go.transform.parent = m_Table[j].transform;
                go.name = i.ToString();

                TransformIdentity(go.transform);

            }
            m_Table[j].Reposition();
        }
    }

    /// <summary>
    /// Puts twenty copies of the first prefab into the first table. Each gets its loop index as its
    /// rank.
    /// </summary>
    void TestDance()
    {
        for (int i = 0; i < 20; i++)
        {
            GameObject go = (GameObject)Instantiate(m_Prefab[0]);
            go.transform.parent = m_Table[0].transform;
            go.name = i.ToString();
            MailItemUI ui = go.GetComponent<MailItemUI>();
            if (ui)
            {
                ui.SetRankIdx(i);
            }
            TransformIdentity(go.transform);

        }
        m_Table[0].Reposition();

    }

    void Start()
    {
        HideGetAllMailBtn();
    }
}// end of class MailSysCtrl
