/*
 * Handles the end of a rhythm floor. CRhythmSumNet sends the run's result to the server and stores
 * the reply, then switches to the RhythmSummarize state. CRhythmSum builds the summary screen from
 * that stored reply and from the local gaming core's counts. Because of this, the reply must
 * already be in CRhythmSumNet when CRhythmSum.SysEnter runs. Icons load asynchronously, and every
 * callback checks that the UI still exists, since SysLastLeave may already have destroyed it.
 */
using System;
using UnityEngine;
using csproto;


public class CRhythmSum : CGameSystem
{
    public const string cUIPerfabPath = "UI/Summarize/Summarize";     //路径

    //界面生成
    CSummarizeUICtrl mUICtrl;
    Song mSongInfo;

    public override bool SysEnter()
    {
        // 调用资源管理器单例加载资源
        //加载游戏对象
        GameObject sumGameObject = (GameObject)Resources.Load(cUIPerfabPath, typeof(GameObject));
        // The instance is kept across scene loads with DontDestroyOnLoad, so it only goes away
        // when SysLastLeave destroys it.
        GameObject sumObject = (GameObject)GameObject.Instantiate(sumGameObject);
        GameObject.DontDestroyOnLoad(sumObject);
        CRhythmSumNet rhySumNet = CGameRoot.GetGameSystem<CRhythmSumNet>();
        // This reads the reply that CRhythmSumNet stored in its response callback.
        var resFinishData = rhySumNet.NetFinishData;
        
        //加载界面ctrl    
        //界面设置
        mUICtrl = sumObject.GetComponent<CSummarizeUICtrl>();
        // A nonzero bIsPass means the floor was passed.
        mUICtrl.SetIsRhythmSum(resFinishData.bIsPass != 0);

        CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        CRhythmGamingCore rhyGaming = CGameRoot.GetGameSystem<CRhythmGamingCore>();   //节奏流游戏逻辑
        mSongInfo = trackDataLoader.Song;
        if (mSongInfo != null)
        {
            ResourceSys.LoadIcon(EIconPoolType.Summarize, mSongInfo.CoverPath, delegate(Texture2D tex) 
            {
                // The texture can arrive after SysLastLeave has nulled mUICtrl, which is why the
                // controller is checked again here.
                if (mUICtrl != null && tex != null && mUICtrl.gameObject != null)
                {
                    mUICtrl.SongIcon = tex;
                }
            });
            mUICtrl.SongName = mSongInfo.songName;
            mUICtrl.Artist = mSongInfo.artist;
            mUICtrl.SongInfo = mSongInfo.bpm.ToString();
        }

        //设置事件
        EventDelegate.Set(mUICtrl.Button_Back.onClick, delegate()              
        {                                                                                                                                                                                                                    
            CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
        });
        mUICtrl.Sprite_BtnNextFloor_Listener.onClick = delegate(GameObject click)
        {
            CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
        };
        mUICtrl.Sprite_BtnRhyReplay_Listener.onClick = delegate(GameObject click)
        {
            CPlayStartNet gameStartNet = CGameRoot.GetGameSystem<CPlayStartNet>();
            // On a failed restart the screen falls back to floor start; on success nothing further
            // happens here.
            gameStartNet.RhythmRestart(delegate(bool success)
            {
                if (!success)
                {
                    CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
                }
            });
        };

        //显示
        mUICtrl.Amazing = rhyGaming.GetHitResultCnt(ERhyHitResult.Amazing);
        mUICtrl.Perfect = rhyGaming.GetHitResultCnt(ERhyHitResult.Prefect);
        mUICtrl.Great = rhyGaming.GetHitResultCnt(ERhyHitResult.Great);
        mUICtrl.Miss = rhyGaming.GetHitResultCnt(ERhyHitResult.Miss);
        mUICtrl.MaxCombo = rhyGaming.MaxCombo;

        // The total is the server's skill plus charm score. The charm line itself shows the local
        // friends' love addition rather than iCharmScore.
        mUICtrl.SetScore(resFinishData.iSkillScore + resFinishData.iCharmScore);
        mUICtrl.SetSkillScore(resFinishData.iSkillScore);
        CSelectFriendsSys friendsSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();
        mUICtrl.SetCharmScore(friendsSys.GetLoveAddition());
        // GetEvalByServerGrade throws for any grade code it does not list.
        mUICtrl.SetEval(CRhythmSumNet.GetEvalByServerGrade(resFinishData.wGrade));
        
        //1706在服务器加金币经验值的同时，推送奖励给客户端
        mUICtrl.SetReward(resFinishData.iRewardGold, resFinishData.iRewardExp);
        
        CPlayStartNet gameStart = CGameRoot.GetGameSystem<CPlayStartNet>();
        // A new record is shown only when the total is strictly higher than the stored history
        // score; a tie is not a record.
        if (resFinishData.iCharmScore + resFinishData.iSkillScore > gameStart.RhythmCurHistoryScore)
        {
            mUICtrl.SetNewRecord(true);
        }
        else
        {
            mUICtrl.SetNewRecord(false);
        }
        CRhythmFloorSys floorSys = CGameRoot.GetGameSystem<CRhythmFloorSys>();
        mUICtrl.SetFloorInfo(resFinishData.bIsPass != 0, floorSys.GetCurCondiStr());
        mUICtrl.FloorNum = floorSys.CurPlayingFloorId;
        
        CSelectFriendsSys selectFriendSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        ulong[] friends = selectFriendSys.GetCurSelectFriends();
        // All three slots are cleared first. Slot 0 is the local player, and friends fill slots
        // from 1.
        mUICtrl.SetPlayer(0, null, string.Empty);
        mUICtrl.SetPlayer(1, null, string.Empty);
        mUICtrl.SetPlayer(2, null, string.Empty);
        for (int i = 0; i < friends.Length; i ++ )
        {
            Player player = playerSys.GetPlayer(friends[i]);
            if(player != null)
            {
                string name = player.name;
                // Copies are taken inside the loop because a for-loop variable is shared by all
                // closures, so each callback needs its own slot and name.
                int idx = i + 1;
                ResourceSys.LoadHeadIcon(EIconPoolType.Summarize, player.id, player.url, delegate(Texture2D tex)
                {
                    if (tex != null && mUICtrl != null && mUICtrl.gameObject != null)
                    {
                        mUICtrl.SetPlayer(idx, tex, name);
                    }
                });
            }
        }
        ResourceSys.LoadHeadIcon(EIconPoolType.Summarize, CGameSystem.GetSelfID(), CGameSystem.GetSelfIconUrl(), delegate(Texture2D tex)
        {
            if (tex != null && mUICtrl != null && mUICtrl.gameObject != null)
            {
                mUICtrl.SetPlayer(0, tex, CGameSystem.GetSelfName());
            }
        });

        return true;
    }

    public override void SysLeave()
    {
        // Only asks the UI to leave here; the texture, object and icon pool are released in
        // SysLastLeave.
        mUICtrl.Leave();
    }

    public override void SysLastLeave()
    {
        mUICtrl.ReleaseTexture();
        GameObject.Destroy(mUICtrl.gameObject);
        // Nulling the field makes any pending icon callbacks skip their update.
        mUICtrl = null;
        ResourceSys.UnLoadIconPool(EIconPoolType.Summarize);

        Resources.UnloadUnusedAssets();
    }
}

//响应cs协议返回的
public class CRhythmSumNet : CGameSystem
{
    /// <summary>
    /// Stays unset until a successful reply arrives, and is overwritten on each later reply.
    /// </summary>
    private csproto.CSResFinishRhythmFloor mNetFinishData;

    public csproto.CSResFinishRhythmFloor NetFinishData
    {
        get { return mNetFinishData; }
    }

    public override bool SysEnter()
    {
        CRhythmGamingCore rhythmGaming = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        CRhythmFloorSys floorSys = CGameRoot.GetGameSystem<CRhythmFloorSys>();
        //发送Record
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_FINISH_RHYTHM_FLOOR);

		// The counts are narrowed to ushort, so values above 65535 wrap around.
		reqBody.stFinishRhythmFloor.wGrade = GetServerGradeByEval(rhythmGaming.Eval);
        reqBody.stFinishRhythmFloor.wFloorID = (ushort)floorSys.CurPlayingFloorId;
        reqBody.stFinishRhythmFloor.iSkillScore = (int)rhythmGaming.Score;                
        reqBody.stFinishRhythmFloor.wAmazing = (ushort)rhythmGaming.GetHitResultCnt(ERhyHitResult.Amazing);        
        reqBody.stFinishRhythmFloor.wPerfect = (ushort)rhythmGaming.GetHitResultCnt(ERhyHitResult.Prefect);        
        reqBody.stFinishRhythmFloor.wGreat = (ushort)rhythmGaming.GetHitResultCnt(ERhyHitResult.Great);        
        reqBody.stFinishRhythmFloor.wMiss = (ushort)rhythmGaming.GetHitResultCnt(ERhyHitResult.Miss);        
        reqBody.stFinishRhythmFloor.wLeftHP = (ushort)rhythmGaming.HP;        
        reqBody.stFinishRhythmFloor.wMaxCombo = (ushort)rhythmGaming.MaxCombo;        
		// GetSubmitNoteData fills the request's szNoteData buffer, and its return value becomes
		// the recorded data length.
		reqBody.stFinishRhythmFloor.stNoteData.wDataLen = (ushort)rhythmGaming.GetSubmitNoteData(reqBody.stFinishRhythmFloor.stNoteData.szNoteData);

        CRhythmLog rhyLog = CGameRoot.GetGameSystem<CRhythmLog>();
        if (rhyLog != null)
        {
            rhyLog.EndRhythm(reqBody);
        }


        // The state switch and history update happen only inside this callback; when the send
        // fails, nothing here runs.
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_FINISH_RHYTHM_FLOOR, reqBody, csprotoMacros.CS_RES_FINISH_RHYTHM_FLOOR, delegate(bool success, CNetSysEvent netEvt)
        {
            if(success)
            {
                mNetFinishData = netEvt.mMsg.stBody.stFinishRhythmFloor;
                // When RemindNetResult returns true the handler stops, with no state switch and no
                // history update.
                if (RemindNetResult(mNetFinishData.iResult))
                {
                    return;
                }
                //有可能发箱子了。
                if (mNetFinishData.bChestType != 0)        //需要发箱子
                {
                    //裁剪数据
                    CRewardBoxSys rewardBoxSys = CGameRoot.GetGameSystem<CRewardBoxSys>();
                    string prequel = string.Format("第{0}关", floorSys.CurPlayingFloorId);
                    rewardBoxSys.SetReward(EStateType.None, mNetFinishData.bChestType, mNetFinishData.iChestId, mNetFinishData.iChestCount, prequel);
                    //切换状态,进入结算界面16年22号修改打开箱子固定再总结算界面了
                    CSummarizeUICtrl.mShowReward = true;
                    CGameRoot.SwitchToState(EStateType.RhythmSummarize);
                }
                else                                        //不需要发箱子
                {
                    CGameRoot.SwitchToState(EStateType.RhythmSummarize);
                }
                  
                //节奏流历史充入    
                ResTable.ResRhythmFloorInfo rhythmData = RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(CRecordMgrSys.cIdxRhythmFloor, mNetFinishData.wFloorID);
                if (rhythmData != null)
                {
                    int songID = rhythmData.iSongID;
                    CHistoryScoreSys historyScoreSys = CGameRoot.GetGameSystem<CHistoryScoreSys>();
                    historyScoreSys.FloorUpdateScore(songID, mNetFinishData.iCharmScore + mNetFinishData.iSkillScore, mNetFinishData.wGrade);
                }
            }           
        });
        // SysEnter returns false here, and the real result arrives later through the network
        // callback.
        return false;
    }

    /// <summary>
    /// This is the inverse of GetServerGradeByEval, e.g. 35000 maps to S and S back to 35000. Codes
    /// not listed throw a plain Exception.
    /// </summary>
    public static ERhythmEvalType GetEvalByServerGrade(int grade)
    {
        switch (grade)
        {
            case 34000:
                {
                    return ERhythmEvalType.A;
                }
            case 33000:
                {
                    return ERhythmEvalType.B;
                }
            case 32000:
                {
                    return ERhythmEvalType.C;
                }
            case 31000:
                {
                    return ERhythmEvalType.D;
                }
            case 35000:
                {
                    return ERhythmEvalType.S;
                }
            case 36000:
                {
                    return ERhythmEvalType.SS;
                }
            case 37000:
                {
                    return ERhythmEvalType.SSS;
                }
            default:
                {
                    throw new Exception();
                }
        }
    }

    /// <summary>
    /// Each evaluation has exactly one server code, and the two switches must be kept in step. An
    /// unlisted value throws.
    /// </summary>
    public static UInt16 GetServerGradeByEval(ERhythmEvalType evalType)
    {
        switch (evalType)
        {
            case ERhythmEvalType.A:
                {
                    return 34000;
                }
            case ERhythmEvalType.B:
                {
                    return 33000;
                }
            case ERhythmEvalType.C:
                {
                    return 32000;
                }
            case ERhythmEvalType.D:
                {
                    return 31000;
                }
            case ERhythmEvalType.S:
                {
                    return 35000;
                }
            case ERhythmEvalType.SS:
                {
                    return 36000;
                }
            case ERhythmEvalType.SSS:
                {
                    return 37000;
                }
            default:
                {
                    throw new Exception();
                }
        }
    }
}
