/*
 * Controls one row of the top-fans list. update records the fan's ID and fills in the rank, gift
 * value, name and head. Clicking the head opens that fan's personal-info page.
 */
using UnityEngine;
// 大神粉丝列表控制
public class SuperFansSVElementCtrl : CBaseUICtrl
{
    // ui element
    public UIEventListener m_fansElementClickEL;
    public UIEventListener m_fansHeadClickEL;
    public UILabel m_fansName;
    public UILabel m_fansRankLabel;
    public UISprite m_fansRankSprite;
    public UILabel m_xiongdongValue;
    public UITexture m_headTex;
    public GameObject m_head_samll;

    ulong m_fansID;

    // Use this for initialization
    void Start()
    {
        m_fansElementClickEL.onClick = fansOnClick;
        m_fansHeadClickEL.onClick = headOnClick;
    }
    void Awake()
    {
        // Replaces any inspector value, so head textures set on m_headTex show in the small head
        // control's icon.
        m_headTex = PrefabHelper.Find<HeadCtrl>(m_head_samll).m_Txt_Icon;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void headOnClick(GameObject go)
    {
        NewPersonalInfoSys personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalInfoSys)
        {
            // Uses the ID stored by update; until update has run, it is 0.
            personalInfoSys.showPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, m_fansID, true, null);
        }
    }

    public void fansOnClick(GameObject go)
    {
    }

    public void update(ulong fansID, int rank, int value)
    {
        m_fansID = fansID;
        m_xiongdongValue.text = value.ToString();

        UIListAssist.SetRank(m_fansRankSprite, m_fansRankLabel, rank);

        // Name and head are filled by PlayerPlatformInfo from PlayerSys's record for this fan,
        // writing into this row's label and the small head control.
        PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), m_fansName, m_headTex, PrefabHelper.Find<HeadCtrl>(m_head_samll));
    }
}
