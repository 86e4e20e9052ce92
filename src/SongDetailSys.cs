/*
 * Runs the song detail state for the song currently selected in SelectSongSys. SysEnterCo
 * instantiates the view prefab and adds a SongRank component. When a song is selected, it fills
 * the title, artist and duration, loads the cover, asks CHistoryScoreSys for the high score and
 * sends three server requests: the sing count and the two global ranks. Replies come back through
 * the event map and do nothing once SysLeave has cleared mUICtrl, and rank replies for another
 * song are dropped. The back, start and more buttons switch to other game states.
 */
using UnityEngine;
using System.Collections;
using csproto;

public class SongDetailSys : CGameSystem
{
    public const string cUIPerfabPath = "UI/SongDetail/SongDetail";

    SongDetailController mUICtrl;
    GameObject root;    

    public SongRank songRank;

    /// <summary>
    /// Both rank requests share one reply ID, so one handler serves both and tells them apart by
    /// dwRankType.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[] 
        {
             new SEventData(csprotoMacros.CS_RES_GET_SONG_SING_COUNT, OnNetResponse_GetSongSingCount),//歌曲被演唱次数
             new SEventData(csprotoMacros.CS_RES_GET_GLOB_RANK_NEW, OnNetResponse_GetGlobalRankNew),//排行榜
        };
    }
    public override bool SysEnter()
    {
        return true;

    }
    public override System.Collections.IEnumerator SysEnterCo()
    {
        GameObject prefab = (GameObject)Resources.Load(cUIPerfabPath, typeof(GameObject));

        root = (GameObject)GameObject.Instantiate(prefab);
        mUICtrl = root.GetComponentInChildren<SongDetailController>();

        // Waits one frame after creating the view, so everything below, including the requests,
        // happens on the next frame.
        yield return null;

		songRank = this.gameObject.AddComponent<SongRank> ();

        InitSong();

        //Event  

        //返回
        EventDelegate.Add(mUICtrl.button_Back.onClick, SongDetailController_Button_Back_OnClick);
        //开始
        EventDelegate.Add(mUICtrl.button_Start.onClick, SongDetailController_Button_Start_OnClick);
        //更多
        EventDelegate.Add(mUICtrl.button_More.onClick, SongDetailController_Button_More_OnClick);
    }
    public override void SysLeave()
    {
        // Removes exactly the three handlers added in SysEnterCo.
        EventDelegate.Remove(mUICtrl.button_Back.onClick, SongDetailController_Button_Back_OnClick);
        EventDelegate.Remove(mUICtrl.button_Start.onClick, SongDetailController_Button_Start_OnClick);
        EventDelegate.Remove(mUICtrl.button_More.onClick, SongDetailController_Button_More_OnClick);

        if (mUICtrl != null)
        {
            // Setting mUICtrl to null is what makes pending icon callbacks and net replies return
            // early after leaving.
            mUICtrl.ReleaseTexture();

            mUICtrl = null;

            GameObject.Destroy(root);
        }

        // Frees the icon pool that the cover, rank rows and guide picture were loaded into.
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.SongDetail);
    }

    void InitSong()
    {
        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;

        // With no selected song, the view stays unfilled and no request is sent.
        if (song == null)
        {
            return;
        }

        mUICtrl.label_SongName.text = song.songName;

        mUICtrl.label_Artist.text = song.artist;

        // song.time holds seconds as text, and int.Parse throws if it is not an integer; "245"
        // shows as 4'05.
        mUICtrl.SetTime(int.Parse(song.time));

        //Icon
        CGameSystem.ResourceSys.LoadIcon(EIconPoolType.SongDetail, song.CoverPath, (Texture2D texture) =>
        {
            // The cover may arrive after SysLeave, so the view is checked before the texture is
            // assigned.
            if (texture != null && mUICtrl != null && mUICtrl.texture_Cover != null)
            {
                mUICtrl.texture_Cover.mainTexture = texture;
            }
        });

        //高分
        CGameRoot.GetGameSystem<CHistoryScoreSys>().GetSongHighScore((int)song.id, 1, CHistoryScoreSys_DHistoryScore);

        //演唱次数
        SendRequest_GetSongSingCount(song.id);

        //世界榜和达人榜
        SendRequest_GetGlobalRankNew_Single(song.id);

        SendRequest_GetGlobalRankNew_Leading(song.id);
    }


    void CHistoryScoreSys_DHistoryScore(int id, CSResGetSongHighScore highScore)
    {
        if (mUICtrl == null)
        {
            return;
        }

        if (highScore == null)
        {
            return;
        }

        // A high score above zero shows the score and grade sprite and hides the no-score tip;
        // zero or less does the reverse.
        NGUITools.SetActive(mUICtrl.label_Score.gameObject, highScore.iHighScore > 0);

        NGUITools.SetActive(mUICtrl.sprite_Evaluation.gameObject, highScore.iHighScore > 0);

        NGUITools.SetActive(mUICtrl.label_NoScoreTips.gameObject, highScore.iHighScore <= 0);

        if (highScore.iHighScore > 0)
        {
            mUICtrl.label_Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.GameScore, highScore.iHighScore);

            mUICtrl.sprite_Evaluation.spriteName = Evaluation.Parse(highScore.wGrade).ToString();

            mUICtrl.sprite_Evaluation.MakePixelPerfect();

            // MakePixelPerfect first sizes the sprite to its image, and the sprite is then drawn
            // at 70% of that size.
            mUICtrl.sprite_Evaluation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
    }

    //演唱次数
    public void SendRequest_GetSongSingCount(uint id)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_SONG_SING_COUNT);

        // The unsigned song id is cast to the signed request field.
        body.stGetSongSingCount.iSongResID = (int)id;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(body, csprotoMacros.CS_REQ_GET_SONG_SING_COUNT);
    }
    bool OnNetResponse_GetSongSingCount(IEvent evt)
    {
        if (mUICtrl == null)
        {
            return false;
        }

        CNetSysEvent e = (CNetSysEvent)evt;
        CSResGetSongSingCount info = e.mMsg.stBody.stGetSongSingCount;
        mUICtrl.label_Time.text = info.llSingCount.ToString() + "次";
        return false;
    }
    
    //世界积分
    public void SendRequest_GetGlobalRankNew_Single(uint id)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
        body.stGetGlobalRankNew.dwRankID = id;
        body.stGetGlobalRankNew.dwRankType = 1000000;//1000000   全球个人榜
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(body, csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
    }

    //达人排行
    public void SendRequest_GetGlobalRankNew_Leading(uint id)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
        body.stGetGlobalRankNew.dwRankID = id;
        body.stGetGlobalRankNew.dwRankType = 2000000;//2000000   全球达人榜
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(body, csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
    }
    bool OnNetResponse_GetGlobalRankNew(IEvent evt)
    {
        if (mUICtrl == null)
        {
            return false;
        }

        CNetSysEvent e = (CNetSysEvent)evt;
        CSResGlobalRankNew info = e.mMsg.stBody.stGetGlobalRankNew;        

        if (info.iResult != 0)
        {
            // Frame 0 of the new stack trace is this method, so the warning names
            // OnNetResponse_GetGlobalRankNew.
            Debug.LogWarning("Result error: " + info.iResult + " (" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + ")");
            return false;
        }

        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;

        if (song == null)
        {
            return false;
        }

        if (info.dwRankID != song.id)
        {//数据返回时，玩家已经选择了其他歌曲
            return false;
        }

        if (info.dwRankType == 1000000u)
        {//个人榜

            // The rank text stays "未上榜" unless the player's own id is found in the returned list.
            // Any position counts, so a player at index 7 shows rank 8 even though only five rows
            // are drawn.
            mUICtrl.label_WorldRank.text = "未上榜";

            NGUITools.SetActive(mUICtrl.button_More.gameObject, info.bDataNum > 0);

            NGUITools.SetActive(mUICtrl.label_NoRankTips.gameObject, info.bDataNum <= 0);

            if (info.bDataNum > 0)
            {//有数据
                PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
                //info.bDataNum中保存的是实际获取到的个数
                for (int i = 0; i < info.bDataNum; i++)
                {
                    if (i < 5)
                    {//最多只显示5个
                        // Each name and picture comes from PlayerSys.GetPlayer by account id, and
                        // the score is the entry's ullValue.
                        mUICtrl.AddItem(playerSys.GetPlayer(info.astRankList[i].ullAccGid), info.astRankList[i].ullValue);
                    }

                    if (info.astRankList[i].ullAccGid == playerSys.self.id)
                    {
                        mUICtrl.label_WorldRank.text = (i + 1).ToString();
                    }
                }
                // Only lists with at least one entry are recorded.
                songRank.Record(SongRank.mapWorldScore, info);
            }
        }
        else if (info.dwRankType == 2000000u)
        {//达人榜

            mUICtrl.label_GuideName.text = "暂无";

            // The first entry of the leading list is taken as the guide; with no entries the
            // profile is hidden and the name stays "暂无".
            NGUITools.SetActive(mUICtrl.profile, info.bDataNum > 0);

            if (info.bDataNum > 0)
            {//有数据
                PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
                PlayerPlatformInfo.Instance.Set(EIconPoolType.SongDetail, playerSys.GetPlayer(info.astRankList[0].ullAccGid), mUICtrl.label_GuideName, mUICtrl.texture_GuideProfile, mUICtrl.headCtrl);
                songRank.Record(SongRank.mapGuide, info);
				// The guide song info is fetched for SelectSongSys.lastSelectSongID, not for the
				// id checked above.
				StartCoroutine(songRank.GetGuildSongInfo(CGameRoot.GetGameSystem<SelectSongSys>().lastSelectSongID));
            }
        }
        return false;
    }

    #region 事件响应函数
    //返回
    void SongDetailController_Button_Back_OnClick()
    {
        // Back returns to the state taken from CGameSystem.Footprint.
        CGameRoot.SwitchToState(CGameSystem.Footprint.Return());
    }
    //开始
    void SongDetailController_Button_Start_OnClick()
    {
        // CSelectFriendsSys.mPreState is set to SongDetail before switching, so that state is
        // recorded as the previous one.
        CSelectFriendsSys.mPreState = EStateType.SongDetail;
        CGameRoot.SwitchToState(EStateType.SelectFriends);
    }
    //排行榜
    void SongDetailController_Button_More_OnClick()
    {
        CGameRoot.SwitchToState(EStateType.SongRank);
    }
    #endregion 
}
