/*
 * Renders a player avatar frame: a border sprite and level label chosen by VIP level, the head
 * texture, and a particle effect for the two highest tiers. Effects are instantiated on first use
 * and reused, and m_Eff_Cur marks the one currently shown. When the icon sits inside a scroll
 * view, that effect is shown only while all four icon corners are inside the clip area, rechecked
 * on every clip move. Clicking opens the personal info page for id after handing the current
 * footprint system to CFootprint.
 */
using System.Collections;
using UnityEngine;

public class HeadCtrl : MonoBehaviour
{
    /// <summary>
    /// A value of 0 means no player, and clicks are then ignored.
    /// </summary>
    public ulong id = 0;
    public UIButton button_Profile;
    public UISprite m_Spt_Border_Normal;
    public UISprite m_Spt_Border_Vip1_4;
    public UILabel m_Lab_LevelNum_Vip1_4;
    public UISprite m_Spt_Border_Vip5_7;
    public UILabel m_Lab_LevelNum_Vip5_7;
    public UISprite m_Spt_Border_Vip8_9;
    public UILabel m_Lab_LevelNum_Vip8_9;
    public UISprite m_Spt_Border_Svip1_3;
    public UILabel m_Lab_LevelNum_Svip1_3;
    public UITexture m_Txt_Icon;
    public UITexture m_Txt_Effect;
    public GameObject m_Eff_Vip;
    public GameObject m_Eff_Svip;
    private GameObject m_Eff_Cur;
    public UIScrollView m_Scv_Panel;
    //由于有场景跳转，所以只在同一个场景下使用缩放、自动跳转功能
    [System.NonSerialized]
    public bool m_bJumpToInfo = true;

    // Use this for initialization
    void Start()
    {
        if (button_Profile != null)
        {
            // The click handler is registered only when a profile button is wired, so a head
            // without one is display-only.
            EventDelegate.Add(button_Profile.onClick, HeadCtrl_Button_Profile_OnClick);
        }
    }

    void Awake()
    {
        // Awake leaves only the normal border visible, which is the look for level 0 or below.
        ClearBorder();
        this.m_Spt_Border_Normal.gameObject.SetActive(true);
    }

    /// <summary>
    /// Set by SetCurFootPrintSys; if it was never set, null is what gets passed to CFootprint on
    /// click.
    /// </summary>
    private IFootprintSys m_FootPrintSys;
    void HeadCtrl_Button_Profile_OnClick()
    {
        if (!m_bJumpToInfo)
        {
            return;
        }
        if (id == 0)
        {
            return;
        }

        // This runs before the page switch, so CFootprint already holds the footprint system when
        // the info page opens.
        CGameRoot.GetGameSystem<CFootprint>().CacheSysData(m_FootPrintSys);

        NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        npis.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, id);        
    }

    /// <summary>
    /// Hides every border and effect but keeps the effect instances for reuse. Clearing m_Eff_Cur
    /// makes FindScrollView and OnScrollChange do nothing until an effect is shown again.
    /// </summary>
    void ClearBorder()
    {
        this.m_Spt_Border_Normal.gameObject.SetActive(false);
        this.m_Spt_Border_Vip1_4.gameObject.SetActive(false);
        this.m_Spt_Border_Vip5_7.gameObject.SetActive(false);
        this.m_Spt_Border_Vip8_9.gameObject.SetActive(false);
        this.m_Spt_Border_Svip1_3.gameObject.SetActive(false);

        if (m_Eff_Vip != null)
        {
            m_Eff_Vip.SetActive(false);
        }

        if (m_Eff_Svip != null)
        {
            m_Eff_Svip.SetActive(false);
        }
        this.m_Eff_Cur = null;
    }

    /// <summary>
    /// Level ranges: 0 or below shows the normal border; 1-4, 5-7 and 8-9 each have their own
    /// border; 10 and above uses the SVIP border. Only 8-9 and 10+ show effects.
    /// </summary>
    public void SetVipLevel(int nLevel)
    {
        ClearBorder();

        if (nLevel <= 0)
        {
            this.m_Spt_Border_Normal.gameObject.SetActive(true);
        }
        else if (nLevel >= 1 && nLevel <= 4)
        {
            this.m_Spt_Border_Vip1_4.gameObject.SetActive(true);
            this.m_Lab_LevelNum_Vip1_4.text = nLevel.ToString();
        }
        else if (nLevel >= 5 && nLevel <= 7)
        {
            this.m_Spt_Border_Vip5_7.gameObject.SetActive(true);
            this.m_Lab_LevelNum_Vip5_7.text = nLevel.ToString();
        }
        else if (nLevel >= 8 && nLevel <= 9)
        {
            this.m_Spt_Border_Vip8_9.gameObject.SetActive(true);
            this.m_Lab_LevelNum_Vip8_9.text = nLevel.ToString();
            ShowVipEff();
        }
        else
        {
            this.m_Spt_Border_Svip1_3.gameObject.SetActive(true);
            // SVIP tiers are numbered from 1, so level 11 displays "2".
            this.m_Lab_LevelNum_Svip1_3.text = (nLevel - 9).ToString();
            ShowSvipEff();
        }

        // This does work only when ShowVipEff or ShowSvipEff set m_Eff_Cur.
        FindScrollView();
    }

    public void SetHeadIcon(Texture2D texture)
    {
        // A null texture keeps whatever icon was shown before.
        if (texture != null && m_Txt_Icon != null)
        {
            m_Txt_Icon.mainTexture = texture;
        }
    }

    public void SetCurFootPrintSys(IFootprintSys footPrintSys)
    {
        m_FootPrintSys = footPrintSys;
    }

    /// <summary>
    /// Creates the VIP effect once, sized by the icon width bucket. The scale is integer math:
    /// width 64 gives 64*168/64 = 168, width 66 gives 11088/64 = 173 (truncated), and width 130
    /// gives 340.
    /// </summary>
    void ShowVipEff()
    {
        if (this.m_Eff_Vip == null)
        {
            string effNmae = string.Empty;
            int fScale = 0;
            if (m_Txt_Icon.width >= 60 && m_Txt_Icon.width <= 70)
            {
                effNmae = "eff_ui_VipIcon_01_s";
                //floor（填充大小/base平面参照宽度 * 100）
                fScale = m_Txt_Icon.width * 168 / 64;
            }
            else if (m_Txt_Icon.width >= 125 && m_Txt_Icon.width <= 135)
            {
                effNmae = "eff_ui_VipIcon_01";
                fScale = m_Txt_Icon.width * 340 / 130;
            }
            else
            {
                CLogSys.Log(ELogLevel.Error, ELogTag.Vip, "ShowVipEff Head width=" + m_Txt_Icon.width.ToString());
                // For other widths nothing is created and m_Eff_Cur stays null, so no effect
                // appears and no scroll tracking starts.
                return;
            }
            Vector3 vecScale = new Vector3(fScale, fScale, fScale);
            GameObject gameObject = Resources.Load("UI/Head/" + effNmae, typeof(GameObject)) as GameObject;
            m_Eff_Vip = Instantiate(gameObject) as GameObject;
            // The effect is parented under m_Txt_Effect when present, otherwise under the icon,
            // then centered with the chosen scale.
            if (m_Txt_Effect != null)
            {
                m_Eff_Vip.transform.parent = m_Txt_Effect.transform;
            }
            else
            {
                m_Eff_Vip.transform.parent = m_Txt_Icon.transform;
            }
            m_Eff_Vip.transform.localScale = vecScale;
            m_Eff_Vip.transform.localPosition = new Vector3(0, 0, 0);
        }
        m_Eff_Cur = m_Eff_Vip;
        m_Eff_Cur.gameObject.SetActive(true);
    }

    /// <summary>
    /// Works like ShowVipEff, but uses fixed scales of 165 or 320 for the two width buckets instead
    /// of scaling with the exact width.
    /// </summary>
    void ShowSvipEff()
    {
        if (this.m_Eff_Svip == null)
        {
            string effNmae = string.Empty;
            Vector3 vecScale = new Vector3(1f, 1f, 1f);
            if (m_Txt_Icon.width >= 60 && m_Txt_Icon.width <= 70)
            {
                effNmae = "eff_ui_SVipIcon_01_s";
                vecScale = new Vector3(165f, 165f, 165f);
            }
            else if (m_Txt_Icon.width >= 125 && m_Txt_Icon.width <= 135)
            {
                effNmae = "eff_ui_SVipIcon_01";
                vecScale = new Vector3(320f, 320f, 320f);
            }
            else
            {
                CLogSys.Log(ELogLevel.Error, ELogTag.Vip, "ShowVipEff Head width=" + m_Txt_Icon.width.ToString());
                return;
            }

            GameObject gameObject = Resources.Load("UI/Head/" + effNmae, typeof(GameObject)) as GameObject;
            m_Eff_Svip = Instantiate(gameObject) as GameObject;
            if (m_Txt_Effect != null)
            {
                m_Eff_Svip.transform.parent = m_Txt_Effect.transform;
            }
            else
            {
                m_Eff_Svip.transform.parent = m_Txt_Icon.transform;
            }
            m_Eff_Svip.transform.localScale = vecScale;
            m_Eff_Svip.transform.localPosition = new Vector3(0, 0, 0);
        }
        m_Eff_Cur = m_Eff_Svip;
        m_Eff_Cur.gameObject.SetActive(true);
    }

    /// <summary>
    /// Looks for a scroll view in the icon's parent chain only if none is assigned. Without one,
    /// the effect simply stays visible.
    /// </summary>
    void FindScrollView()
    {
        if (this.m_Eff_Cur == null)
        {
            return;
        }
        if (m_Scv_Panel == null)
        {
            m_Scv_Panel = NGUITools.FindInParents<UIScrollView>(m_Txt_Icon.transform.parent.gameObject);
        }
        if (m_Scv_Panel != null)
        {
            ControlEff();
        }
    }

    /// <summary>
    /// scrollview移动回调，更新可视范围
    /// </summary>
    void ControlEff()
    {
        // Removing before adding keeps one subscription when SetVipLevel is called repeatedly on
        // the same head.
        m_Scv_Panel.panel.onClipMove -= OnScrollChange;
        m_Scv_Panel.panel.onClipMove += OnScrollChange;
        StartCoroutine(RefreashCo());
    }

    void OnDestroy()
    {
        if (m_Scv_Panel != null && m_Scv_Panel.panel != null)
        {
            // Unsubscribing stops the panel from calling OnScrollChange on a destroyed component.
            m_Scv_Panel.panel.onClipMove -= OnScrollChange;
        }
    }

    /// <summary>
    /// Waits one frame so widget positions are settled, then runs the visibility check once without
    /// a clip move.
    /// </summary>
    IEnumerator RefreashCo()
    {
        //等待控件位置设定完毕
        yield return null;

        OnScrollChange(null);
    }

    void OnScrollChange(UIPanel panel)
    {
        if (this.m_Eff_Cur == null)
        {
            return;
        }

        Vector3[] corners = m_Txt_Icon.worldCorners;//Get Current worldCorners
        m_Eff_Cur.SetActive(false);
        // The effect is enabled only if all four icon corners are visible, so an icon clipped even
        // partly at a scroll view edge has its effect hidden.
        if (m_Scv_Panel.panel.IsVisible(corners[0]) && m_Scv_Panel.panel.IsVisible(corners[1]) && m_Scv_Panel.panel.IsVisible(corners[2]) && m_Scv_Panel.panel.IsVisible(corners[3]))
        {
            m_Eff_Cur.SetActive(true);
        }
    }
}
