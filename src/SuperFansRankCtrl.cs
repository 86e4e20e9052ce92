/*
 * Fills a grid with a ranked list of gift givers from a network response, one row per distinct
 * player ID, with ranks counting from 1 in list order. Rows are kept in m_fansGridMap by player
 * ID, so names and head textures that arrive later through updateFansHeadAndName go to the
 * matching row. One return control goes back to the personal-info page, the other goes through
 * NewPersonalInfoSys.onReturn.
 */
using System.Collections.Generic;
using csproto;
using UnityEngine;

public class SuperFansRankCtrl : CBaseUICtrl
{
    // ui element
    public GameObject m_fansGrid;
    public UIScrollView m_superFanScrollView;
    public UIEventListener m_internalReturnEL;
    public UIButton m_exteriorReturn;

    public GameObject m_superFansRankGridPrefab;

    /// <summary>
    /// 为了处理头像和名字异步返回的问题，fanID做为key,方便更新
    /// </summary>
    private Dictionary<ulong, SuperFansSVElementCtrl> m_fansGridMap=new Dictionary<ulong, SuperFansSVElementCtrl>();

    // Use this for initialization
    void Start()
    {
        // When CPlayerInfoSys or its current player is missing, neither return control gets a
        // handler.
        CPlayerInfoSys playerInfo = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfo == null || playerInfo.CurPlayer == null)
        {
            return;
        }

        m_internalReturnEL.onClick = internalReturnClick;
        // EventDelegate.Set replaces the button's existing click delegates instead of adding to
        // them.
        EventDelegate.Set(m_exteriorReturn.onClick, exteriorReturnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void internalReturnClick(GameObject go)
    {
        NewPersonalInfoSys personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalInfoSys != null)
        {
            personalInfoSys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, false);
        }
    }

    void exteriorReturnClick()
    {
        NewPersonalInfoSys personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalInfoSys != null)
        {
            personalInfoSys.onReturn();
        }
    }



        //收到网络响应后，利用收到粉丝列表数据重新构建大神排行列表
    public void initScrollView(List<CSGiftValueRankData> fansList)
    {
        // Rows are appended without clearing, and the map persists between calls. A player ID
        // already mapped, in this call or an earlier one, is logged and takes no rank, so ranks
        // stay consecutive.
        NewPersonalInfoSys personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalInfoSys == null)
        {
            return;
        }
        int index = 0;
        foreach (CSGiftValueRankData currFans in fansList)
        {
            GameObject fansGO = NGUITools.AddChild(m_fansGrid, m_superFansRankGridPrefab);
            SuperFansSVElementCtrl fansElemCtrl = fansGO.GetComponent<SuperFansSVElementCtrl>();

            // A row whose prefab lacks SuperFansSVElementCtrl is neither mapped nor ranked.
            if (fansElemCtrl)
            {
                if (!m_fansGridMap.ContainsKey(currFans.ullPlayerGID))
                {
                    m_fansGridMap.Add(currFans.ullPlayerGID, fansElemCtrl);
                    // Anchoring is done before the update so the row takes its width from the
                    // grid's anchor targets.
                    setFansElementAnchors(m_fansGrid, fansElemCtrl.gameObject);      

                    //更新排行数据
                    fansElemCtrl.update(currFans.ullPlayerGID, ++index, (int)currFans.dwGiftValue);
                }
                else
                {
                    Debug.Log("[SuperFansRankCtrl] m_fansGridMap.ContainsKey(fans.ullPlayerGID) == true,playerid = " + currFans.ullPlayerGID);
                }

            }
        }        
        // The grid is repositioned once, after all rows have been added.
        m_fansGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Points the row's left and right anchors at the grid's own anchor targets, keeping the row's
    /// offsets, and re-resolves them. A missing object or widget leaves the row unchanged.
    /// </summary>
    void setFansElementAnchors(GameObject grid, GameObject fans)
    {
        if (grid == null || fans == null)
        {
            return;
        }

        UIWidget gridWidget = grid.GetComponent<UIWidget>();
        UIWidget fansWidget = fans.GetComponent<UIWidget>();

        if (gridWidget == null || fansWidget == null)
        {
            return;
        }

        fansWidget.leftAnchor.target = gridWidget.leftAnchor.target;
        fansWidget.rightAnchor.target = gridWidget.rightAnchor.target;
        fansWidget.ResetAnchors();

    }

    
    //更新玩家头像及名称
    public void updateFansHeadAndName(ulong fansID, string name, UnityEngine.Texture2D head)
    {
        // IDs not in the map are logged and dropped, so data for players outside the list is
        // ignored.
        if (!m_fansGridMap.ContainsKey(fansID))
        {
            Debug.Log("m_fansGridMap.ContainsKey(fansID) == false");
            return;
        }

        SuperFansSVElementCtrl currFansCtrl = m_fansGridMap[fansID];
        currFansCtrl.m_fansName.text = name;
        currFansCtrl.m_headTex.mainTexture = head;
    }
}
