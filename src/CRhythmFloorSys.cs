/*
 * Drives the floor-climbing screen. On entry it asks the server which floor the player has
 * reached, builds a recycled horizontal scroll list of floors from table 9, and fills each list
 * object as it comes into view. Clicking the current floor or an earlier one stores it in
 * mCurPlayingFloorId and opens friend selection. The skip button runs a coroutine that quotes a
 * diamond cost, waits for confirmation, asks the server to pass the floor and refreshes the list.
 * The string helpers turn a floor's pass condition into display text; the trace variant prefixes
 * one of three tags chosen from live results in the rhythm core.
 */
using System.Collections.Generic;


//铺机关系统
public class CRhythmFloorSys : CGameSystem
{
#region inner
    public int CurPlayingFloorId { get { return mCurPlayingFloorId; } }

    /// <summary>
    /// Floor the player is now on. It comes from the server in SysEnterCo and again after a
    /// successful skip. Items above it are locked, and the list stops one past it.
    /// </summary>
    private int mCurFloorId;

    /// <summary>
    /// Floor picked to play, set by the challenge button or by clicking an earlier floor; the
    /// condition text getters read it.
    /// </summary>
    private int mCurPlayingFloorId;
    private CRhythmFloorUICtrl mUICtrl;
    /// <summary>
    /// Row count of table 9, set in SysEnterCo; PassFloorCo refuses to skip once mCurFloorId
    /// reaches it.
    /// </summary>
    private int mMaxFloorId;
    string cUIPrefabPath = "UI/RhythmFloor/RhythmFloor";

    #endregion

    public override bool SysEnter()
    {
        CGameRoot.GetGameSystem<CSelectSongSys>().SetSelectMode(SelectMode.RhythmMode);
        // The back handler added here is removed in SysLeave; both name the same method, so the
        // removal matches.
        EventDelegate.Add(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, BackOnClick);
        return true;
    }

    public override System.Collections.IEnumerator SysEnterCo()
    {
        //新打开铺机界面是获取用户铺机关系
        csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_GET_RHYTHM_FLOOR_INFO);
        msg.stGetRhythmFloorInfo.bType = 0;
        CNetSysEvent netEvt = null;
        bool sendFinish = false;

        //如果目前没有收到回复则死等
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_GET_RHYTHM_FLOOR_INFO, msg, csproto.csprotoMacros.CS_RES_GET_RHYTHM_FLOOR_INFO, delegate(bool success, CNetSysEvent netEvt1)
        {
            // The callback only records the event. The loop below polls sendFinish every frame, so
            // the wait has no timeout.
            sendFinish = true;
            netEvt = netEvt1;
        }
        );

        while (!sendFinish)
        {
            yield return null;
        }

        if (netEvt == null)
        {
            // With no reply event the coroutine stops and no list is built.
            yield break;
        }

        csproto.CSResGetRhythmFloorInfo floorInfo = netEvt.mMsg.stBody.stGetRhythmFloorInfo;
        // When RemindNetResult returns true the coroutine stops before any UI is built.
        if (CGameSystem.RemindNetResult(floorInfo.iResult))
        {
            yield break;
        }
        mCurFloorId = floorInfo.iNowFloorID;
        // The UI object is created once and kept until SysLeave destroys it.
        if (mUICtrl == null)
        {
            UnityEngine.GameObject prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load(cUIPrefabPath);
            UnityEngine.GameObject uiObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
            mUICtrl = uiObj.GetComponent<CRhythmFloorUICtrl>();
        }

        RecordTable<ResTable.ResRhythmFloorInfo> table = CGameSystem.RecordSys.LoadTable<ResTable.ResRhythmFloorInfo>(9);
        mMaxFloorId = table.Count;

        mUICtrl.ScrollView.mOnItemUpdate = OnItemUpdate;
        // The list holds one item per floor up to the current one plus one locked item after it,
        // capped at table rows plus one. With 20 rows and current floor 5, min(21, 6) = 6 items
        // for floors 1 to 6. With current floor 25, min(21, 26) = 21.
        int maxItemCnt = UnityEngine.Mathf.Min(table.Count + 1, mCurFloorId+1);
        //进行scrollviewinit
        mUICtrl.ScrollView.Init(maxItemCnt);
        //监听演唱成功按钮
        mUICtrl.Sprite_BtnPassFloor_Listener.onClick = OnPassFloor;
        // The skip dialog starts hidden. The real index is the floor id minus 1, so centring index
        // mCurFloorId - 1 centres the current floor.
        mUICtrl.ShowPassNotify(false);
        //每次进来都滚动到玩家正要玩的那个
        mUICtrl.ScrollView.SetItemToMid(mCurFloorId - 1);
        // The drag check is attached after centring, and the light is set once here so a highlight
        // shows before any drag.
        mUICtrl.ScrollView.mCheckDragVaild = CheckDragVaild;
        UpdateFrameLight(mUICtrl.ScrollView);
    }

    //不允许把第一个往右拉
    private float CheckDragVaild(float deltaX, HoriScrollViewUICtrl uiCtrl,out bool ajust)
    {
        // Runs on each drag step with the proposed horizontal move and returns the move to apply.
        // The frame light is updated from positions before this step. ajust stays true unless the
        // move is clamped.
        UpdateFrameLight(uiCtrl);
        ajust = true;
        if (deltaX > 0)
        {
            // Objects are recycled, so the object found for real index 0 is checked to still show
            // index 0 before its position is used.
            int firstItem = uiCtrl.GetObjIdxByRealIdx(0);
            //第一项
            if (uiCtrl.GetRealIdxByObjIdx(firstItem) == 0)
            {
                // Dragging right may not push the first floor past x = 0. At x = -30 with deltaX =
                // 50 the sum is 20, so 30 is returned and the item stops exactly at 0.
                if (uiCtrl.mScorllObjs[firstItem].transform.localPosition.x + deltaX > 0)
                {
                    ajust = false;
                    return -uiCtrl.mScorllObjs[firstItem].transform.localPosition.x;
                }
            }
        }
        else
        {
            //最大关卡
            int selectedItem = mCurFloorId - 1;
            // Dragging left is limited the same way by the current floor's item, which may not
            // move left of x = 0, so the locked items past it can't be centred.
            int curItem = uiCtrl.GetObjIdxByRealIdx(selectedItem);
            if (uiCtrl.GetRealIdxByObjIdx(curItem) == (mCurFloorId - 1))
            {
                if (uiCtrl.mScorllObjs[curItem].transform.localPosition.x + deltaX < 0)
                {
                    ajust = false;
                    return -uiCtrl.mScorllObjs[curItem].transform.localPosition.x;
                }
            }
        }
        return deltaX;
    }

    private static void UpdateFrameLight(HoriScrollViewUICtrl uiCtrl)
    {
        // Highlights the object nearest the centre: the smallest absolute x wins, a tie keeps the
        // earlier index, and every other object's light is switched off.
        float minAbsX = float.MaxValue;
        int minIdx = 0;

        for (int i = 0; i < uiCtrl.mScorllObjs.Length; i++)
        {
            float curAbs = UnityEngine.Mathf.Abs(uiCtrl.mScorllObjs[i].transform.localPosition.x);
            if (curAbs < minAbsX)
            {
                minAbsX = curAbs;
                minIdx = i;
            }
        }

        for (int i = 0; i < uiCtrl.mScorllObjs.Length; i++)
        {
            if (i == minIdx)
            {
                uiCtrl.mScorllObjs[i].GetComponent<CRhyFloorSongItemUICtrl>().Sprite_FrameLight.gameObject.SetActive(true);
            }
            else
            {
                uiCtrl.mScorllObjs[i].GetComponent<CRhyFloorSongItemUICtrl>().Sprite_FrameLight.gameObject.SetActive(false);
            }
        }
    }

    public override void SysLeave()
    {
        EventDelegate.Remove(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, BackOnClick);
        // Textures are released, the UI destroyed and the field cleared, so later icon and score
        // callbacks see null and do nothing.
        if (mUICtrl!=null)
        {
            mUICtrl.ReleaseTexture();
            UnityEngine.Object.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // Icons loaded into the Floor pool by OnItemUpdate are unloaded here.
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Floor);
    }

    public void BackOnClick()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }

    void UpdateItemList()
    {
        RecordTable<ResTable.ResRhythmFloorInfo> table = CGameSystem.RecordSys.LoadTable<ResTable.ResRhythmFloorInfo>(9);
        // Uses the same item count rule as SysEnterCo, recomputed after mCurFloorId changes, then
        // recentres on the new current floor.
        int maxItemCnt = UnityEngine.Mathf.Min(table.Count + 1, mCurFloorId+1);
        mUICtrl.ScrollView.SetRealCnt(maxItemCnt);
        mUICtrl.ScrollView.SetItemToMid(mCurFloorId - 1);
        mUICtrl.ScrollView.UpdateItems();
    }

    void OnItemUpdate(UIWidget obj, int realIdx)
    {
        // Called for each list object with the real index it now shows; the floor id is the real
        // index plus 1.
        int floorId = (int)realIdx + 1;
        ResTable.ResRhythmFloorInfo floorinfo = CGameSystem.RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(9, floorId);
        CRhyFloorSongItemUICtrl itemCtrl = obj.GetComponent<CRhyFloorSongItemUICtrl>();

        //拿item空间
        itemCtrl.FloorId = floorId;
        //默认点击event为null 会给个clear
        itemCtrl.GetComponent<UIEventListener>().onClick = null;

        // The click handler was cleared just above because the object is reused; only earlier
        // floors set it again. Type is 3 for a floor with no record (the extra item past the
        // table's end), 2 for floors above the current one, 1 for the current floor and 0 for
        // earlier ones.
        if (floorinfo == null)
        {
            itemCtrl.Type = 3;
        }
        else if (floorId > mCurFloorId)
        {
            itemCtrl.Type = 2;
        }
        else
        {
            // This placeholder name stays when the song record is missing, and the difficulty is
            // then left as it was.
            string szSongName = "表格错误的歌曲id";
            int iSongID = (int)(floorinfo.iSongID);
            ResTable.Song_Client SongInfo = CGameSystem.RecordSys.GetRecord<ResTable.Song_Client>(6, iSongID);

            if (SongInfo != null)
            {
                szSongName = CUtility.TdrBytesToString(SongInfo.szSongName);
            }
            itemCtrl.SongName = szSongName;
            if (SongInfo != null)
            {
                itemCtrl.Diff = (ResTable.EResSongDiffType)SongInfo.bDiff;
            }
            itemCtrl.Condition = GetCondiString((ResTable.EResFloorPassCondType)floorinfo.stCondInfo.bType, (int)floorinfo.stCondInfo.iValue);
            // A non-zero chest id marks the floor as having a chest.
            itemCtrl.HaveChest = (floorinfo.iChestID!=0);

            //是我现在要玩的关卡
            if (floorId == mCurFloorId)
            {
                itemCtrl.Type = 1;
                // The current floor is entered through its challenge button, not through a click
                // on the whole item.
                itemCtrl.Button_Challenge_Listener.onClick = OnChallengClick;
                itemCtrl.SetMode = 1;
            }
            else
            {
                itemCtrl.Type = 0;
                itemCtrl.SetMode = 1;

                // Clicking an earlier floor stores it as the floor to play and records
                // RhythmFloorStart as friend selection's previous state.
                itemCtrl.GetComponent<UIEventListener>().onClick = (UnityEngine.GameObject go1) =>
                {
                    mCurPlayingFloorId = floorId;
                    CSelectFriendsSys.mPreState = EStateType.RhythmFloorStart;
                    CGameRoot.SwitchToState(EStateType.SelectFriends);
                };
            }

        
            if (SongInfo != null)
            {
                // The object index is captured now so the async callbacks can check that the
                // object still shows this real index. After a scroll it may show another floor,
                // and the result is then dropped.
                int itemObjIdx = mUICtrl.ScrollView.GetObjIdxByRealIdx(realIdx);

                //先做图片的异步加载
                string SongIconPath = CResPathMgr.GetSongIconPath(CUtility.TdrBytesToString(SongInfo.szSongNamePinyin));
                CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Floor, SongIconPath,
                    (UnityEngine.Texture2D icon) =>
                    {
                        if (mUICtrl != null &&
                            mUICtrl.ScrollView.GetRealIdxByObjIdx(itemObjIdx) == realIdx &&
                            itemCtrl != null &&
                            itemCtrl.gameObject != null &&
                            icon != null)
                        {
                            itemCtrl.SongIcon = icon;
                        }
                    }
                    );

                //然后是历史最高成绩
                if (floorId != mCurFloorId)
                {
                    // High scores are fetched only for floors other than the current one, so the
                    // current floor's item gets no score here.
                    CHistoryScoreSys historySys = CGameRoot.GetGameSystem<CHistoryScoreSys>();
                    historySys.GetSongHighScore(iSongID, 2,
                        (int songId2, csproto.CSResGetSongHighScore highScore) =>
                        {
                            if (mUICtrl != null &&
                                mUICtrl.ScrollView.GetRealIdxByObjIdx(itemObjIdx) == realIdx &&
                                itemCtrl != null &&
                                itemCtrl.gameObject != null &&
                                highScore != null)
                            {
                                itemCtrl.Score = highScore.iHighScore;
                                itemCtrl.SetEval(highScore.wGrade);
                            }
                        }
                        );
                }

            }

        }

    }

    void OnChallengClick(UnityEngine.GameObject go)
    {
        // The current floor becomes the one to play. A missing song record is logged, but friend
        // selection still opens.
        mCurPlayingFloorId = mCurFloorId;
        ResTable.ResRhythmFloorInfo floorinfo = CGameSystem.RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(9, mCurPlayingFloorId);

        int iSongID = (int)(floorinfo.iSongID);
        ResTable.Song_Client SongInfo = CGameSystem.RecordSys.GetRecord<ResTable.Song_Client>(6, iSongID);

        if (SongInfo == null)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.RhythmFloor, "OnChallengClick Invaild SongId " + iSongID);
        }

        CSelectFriendsSys.mPreState = EStateType.RhythmFloorStart;
        CGameRoot.SwitchToState(EStateType.SelectFriends);
    }

    void OnPassFloor(UnityEngine.GameObject obj)
    {
        StartCoroutine(PassFloorCo());
    }

    System.Collections.IEnumerator PassFloorCo()
    {
        // Makes two server round trips: first it asks for the diamond cost, then, once the player
        // confirms and has enough diamonds, it requests the skip itself.
        int diamondNum = 0;
        //显示给定消耗数目的提示框
        //弹提示框，上面有个匝数
        if (mCurFloorId >= mMaxFloorId)
        {
            // At or past the last table row there is no floor to skip to.
            yield break;
        }

        CNetSysEvent netEvt = null;
        csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS_INFO);
        // The floor being skipped is the current one.
        msg.stRhythmFloorPassInfo.wFloorID = (ushort)(mCurFloorId);
        bool sendFinish = false;
        //如果目前没有收到回复则死等
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS_INFO, msg, csproto.csprotoMacros.CS_RES_RHYTHM_FLOOR_PASS_INFO, delegate(bool success, CNetSysEvent netEvt1)
        {
            sendFinish = true;
            netEvt = netEvt1;
        }
        );
        while (!sendFinish)
        {
            yield return null;
        }
        if (netEvt == null)
        {
            yield break;
        }
        csproto.CSResRhythmFloorPassInfo floorPassInfo = netEvt.mMsg.stBody.stRhythmFloorPassInfo;
        if (CGameSystem.RemindNetResult(floorPassInfo.iResult))
        {
            yield break;
        }
        diamondNum = floorPassInfo.iDiamond;

        // The dialog shows the quoted cost, such as "X30", and the number of the floor being
        // skipped.
        mUICtrl.ShowPassNotify(true);
        mUICtrl.Label_PassCnt.text = string.Format("X{0}", diamondNum);
        mUICtrl.Label_PassContent.text = string.Format("确定跳过第{0}关？", mCurFloorId);


        bool select = false;
        bool selectOk = false;
        // Handlers are assigned rather than added, so each run replaces the previous run's
        // handlers. Either button hides the dialog and ends the wait below.
        mUICtrl.Btn_PassOK.onClick = (UnityEngine.GameObject go1) =>
        {
            select = true;
            selectOk = true;
            mUICtrl.ShowPassNotify(false);
        };

        mUICtrl.Btn_PassCancel.onClick = (UnityEngine.GameObject go2) =>
        {
            select = true;
            selectOk = false;
            mUICtrl.ShowPassNotify(false);
        };

        while (!select)
        {
            yield return null;
        }

        if (!selectOk)
        {
            yield break;
        }

        // If CheckEnoughDiamond returns false, the skip stops before the skip request is sent.
        if(!BuyTokenSys.CheckEnoughDiamond(diamondNum))
        {
            yield break;
        }

        csproto.CSMsgReqBody passMsg = new csproto.CSMsgReqBody();
        passMsg.construct(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS);
        passMsg.stRhythmFloorPass.wFloorID = (ushort)mCurFloorId;

        CNetSysEvent passNetEvt = null;
        // sendFinish still holds true from the first request and must be reset, or the wait below
        // would end at once.
        sendFinish = false;
        //如果目前没有收到回复则死等
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS, passMsg, csproto.csprotoMacros.CS_RES_RHYTHM_FLOOR_PASS, delegate(bool success, CNetSysEvent netEvt1)
        {
            sendFinish = true;
            passNetEvt = netEvt1;
        }
        );

        while (!sendFinish)
        {
            yield return null;
        }

        if (passNetEvt == null)
        {
            yield break;
        }

        csproto.CSResRhythmFloorPass floorPass = passNetEvt.mMsg.stBody.stRhythmFloorPass;
        if (CGameSystem.RemindNetResult(floorPass.iResult))
        {
            yield break;
        }


        //更新关卡完成信息
        mCurFloorId = floorPass.wNowFloorID;
        // The server's new floor replaces mCurFloorId, and the skipped floor is the one below it.
        // Skipping floor 5 returns 6, so record 5's song gets the score and grade the server sent.
        ResTable.ResRhythmFloorInfo floorinfo = CGameSystem.RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(9, mCurFloorId - 1);
        if (floorinfo != null)
        {
            int iSongID = (int)(floorinfo.iSongID);
            //客户端本地刷新高分记录
            CHistoryScoreSys historyScoreSys = CGameRoot.GetGameSystem<CHistoryScoreSys>();
            historyScoreSys.FloorUpdateScore(iSongID, (int)floorPass.iScore, (int)floorPass.wGrade);
        }
        //刷新歌曲列表
        UpdateItemList();
        //刷新帧光
        UpdateFrameLight(mUICtrl.ScrollView);

        // When the reply carries a chest type, the reward box gets the skipped floor's label. The
        // screen moves there after the list has been refreshed.
        if(floorPass.bChestType != 0)
        { 
            //根据宝箱类型拿值
            CRewardBoxSys rewardBoxSys = CGameRoot.GetGameSystem<CRewardBoxSys>();
            string info = string.Format("第{0}关", mCurFloorId - 1);
            rewardBoxSys.SetReward(EStateType.RhythmFloorStart, floorPass.bChestType, floorPass.iChestId, floorPass.iChestCount,info);
            //跳转到宝箱界面
            CGameRoot.SwitchToState(EStateType.RewordBox);
        }
    }

    public static string GetCondiString(ResTable.EResFloorPassCondType type, int value)
    {
        // Looks up the condition's text in table 10 by type. Its content is a format string whose
        // {0} gets the target: a grade letter for EVAL_HIGH, otherwise the number, so MISS_LESS
        // with value 5 fills in "5".
        ResTable.ResNotifyTxt TxtInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResNotifyTxt>(10, (int)type);

        if (TxtInfo == null)
        {
            // A missing text record returns a fixed marker string.
            return "null txtDesc";
        }

        string str = null;
        switch (type)
        {
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_EVAL_HIGH:
                {
                    str = GetNameByTableGrade((ResTable.EResEvalType)value);
                    break;
                }
            default:
                str = value.ToString();
                break;
        }
        return string.Format(CUtility.TdrBytesToString(TxtInfo.szContent), str);
    }

    public static string GetNameByTableGrade(ResTable.EResEvalType evalType)
    {
        switch (evalType)
        { 
            case ResTable.EResEvalType.RES_EVAL_TYPE_A:
                return "A";
            case ResTable.EResEvalType.RES_EVAL_TYPE_B:
                return "B";
            case ResTable.EResEvalType.RES_EVAL_TYPE_C:
                return "C";
            case ResTable.EResEvalType.RES_EVAL_TYPE_D:
                return "D";
            case ResTable.EResEvalType.RES_EVAL_TYPE_S:
                return "S";
            case ResTable.EResEvalType.RES_EVAL_TYPE_SS:
                return "SS";
            case ResTable.EResEvalType.RES_EVAL_TYPE_SSS:
                return "SSS";
            default:
                // Grades not listed show their numeric value.
                return ((int)evalType).ToString();
        }
    }

    public string GetCurCondiStr()
    {
        // Reads mCurPlayingFloorId, so it reflects the floor last chosen on this screen; an
        // unknown floor returns a marker string.
        ResTable.ResRhythmFloorInfo floorinfo = CGameSystem.RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(9, mCurPlayingFloorId);

        if (floorinfo == null)
        {
            return "floorInfo == null";
        }

        return GetCondiString((ResTable.EResFloorPassCondType)floorinfo.stCondInfo.bType, (int)floorinfo.stCondInfo.iValue);
    }

    public string GetCurTraceCondiStr()
    {
        ResTable.ResRhythmFloorInfo floorinfo = CGameSystem.RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(9, mCurPlayingFloorId);
        if (floorinfo == null)
        {
            return "floorInfo == null";
        }

        return GetTraceCondiString((ResTable.EResFloorPassCondType)floorinfo.stCondInfo.bType, (int)floorinfo.stCondInfo.iValue);
    }

    string GetTraceCondiString(ResTable.EResFloorPassCondType type, int value)
    {
        // Trace texts sit in table 10 at the condition type plus 50. Their format takes {0} as the
        // target and {1} as the current value.
        ResTable.ResNotifyTxt TxtInfo = CGameSystem.RecordSys.GetRecord<ResTable.ResNotifyTxt>(10, ((int)type) + 50);

        if (TxtInfo == null)
        {
            return "null txtDesc";
        }

        string str = null;
        switch (type)
        {
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_EVAL_HIGH:
                {
                    str = GetNameByTableGrade((ResTable.EResEvalType)value);
                    break;
                }
            default:
                str = value.ToString();
                break;
        }

        CRhythmGamingCore gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        string curStr = string.Empty;
        // isPass indexes the three tag strings at the end with 0, 1 or 2. Types not listed keep 0
        // and an empty current value.
        int isPass = 0;

        switch(type)
        {
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_FULL_BLOOD://残血
                {
                    // HP is on a scale where 10000 means 100 percent, as the next case shows. Full
                    // HP picks 1 and anything less picks 2.
                    isPass = gamingCore.HP >= 10000 ? 1 : 2;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_HP_MORE://血量高于xx
                {
                    // HP 7500 gives 75; with value 80 this is below the target and picks 2.
                    int per = (gamingCore.HP * 100 / 10000);
                    curStr = per.ToString();
                    isPass = per >= value ? 1 : 2;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_MISS_LESS://Miss小于xx
                {
                    curStr = gamingCore.GetHitResultCnt(ERhyHitResult.Miss).ToString();
                    // Misses use strict less-than: value 5 is met with 4 misses but not with 5.
                    isPass = gamingCore.GetHitResultCnt(ERhyHitResult.Miss) < value ? 1 : 2;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_GREAT_LESS://Great+Miss小于xx
                {
                    int hitCount = gamingCore.GetHitResultCnt(ERhyHitResult.Great) + gamingCore.GetHitResultCnt(ERhyHitResult.Miss);

                    curStr = hitCount.ToString();
                    isPass = hitCount < value ? 1 : 2;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_PERFECT_HIGH://Perfect+Anazing高于xx
                {
                    int hitCount = gamingCore.GetHitResultCnt(ERhyHitResult.Prefect) + gamingCore.GetHitResultCnt(ERhyHitResult.Amazing);
                    curStr = hitCount.ToString();
                    isPass = hitCount >= value ? 1 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_PERFECT_MORE://Perfect+Anazing占百分比高于xx
                {
                    int hitCount = gamingCore.GetHitResultCnt(ERhyHitResult.Prefect) + gamingCore.GetHitResultCnt(ERhyHitResult.Amazing);
                    // Integer division truncates: 199 of 200 judged hits gives 99, which falls
                    // short of a target of 100.
                    int per = hitCount * 100 / gamingCore.TotalJudge;
                    curStr = per.ToString();
                    isPass = (per >= value) ? 1 : 0;
                    break;
                }

            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_BATTER_HIGH://最高连击数大于xx
                {
                    curStr = gamingCore.MaxCombo.ToString();
                    isPass = (gamingCore.MaxCombo >= value) ? 1 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_BATTER_MORE://最高连击数占百分比大于xx
                {
                    int per = gamingCore.MaxCombo * 100 / gamingCore.TotalJudge;
                    curStr = per.ToString();
                    isPass = (per >= value) ? 1 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_SCORE_MORE://得到总分数占百分比大于xx
                {
                    int per = gamingCore.Score * 100 / gamingCore.TotalScore;
                    curStr = per.ToString();
                    isPass = (per >= value)? 1 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_ALL_BATTER://全Perfect

                {

                    // Any miss picks 2 and none leaves 0; no current value is shown for this type.
                    isPass = (gamingCore.GetHitResultCnt(ERhyHitResult.Miss) > 0) ? 2 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_AMAZING_HIGH://Anazing高于xx
                {
                    curStr = gamingCore.GetHitResultCnt(ERhyHitResult.Amazing).ToString();
                    isPass = (gamingCore.GetHitResultCnt(ERhyHitResult.Amazing) >= value) ? 1 : 0;
                    break;
                }
                
            case ResTable.EResFloorPassCondType.RES_FLOOR_PASS_COND_TYPE_AMAZING_MORE://Anazing占百分比高于xx
                {
                    int per = gamingCore.GetHitResultCnt(ERhyHitResult.Amazing) * 100 / gamingCore.TotalJudge;
                    curStr = per.ToString();
                    isPass = (per >= value) ? 1 : 0;
                    break;
                }

            default:
                break;

        }

        string[] keys = new string[]{"[ffae00]","[6eff1f]","[ff1f24]"};
        string traceStr = string.Format(CUtility.TdrBytesToString(TxtInfo.szContent), str, curStr);

        // The tag chosen by isPass is prefixed to the formatted text.
        return string.Format("{0}{1}", keys[isPass], traceStr);
    }


    public void markBuyDiamondNotEnoughCallBack(EMsgBoxBtnType btnType, bool hideByCode)
    {
        // Only the Yes button opens the diamond purchase screen; any other button does nothing.
        if (btnType == EMsgBoxBtnType.Yes)
        {
            CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);
        }
    }
}
