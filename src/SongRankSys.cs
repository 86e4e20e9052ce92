/*
 * Runs the per-song rank screen. On entry it instantiates the screen prefab and hooks the back
 * button, the world and friend tabs and the row clicks, then one frame later shows the selected
 * song's name and asks for its high score. Turning a tab on sends a world or friend rank request
 * while that list is still empty. Each reply is checked against the current song, recorded into
 * SongRank and turned into rows, the local player's rank and a ShowOnePlayer focus on the first
 * entry. Leaving unhooks every handler and destroys the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;
using System.Diagnostics;
using System.Reflection;

public class SongRankSys : CGameSystem
{
    public const string cUIPerfabPath = "UI/SongRank/SongRank";

    /// <summary>
    /// Null while the screen is not shown; every reply handler checks it, so replies that arrive
    /// after leaving are dropped.
    /// </summary>
    SongRankController              mUICtrl;
    GameObject                      root;
    ShowOnePlayer m_ShowOnePlayer;


    public override SEventData[] 	GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData( csprotoMacros.CS_RES_GET_GLOB_RANK_NEW, 	OnNetResponse_GetGlobalRankNew  ),
            new SEventData( csprotoMacros.CS_RES_GET_FRIEND_SONGSCORE, 	OnNetResponse_GetFriendSongScore),
        };
    }


    /// <summary>
    /// Adds ShowOnePlayer only when none is held; after SysLeave destroys it, Unity's overloaded
    /// null check makes the field compare equal to null, so the next entry adds a fresh one.
    /// </summary>
    public override  bool		SysEnter(){
        if(m_ShowOnePlayer == null)
        {
            m_ShowOnePlayer = gameObject.AddComponent<ShowOnePlayer>();
        }
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = GameObject.Instantiate(prefab) as GameObject;
        mUICtrl = root.GetComponentInChildren<SongRankController>();
        // Event Delegate
        mUICtrl.listController_Friend.item_OnClick += SongRankListController_Item_OnClick;
        mUICtrl.listController_World.item_OnClick += SongRankListController_Item_OnClick;
        EventDelegate.Add (mUICtrl.button_Back.onClick, SongRankController_Button_Back_OnClick);
        EventDelegate.Add (mUICtrl.toggle_Friend.onChange, SongRankController_Toggle_Friend_OnChange);
        EventDelegate.Add (mUICtrl.toggle_World.onChange, SongRankController_Toggle_World_OnChange);
        // Waits one frame before InitSong fills the labels.
        yield return null;
        InitSong();
    }

    /// <summary>
    /// Removes the same handlers SysEnterCo added, nulls mUICtrl so later replies return early,
    /// destroys the screen and unloads the song detail icon pool.
    /// </summary>
    public override void       SysLeave()
    {
        if( mUICtrl != null )
        {
            mUICtrl.listController_Friend.item_OnClick -= SongRankListController_Item_OnClick;
            mUICtrl.listController_World.item_OnClick -= SongRankListController_Item_OnClick;
            EventDelegate.Remove (mUICtrl.button_Back.onClick, SongRankController_Button_Back_OnClick);
            EventDelegate.Remove (mUICtrl.toggle_Friend.onChange, SongRankController_Toggle_Friend_OnChange);
            EventDelegate.Remove (mUICtrl.toggle_World.onChange, SongRankController_Toggle_World_OnChange);
            mUICtrl.ReleaseTexture();
            mUICtrl = null;
            GameObject.Destroy(root);
        }
        if(m_ShowOnePlayer != null)
        {
            MonoBehaviour.DestroyImmediate(m_ShowOnePlayer);
        }
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.SongDetail);
    }

    /// <summary>
    /// Does nothing when no song is selected; otherwise the high-score reply arrives through
    /// CHistoryScoreSys_DHistoryScore.
    /// </summary>
    void InitSong(){
        Song song = CGameRoot.GetGameSystem<SelectSongSys >().CurrentSelectSong;
        if( song == null )
        {
            return;
        }

        mUICtrl.label_SongName.text = song.songName;

        CGameRoot.GetGameSystem<CHistoryScoreSys >().GetSongHighScore( (int)song.id, 1 , CHistoryScoreSys_DHistoryScore);
    }
    /// <summary>
    /// Leaves the score label as the prefab set it when the screen has closed, the reply is null or
    /// the score is zero or negative.
    /// </summary>
    void CHistoryScoreSys_DHistoryScore(int id ,CSResGetSongHighScore highScore){
        if( mUICtrl == null )
        {
            return;
        }
        if(highScore == null){
            return;
        }
        if( highScore.iHighScore<=0 )
        {
            return;
        }
        mUICtrl.label_Score.text = highScore.iHighScore.ToString() ;
    }

    #region Global Rank New
    /// <summary>
    /// Sends the world rank request for a song id; the type value set here is the only one
    /// OnNetResponse_GetGlobalRankNew accepts.
    /// </summary>
    public void SendRequest_GetGlobalRankNew(uint id){
        CSMsgReqBody sendMsg = new CSMsgReqBody();
        sendMsg.construct(csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);

        sendMsg.stGetGlobalRankNew.dwRankID = id;
        sendMsg.stGetGlobalRankNew.dwRankType = 1000000;

        CGameRoot.GetGameSystem<CNetSys>().SendMsg(sendMsg, csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
    }
    // 13015 Get_Global_Rank_New
    bool OnNetResponse_GetGlobalRankNew(IEvent evt){
        if( mUICtrl == null )
        {
            return false;
        }

        CNetSysEvent mSysEvent = (CNetSysEvent)evt;
        
        csproto.CSResGlobalRankNew mSSAPI_GlobalRankNew = mSysEvent.mMsg.stBody.stGetGlobalRankNew;
        
        // Check Result
        if (mSSAPI_GlobalRankNew.iResult != 0)
        {
            UnityEngine.Debug.LogWarning("Result error: " + mSSAPI_GlobalRankNew.iResult.ToString() + " (" + new StackTrace().GetFrame(0).GetMethod().Name + ")");
            return false;
        }
        
        // Replies for a song other than the one now selected are ignored.
        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        if (song == null)
        {
            return false;
        }
        if (mSSAPI_GlobalRankNew.dwRankID != song.id)
        {
            return false;
        }

        // No data
        if (mSSAPI_GlobalRankNew.bDataNum <= 0)
        {
            UnityEngine.Debug.LogWarning("No data (" + new StackTrace().GetFrame(0).GetMethod().Name + ")");
            return false;
        }
        
        if (mSSAPI_GlobalRankNew.dwRankType != 1000000)
        {
            return false;
        }
        // Label rank
        mUICtrl.label_Rank.text = "未上榜";

        // The rank label has just been reset to its not-ranked text and is overwritten below only
        // if the local player is in the list. The rows are read back from SongRank.mapWorldScore
        // under this rank id after Record is given the reply.
        CGameRoot.GetGameSystem<SongDetailSys>().songRank.Record(SongRank.mapWorldScore, mSSAPI_GlobalRankNew);
        // Profile
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        // Updates the cached Player for every returned entry; gender 1 maps to male and any other
        // value to female.
        for (int j = 0; j < mSSAPI_GlobalRankNew.bDataNum; j++)
        {
            // Set Player info
            Player player = playerSys.GetPlayer(mSSAPI_GlobalRankNew.astRankList[j].ullAccGid);
            player.level = (TssSdtInt)(int)mSSAPI_GlobalRankNew.astRankList[j].wLevel;
            player.VIP = mSSAPI_GlobalRankNew.astRankList[j].wVipLevel;
            player.sex = mSSAPI_GlobalRankNew.astRankList[j].chGender == 1 ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;
        }
        // Add items to list
        List<SongRank.PlayerData> music = SongRank.mapWorldScore[mSSAPI_GlobalRankNew.dwRankID];
        // Row order follows the recorded list, so index j shows as rank j + 1; for example, the
        // local player at index 4 gets the label 5.
        for (int j = 0; j < music.Count; j++)
        {
            if (music[j].id == playerSys.self.id)
            {
                mUICtrl.label_Rank.text = (j + 1).ToString();
            }
            mUICtrl.listController_World.AddItem(playerSys.GetPlayer(music[j].id), (int)music[j].score, music[j].id == playerSys.self.id);
        }
        StartCoroutine(UIListAssist.ResetPosition(mUICtrl.listController_World.scrollView));
        // Point At
        if (music.Count > 0 && m_ShowOnePlayer)
        {
            // Unity's bool check on m_ShowOnePlayer skips this once the component is destroyed;
            // the first recorded entry is focused.
            m_ShowOnePlayer.ShowPlayer(music[0].id);
        }
        // Returns false on every path, like each earlier exit.
        return false;
    }
    #endregion
    
    #region Friend Song Score
    /// <summary>
    /// Sends the friend score request for game type 1, the only type the friend reply handler
    /// accepts.
    /// </summary>
    public void SendRequest_GetFriendSongScore(uint id){
        CSMsgReqBody sendMsg = new CSMsgReqBody();
        sendMsg.construct(csprotoMacros.CS_REQ_GET_FRIEND_SONGSCORE);
        
        sendMsg.stGetFriendSongScore.iGameType = 1;
        sendMsg.stGetFriendSongScore.iSongResID = (int)id;
        
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(sendMsg, csprotoMacros.CS_REQ_GET_FRIEND_SONGSCORE);
    }
    bool OnNetResponse_GetFriendSongScore(IEvent evt){
        if( mUICtrl == null )
        {
            return false;
        }
        
        CNetSysEvent mSysEvent = (CNetSysEvent)evt;
        CSResGetFriendSongScore score = mSysEvent.mMsg.stBody.stGetFriendSongScore;
        
        // Check Result
        if (score.dwResult != 0)
        {
            UnityEngine.Debug.LogWarning("Result error: " + score.dwResult.ToString() + " (" + new StackTrace().GetFrame(0).GetMethod().Name + ")");
            return false;
        }
        
        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        if (song == null)
        {
            return false;
        }
        if (score.iSongResID != song.id)
        {
            return false;
        }
        // No data
        if (score.wCount <= 0)
        {
            return false;
        }
        if (score.iGameType != 1)
        {
            return false;
        }
        
        // Rows come from SongRank.mapFriendScore under the song id after Record is given the
        // reply; unlike the world handler, this one leaves the rank label unchanged.
        CGameRoot.GetGameSystem<SongDetailSys>().songRank.Record(score);
        // Add items to list
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        // pid keeps the first player's id in iteration order; it stays 0 for an empty list, which
        // skips the focus step.
        ulong pid = 0;
        foreach (SongRank.PlayerData p in SongRank.mapFriendScore[(uint)score.iSongResID])
        {
            if (pid == 0)
            {
                pid = p.id;
            }
            mUICtrl.listController_Friend.AddItem(playerSys.GetPlayer(p.id), (int)p.score, p.id == playerSys.self.id);
        }
        StartCoroutine(UIListAssist.ResetPosition(mUICtrl.listController_Friend.scrollView));
        // Point At
        if (pid > 0 && m_ShowOnePlayer)
        {
            m_ShowOnePlayer.ShowPlayer(pid);
        }
        return false;
    }
    #endregion
    
    #region On UI Event
    void SongRankController_Button_Back_OnClick() {
        CGameRoot.SwitchToState(EStateType.SongDetail);
    }
    void SongRankController_Toggle_World_OnChange () {
        // UIToggle.current is the toggle raising onChange, which also fires when it turns off;
        // only turning on acts, and a list that already has rows is not requested again.
        if (!UIToggle.current.value) {
            return;
        }
        if (mUICtrl.listController_World.ItemCount > 0) {
            return;
        }
        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        if (song == null) {
            return;
        }
        SendRequest_GetGlobalRankNew(song.id);
    }
    void SongRankController_Toggle_Friend_OnChange () {
        // Same guard as the world tab: act only on turning on, and only while the friend list is
        // empty.
        if (!UIToggle.current.value) {
            return;
        }
        if (mUICtrl.listController_Friend.ItemCount > 0) {
            return;
        }
        Song song = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        if (song == null) {
            return;
        }
        SendRequest_GetFriendSongScore(song.id);
    }
    void SongRankListController_Item_OnClick (SongRankItemController controller) {
        // Point At
        if (m_ShowOnePlayer && controller.id > 0) {
            m_ShowOnePlayer.ShowPlayer (controller.id);
        }
    }
    #endregion
}
