/*
 * Drives the composition detail screen: a row of up to LikeRankMaxCount liker heads with their
 * counts, a song grade badge, and a scrolling comment list. Callers push data in through
 * SetLikeRank, SetSongGrade, SetComment and AddComment. The comment list is kept sorted newest
 * first and is bound by count to m_CommentInfinitList, whose refresh callback reads entries by
 * index. Head icons and names that arrive later are applied by SetCommentHeadIcon and
 * SetCommentName, which match comments by author ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using csproto;

public class CompositionInfoCtrl : CBaseUICtrl
{
    public UIEventListener m_Btn_Return;
    public UISprite m_Spt_Info;
    public UIWidget m_Wgt_Head;

    public UILabel m_Lab_SingerName;
    public UILabel m_Lab_SingerLevel;
    public UIButton m_Btn_Foller;
    public UIEventListener m_EL_Btn_Foller;
    public UISprite m_Spt_Follor;
    public UISprite m_Spt_Unfollor;
    public UILabel m_Lab_Follor;

    public UILabel m_Lab_SongName;
    public UILabel m_Lab_SongUploadTime;
    public UISprite m_Spt_SSS;
    public UISprite m_Spt_SS;
    public UISprite m_Spt_S;
    public UISprite m_Spt_A;
    public UISprite m_Spt_B;
    public UISprite m_Spt_C;
    public UISprite m_Spt_D;

    public UILabel m_Lab_Score;
    public UILabel m_Lab_Listen;
    public UILabel m_Lab_Hot;
    public UILabel m_Lab_Egg;

    public UIEventListener m_EL_Btn_Sing;
    public UIEventListener m_EL_Btn_Share;
    public UILabel m_Lab_Share;
    public UIEventListener m_EL_Btn_Comment;
    public UILabel m_Lab_Comment;
    public UIEventListener m_EL_Btn_Play;

    /// <summary>
    /// Parallel to m_Lab_Num: slot i shows the head in m_Wgt_Node[i] and the count in m_Lab_Num[i].
    /// Both arrays are indexed up to LikeRankMaxCount - 1.
    /// </summary>
    public UIWidget[] m_Wgt_Node;
    public UILabel[] m_Lab_Num;

    public UIWidget m_Wgt_Comment;
    public UIInput m_Inp_Com_Input;
    public UIEventListener m_EL_Com_Send;

    public InfiniteListPopulator m_CommentInfinitList = null;

    private List<CSSongLikeRankData> m_listLikeRank;
    /// <summary>
    /// Number of like-rank slots the coroutine fills or hides. It is static, so changing it affects
    /// every instance.
    /// </summary>
    public static int LikeRankMaxCount = 6;

    private List<CSCommentDetail> m_listComment;

    //////////////////////////////////////////////////////////////////////////
    public void SetLikeRank(ref List<CSSongLikeRankData> listLikeRank, IFootprintSys footPrintSys)
    {
        if (listLikeRank == null)
        {
            CLogSys.Log(ELogLevel.Debug, ELogTag.CompositionInfo, "listLikeRank null");
        }

        // The list is stored by reference and read later by the coroutine and by
        // GetLikeRankPlayerID, so changes the caller makes afterwards show up here.
        m_listLikeRank = listLikeRank;
        StartCoroutine(SetLikeRankCo(footPrintSys));
    }

    private IEnumerator SetLikeRankCo(IFootprintSys footPrintSys)
    {
        int i = 0;
        // Visits every slot. Slots with data are shown and filled, and the rest are hidden. For
        // example, 4 entries show slots 0-3 and hide slots 4 and 5.
        while (i < LikeRankMaxCount)
        {
            if (i < m_listLikeRank.Count)
            {
                m_Wgt_Node[i].gameObject.SetActive(true);
                HeadCtrl headcrtl = PrefabHelper.Find<HeadCtrl>(m_Wgt_Node[i].gameObject);
                // Polls once per frame until PrefabHelper.Find returns a HeadCtrl under the node,
                // so filling a slot may span several frames. Later slots wait behind it.
                while (headcrtl == null)
                {
                    yield return null;
                    headcrtl = PrefabHelper.Find<HeadCtrl>(m_Wgt_Node[i].gameObject);
                }
                headcrtl.SetCurFootPrintSys(footPrintSys);
                PlayerPlatformInfo.Instance.Set(EIconPoolType.CompositionInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_listLikeRank[i].ullPlayerGID), null, headcrtl.m_Txt_Icon, headcrtl);
                m_Lab_Num[i].text = m_listLikeRank[i].dwValue.ToString();
            }
            else
            {
                m_Wgt_Node[i].gameObject.SetActive(false);
            }
            ++i;
        }
    }

    public ulong GetLikeRankPlayerID(int nIndex)
    {
        if (nIndex < m_listLikeRank.Count)
        {
            return m_listLikeRank[nIndex].ullPlayerGID;
        }
        // Indexes past the end of the list return 0, which callers see as no player.
        return 0;
    }

    public void SetSongGrade(int dwGrade)
    {
        m_Spt_SSS.gameObject.SetActive(false);
        m_Spt_SS.gameObject.SetActive(false);
        m_Spt_S.gameObject.SetActive(false);
        m_Spt_A.gameObject.SetActive(false);
        m_Spt_B.gameObject.SetActive(false);
        m_Spt_C.gameObject.SetActive(false);
        m_Spt_D.gameObject.SetActive(false);

        // Grades 6 down to 0 map to SSS down to D. Any other value leaves every badge hidden,
        // because all seven were switched off above.
        if (dwGrade == 6)
        {
            m_Spt_SSS.gameObject.SetActive(true);
        }
        else if (dwGrade == 5)
        {
            m_Spt_SS.gameObject.SetActive(true);
        }
        else if (dwGrade == 4)
        {
            m_Spt_S.gameObject.SetActive(true);
        }
        else if (dwGrade == 3)
        {
            m_Spt_A.gameObject.SetActive(true);
        }
        else if (dwGrade == 2)
        {
            m_Spt_B.gameObject.SetActive(true);
        }
        else if (dwGrade == 1)
        {
            m_Spt_C.gameObject.SetActive(true);
        }
        else if (dwGrade == 0)
        {
            m_Spt_D.gameObject.SetActive(true);
        }
    }

    public void SetComment(ref List<CSCommentDetail> listComment)
    {
        // Sorts before binding so that list index i is the i-th node shown. RefreshCommentNode and
        // OnDeleteCommentNode rely on that same order.
        m_listComment = listComment;
        SortComment();
        m_CommentInfinitList.BindDataSource(m_listComment.Count, RefreshCommentNode);
        m_CommentInfinitList._ProcessDeleteItem = OnDeleteCommentNode;
    }

    public void AddComment(ref CSCommentDetail stDetail)
    {
        m_listComment.Add(stDetail);
        // The re-sort places the new comment by its time, not at the end. The list is then told
        // only the new count.
        SortComment();
        m_CommentInfinitList.AddItemData(m_listComment.Count);
    }

    private static System.Comparison<CSCommentDetail> rl;

    void SortComment()
    {
        // Descending by dwTime: a comment with time 200 comes before one with time 100, and equal
        // times compare as 0.
        m_listComment.Sort((data1, data2) =>
        {
            if (data1.dwTime > data2.dwTime)
            {
                return -1;
            }
            else if (data1.dwTime == data2.dwTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });
    }

    void OnDeleteCommentNode(int curClickItemDataIndex)
    {
        // The data index handed back by the list matches the sorted order, so the same entry that
        // was displayed is removed.
        m_listComment.RemoveAt(curClickItemDataIndex);
    }

    public void SetCommentHeadIcon(ulong dwPlayerID, Texture2D HeadIcon)
    {
        if (m_listComment == null)
            return;
        for (int i = 0; i < m_listComment.Count; ++i)
        {
            // A player may have several comments, so every match is updated. Indexes for which
            // FindItemByDataIdx returns null are skipped.
            if (m_listComment[i].ullGIDA == dwPlayerID)
            {
                var item = m_CommentInfinitList.FindItemByDataIdx(i);
                if (item != null)
                {
                    CompositionCommentNodeCtrl ctrl = item.GetComponent<CompositionCommentNodeCtrl>();
                    ctrl.SetHeadIcon(HeadIcon);
                }
            }
        }
    }

    void RefreshCommentNode(Transform tf, int nIdx)
    {
        CompositionCommentNodeCtrl ctrl = tf.GetComponent<CompositionCommentNodeCtrl>();
        ulong nCurSingerID = CGameRoot.GetGameSystem<CompositionInfoSys>().GetCurSingerID();
        // Comments written by the current singer are styled as Owner, and all others as Visitor.
        if (m_listComment[nIdx].ullGIDA == nCurSingerID)
            ctrl.SetType(CompositionCommentNodeCtrl.CommentNodeType.Owner);
        else
            ctrl.SetType(CompositionCommentNodeCtrl.CommentNodeType.Visitor);

        // Floors are shown 1-based, so a dwIndex of 0 appears as floor 1.
        ctrl.SetFloor(m_listComment[nIdx].dwIndex + 1);
        ctrl.SetTime(m_listComment[nIdx].dwTime);
        ctrl.SetWords(CUtility.TdrBytesToString(m_listComment[nIdx].szContent));

        ulong nSelfID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        // The delete button is shown when the viewer owns the song or wrote this comment.
        ctrl.ShowDelBtn(nCurSingerID == nSelfID || m_listComment[nIdx].ullGIDA == nSelfID);

        // Clears the icon first so that a node reused for another comment never keeps the previous
        // author's picture while the new one is fetched.
        ctrl.SetHeadIcon(null);
        ulong dwPlayerID = m_listComment[nIdx].ullGIDA;
        Player p = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(dwPlayerID);
        // With no URL yet, platform info is requested and the name is not set here. Otherwise the
        // known name is set and the head icon is requested through CompositionInfoSys.
        if (string.IsNullOrEmpty(p.url))
        {
            List<ulong> IDs = new List<ulong>();
            IDs.Add(dwPlayerID);
            CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(IDs);
        }
        else
        {
            ctrl.SetName(p.name);
            CGameRoot.GetGameSystem<CompositionInfoSys>().GetCommentHeadIconForUICtrl(dwPlayerID, p.url);
        }
    }

    public void SetCommentName(ulong dwPlayerID, string strName)
    {
        for (int i = 0; i < m_listComment.Count; ++i)
        {
            if (m_listComment[i].ullGIDA == dwPlayerID)
            {
                var item = m_CommentInfinitList.FindItemByDataIdx(i);
                if (item != null)
                {
                    CompositionCommentNodeCtrl ctrl = item.GetComponent<CompositionCommentNodeCtrl>();
                    ctrl.SetName(strName);
                }
            }
        }
    }

    public ulong GetCommentIndex(int nIndex)
    {
        // Maps a position in the sorted list to the comment's own dwIndex, which is also the value
        // shown as the floor minus one.
        return m_listComment[nIndex].dwIndex;
    }

    void Awake()
    {
        // Starts on the info panel with the comment panel hidden, an empty input and every grade
        // badge off, until SetSongGrade picks one.
        m_Spt_Info.gameObject.SetActive(true);
        m_Wgt_Comment.gameObject.SetActive(false);
        m_Inp_Com_Input.value = string.Empty;

        m_Spt_SSS.gameObject.SetActive(false);
        m_Spt_SS.gameObject.SetActive(false);
        m_Spt_S.gameObject.SetActive(false);
        m_Spt_A.gameObject.SetActive(false);
        m_Spt_B.gameObject.SetActive(false);
        m_Spt_C.gameObject.SetActive(false);
        m_Spt_D.gameObject.SetActive(false);
    }
}
