/*
 * Builds and rotates the scrolling notice text by mixing friend new-song feeds built from
 * PlayerSys data with the scroll-type system notices from CNoticeDataSys. A friend game-info
 * response rebuilds up to MaxFeedCount feed entries, and a platform-info response rewrites the
 * text of matching entries. GetNextNotice returns one line per call and favours friend feeds,
 * inserting a system notice on every sixth count. ClickNotice starts NewsSys.Show when the current
 * line is a friend feed. SysEnter creates the UI only when at least one source has entries, and
 * SysLeave destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollNoticeSys : CGameSystem
{
    public class NoticeInfo
    {
        public ulong NoticeID;
        public NoticeType noticeType;
        public string NoticeContent = string.Empty;
    }

    private const string strScrollNoticeUI = "UI/ScrollNotice/ScrollNoticeUI";
    ScrollNoticeUICtrl mUICtrl;
    GameObject mNoticeUI;
    /// <summary>
    /// {0} takes the player name and {1} the song name; the bracketed hex tags colour those two
    /// parts.
    /// </summary>
    private const string FeedNotice = "您的好友[D2AA03]{0}[-]发布了新歌[D2AA03]{1}[-]快去听一听！";
    /// <summary>
    /// Rebuilt from scratch by ReGenerateNotice. An entry whose player has no name keeps empty text
    /// until a platform-info response fills it in.
    /// </summary>
    List<NoticeInfo> mNomalNoticeInfoList = new List<NoticeInfo>();
    private int mCurSysNoticeIndex = 0;
    private int mCurNomalNoticeIndex = 0;
    private CNoticeDataSys mNoticeDataSys;
    /// <summary>
    /// Float counter that GetNextNotice increments after each line it returns. Its value modulo 6
    /// decides when a system notice is due, and ClickNotice reads it back.
    /// </summary>
    private float mLastSysTimes = 1;
    private const int MaxFeedCount = 10;

    #region GameSystem

    public enum NoticeType
    {
        ENoticeType_None,
        ENoticeType_Feed,
    }

    public override void SysInitial()
    {
        mNoticeDataSys = CGameRoot.GetGameSystem<CNoticeDataSys>();
        base.SysInitial();
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] {
            new SEventData(csproto.csprotoMacros.CS_RES_GET_FRIEND_GAMEINFO, OnNetResponse_GetFriendGameinfo),
            new SEventData(csproto.csprotoMacros.CS_RES_GET_PLATFORM_INFO, OnNetResponse_GetPlatformInfo),
        };
    }

    bool OnNetResponse_GetFriendGameinfo(IEvent evt)
    {

        List<Player> mFriendList = new List<Player>();
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        for (int i = 0; i < playerSys.friends.Count; i++)
        {

            if (playerSys.friends[i].lastSongResID != 0)
            {
                mFriendList.Add(playerSys.friends[i]);
            }
        }

        //按照最近玩歌时间排序
        mFriendList.Sort((p1, p2) => { return p1.lastSongTime.CompareTo(p2.lastSongTime); });

        ReGenerateNotice(mFriendList);

        return false;
    }

    bool OnNetResponse_GetPlatformInfo(IEvent evt)
    {
        CNetSysEvent accountEvt = evt as CNetSysEvent;
        csproto.CSResGetPlatfromInfo platfromInfo = accountEvt.mMsg.stBody.stGetPlatformInfo;
        if (platfromInfo.iPlayerNum == 0)
        {
            //没有玩家存在
            return false;
        }
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        for (int i = 0; i < platfromInfo.iPlayerNum; ++i)
        {
            //找出id对应的通知;
            ulong id = platfromInfo.astPlayerInfo[i].ullAccountGID; 
            // Find stops at the first entry whose NoticeID equals the returned account id and
            // rewrites that entry's text. If the song is missing, it only logs and leaves the old
            // text in place.
            mNomalNoticeInfoList.Find((info) =>
            {
                if (info.NoticeID == id)
                {
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(id);
                    Song song = Song.GetSong(player.lastSongResID);
                    if (song != null)
                    {
                        info.NoticeContent = string.Format(FeedNotice, player.name, song.songName);
                    } else
                    {
                        Log(ELogLevel.Error, ELogTag.NoticeSys, "ErrorSongId:" + player.lastSongGID.ToString());
                    }
                    return true;
                }
                return false;
            });
        
        }
        return false;
    }

    void ReGenerateNotice(List<Player> FriendList)
    {
        mNomalNoticeInfoList.Clear();

        // Caps the feed at MaxFeedCount, so twelve qualifying friends give ten entries.
        int count = Math.Min(MaxFeedCount, FriendList.Count);
        for (int i = 0; i < count; i++)
        {
            Player player = FriendList[i];
            NoticeInfo notice = new NoticeInfo();

            notice.NoticeID = player.id;

            //暂时都是玩歌类型
            notice.noticeType = NoticeType.ENoticeType_Feed;

            if (!string.IsNullOrEmpty(player.name))
            {
                notice.NoticeContent = string.Format(FeedNotice, player.name
                    , CGameRoot.GetGameSystem<SongSys>().Find(player.lastSongResID).songName);
            }
               
            mNomalNoticeInfoList.Add(notice);
        }

        // Builds the UI only while the system is enabled; otherwise the InitUI call in SysEnter
        // creates it.
        if (mNomalNoticeInfoList.Count > 0 && SysEnabled)
        {
            InitUI();
        }
    }

    void InitUI()
    {
        if (mNoticeUI == null)
        {
            var go = (GameObject)Resources.Load(strScrollNoticeUI);
            mNoticeUI = UnityEngine.Object.Instantiate(go) as GameObject;
            mUICtrl = mNoticeUI.GetComponent<ScrollNoticeUICtrl>();
        }
    }

    public override bool SysEnter()
    {
        List<CNoticeDataSys.SysNoticeInfo> sysNoticeList = mNoticeDataSys.GetNoticeList(CNoticeDataSys.cScrollNoticeSceneID);
        // Returning false keeps the system from entering when neither friend feeds nor scroll
        // system notices exist.
        if (mNomalNoticeInfoList.Count == 0)
        {
            if (sysNoticeList == null || sysNoticeList.Count == 0)
            {
                //两类消息都没有则不进入系统
                return false;
            }
        }

        //初始化界面
        InitUI();

        return base.SysEnter();
    }

    public override void SysLeave()
    {
        if (mNoticeUI != null)
        {
            UnityEngine.Object.Destroy(mNoticeUI);
        }
        mNoticeUI = null;
        base.SysLeave();
    }


    #endregion

    string GetNextSysNotice()
    {
        List<CNoticeDataSys.SysNoticeInfo> sysNoticeList = CNoticeDataSys.Instance.GetNoticeList(CNoticeDataSys.cScrollNoticeSceneID);
        // Wraps to the first entry when the index runs past the list, which shrinks when
        // CNoticeDataSys prunes expired notices.
        if (mCurSysNoticeIndex >= sysNoticeList.Count)
        {
            mCurSysNoticeIndex = 0;
        }
        return sysNoticeList[mCurSysNoticeIndex++].mNoticeContent;
    }

    string GetNextFriendNotice()
    {
        // The post-increment below leaves the index one past the entry just returned; ClickNotice
        // reads index - 1 to find that entry.
        if (mCurNomalNoticeIndex >= mNomalNoticeInfoList.Count || mCurNomalNoticeIndex >= MaxFeedCount)
        {
            mCurNomalNoticeIndex = 0;
        }
        return mNomalNoticeInfoList[mCurNomalNoticeIndex++].NoticeContent;
    }

    public string GetNextNotice()
    {
        string result = string.Empty;

        //每6次显示一次系统公告，其余显示好友的
        List<CNoticeDataSys.SysNoticeInfo> sysNoticeList = mNoticeDataSys.GetNoticeList(CNoticeDataSys.cScrollNoticeSceneID);
        // Trace with both lists filled: counter values 1 to 5 show friend feeds, 6 shows a system
        // notice, and the counter then becomes 7. If the system list is empty at 6, a friend feed
        // is shown and the next chance is at 12.
        if (((mLastSysTimes % 6 == 0) || mNomalNoticeInfoList.Count == 0) && sysNoticeList != null && sysNoticeList.Count > 0)
        {
            result = GetNextSysNotice();
            mLastSysTimes++;
        }
        else if (mNomalNoticeInfoList.Count > 0)
        {
            result = GetNextFriendNotice();
            mLastSysTimes++;
        }
        return result;
    }

    public void ClickNotice()
    {
        if (mNomalNoticeInfoList.Count == 0)
        { 
            return;
        }

        List<CNoticeDataSys.SysNoticeInfo> sysNoticeList = mNoticeDataSys.GetNoticeList(CNoticeDataSys.cScrollNoticeSceneID);
        // After a system notice shown at count 6, the counter is 7, and (7 - 1) % 6 == 0 makes the
        // click treat the current line as a system notice.
        if ((sysNoticeList != null && sysNoticeList.Count > 0) && ((mLastSysTimes - 1) % 6 == 0))
        {
            //如果当前显示的是系统告示则忽略
            return;
        }
        if (mCurNomalNoticeIndex > 0 && mCurNomalNoticeIndex <= mNomalNoticeInfoList.Count)
        {
            NoticeInfo info = mNomalNoticeInfoList[mCurNomalNoticeIndex - 1];
            if (info != null)
            { 
                StartCoroutine(CGameRoot.GetGameSystem<NewsSys>().Show());
            }
        }
    }
}
