using System;
using System.Collections.Generic;
using UnityEngine;
using csproto;
using System.Collections;

/// <summary>
/// Drives the room match results screen. SysEnter builds the UI from a prefab and fills song name,
/// artist and cover. It copies the server's end scores and sorts them from highest iArtificeScore.
/// It fills one row per score and hides the spare rows, then wires row clicks, the back button and
/// the slide button. StartCo waits for the UI's intro, shows the first row's details and starts a
/// 30-second automatic return to the waiting room. SysLeave stops that timer and destroys the UI.
/// </summary>
public class CRoomRhythmSum : CGameSystem
{
    private const string cRoomSumUIPrefab = "UI/RoomMode/RoomSummarize/RoomSummarizeUIPrefab";
    private GameObject goRoomSumUI;
    private CRoomSummarizeUICtrl mUICtrl;
    private List<CSPlayerRoomGameEndScore> m_EndScoreList;

    /// <summary>
    /// Index of the highlighted row, or -1 when none is selected. StartCo and ShowDetail rely on
    /// that sentinel.
    /// </summary>
    int mCurSelectItem = -1;

    public CRoomRhythmSum() 
    {
    }

    public override bool SysEnter()
    {
        GameObject goPrefab = Resources.Load(cRoomSumUIPrefab) as GameObject;
        goRoomSumUI = GameObject.Instantiate(goPrefab) as GameObject;
        mUICtrl = goRoomSumUI.GetComponent<CRoomSummarizeUICtrl>();
        // Keeps the screen alive across scene loads; SysLeave destroys it.
        GameObject.DontDestroyOnLoad(goRoomSumUI);

        mUICtrl.SetIsRhythmGamingSum();

        RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        Song song = selectSongSys.GameInfo.CurSelectedSong;

        if (song == null)
        {
            Debug.LogError("song is null");
            return false;
        }

        mUICtrl.label_SongName.text = song.songName;
        mUICtrl.label_SongShakelight.text = song.artist;
        mUICtrl.summarizeDetails.label_SongName.text = song.songName;
        mUICtrl.summarizeDetails.label_SongShakelight.text = song.artist;
        CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.RoomSummarize, song.CoverPath,
            delegate(Texture2D tex)
            {
                // The icon can arrive after SysLeave has cleared or destroyed the controller, so
                // the texture is only applied while the UI still exists.
                if (mUICtrl != null && !mUICtrl.Destroyed)
                {
                    mUICtrl.uiTexture_Album.mainTexture = tex;
                    mUICtrl.summarizeDetails.uiTexture_Album.mainTexture = tex;
                }
            }
        );

        CSNotifyRoomGameEndScore rhythmGameEndScore = CGameRoot.GetGameSystem<CRoomSyncNet>().RoomGameEndScore;
        m_EndScoreList = new List<CSPlayerRoomGameEndScore>();

        for (int i = 0; i < rhythmGameEndScore.bCount; i++)
        {
            m_EndScoreList.Add(rhythmGameEndScore.astRoomGameEndScore[i]);
        }

        // Sorts descending: scores 800 and 950 end up as 950 first, and row index equals rank.
        m_EndScoreList.Sort(delegate(CSPlayerRoomGameEndScore item1, CSPlayerRoomGameEndScore item2) 
        { 
            return item2.iArtificeScore.CompareTo(item1.iArtificeScore); 
        });

        // Rows beyond the number of scores are hidden. If there are more scores than rows, only
        // the top ones are shown.
        for (int i = 0; i < mUICtrl.summarizeList.Length; i++)
        {
            if (i < m_EndScoreList.Count)
            {
                mUICtrl.summarizeList[i].uiEventListener_SummarizeItem.gameObject.SetActive(true);

                ulong ullPlayerId = m_EndScoreList[i].ullPlayerGuid;
                Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(ullPlayerId);

                mUICtrl.summarizeList[i].RankIndex = i;
                mUICtrl.summarizeList[i].label_Name.text = player.name;
                mUICtrl.summarizeList[i].label_Score.text = m_EndScoreList[i].iArtificeScore.ToString();
                mUICtrl.summarizeList[i].SetEval(GetEvaFromServerGrade(m_EndScoreList[i].wGrade));
                // Clicking a row shows that player's details and calls MoveLeft.
                mUICtrl.summarizeList[i].SummarizeItemClick = delegate(int nIndex)
                {
                    ShowDetail(nIndex);
                    mUICtrl.MoveLeft();
                };
            }
            else
            {
                mUICtrl.summarizeList[i].uiEventListener_SummarizeItem.gameObject.SetActive(false);
            }
        }

        mUICtrl.uiEventListener_MoveLeft.onClick = delegate(GameObject goBtn) 
        {
            mUICtrl.MoveRight();
        };

        // Set replaces any earlier back-button handlers rather than adding another.
        EventDelegate.Set(mUICtrl.button_Back.onClick, delegate() { CGameRoot.SwitchToState(EStateType.RoomWaitingSys); });

        base.StartCoroutine(StartCo());
        return true;
    }

   private void UpdateVIPReward(int uVipLevel) 
   {
       if (uVipLevel > 0)
       {
           // The VIP level is one-based while records are zero-based, so level 1 reads record 0.
           RecordTable<ResTable.ResVipPrivilege> record = CGameRoot.GetGameSystem<CRecordMgrSys>().LoadTable<ResTable.ResVipPrivilege>(22);
           ResTable.ResVipPrivilege privilege = record.GetRecord(uVipLevel - 1);
           int uRateExp = 0;
           // Scans all eight privilege slots. The last slot whose iType is 2 supplies the
           // percentage, and it stays 0 when none match.
           for (int i = 0; i < 8; ++i)
           {
               if (privilege.astPrivileges[i].iType == 2)
               {
                   uRateExp = privilege.astPrivileges[i].iParam1;
               }
           }
           mUICtrl.summarizeDetails.label_Vip.text = "EXP+" + uRateExp.ToString() + "%";
           mUICtrl.summarizeDetails.label_Vip.gameObject.SetActive(true);
       }
       else
       {
           mUICtrl.summarizeDetails.label_Vip.gameObject.SetActive(false);
       }
   }

    /// <summary>
    /// Maps grades 31000 to 37000, in steps of 1000, to evaluations 0 to 6; 34000 gives 3. Any
    /// other grade falls back to 0.
    /// </summary>
    private int GetEvaFromServerGrade(int nGrade)
    {
        switch(nGrade)
        {
            case 31000: return 0;
            case 32000: return 1;
            case 33000: return 2;
            case 34000: return 3;
            case 35000: return 4;
            case 36000: return 5;
            case 37000: return 6;
            default: return 0;
        }
    }

    IEnumerator UpdateAutoReturn(float fAutoTime)
    {
        // The loop ends once fAutoTime falls below 0. The label shows the truncated seconds, so
        // 29.98 shows 29.
        while (fAutoTime >= 0)
        {
            fAutoTime -= Time.deltaTime;

            if (mUICtrl != null)
            {
		        int nLeftTime = (int)fAutoTime;
		        mUICtrl.label_LeftTime.text = string.Format("[EC9852]{0}[-][FFFFFF]秒后自动返回[-]", nLeftTime.ToString());
            }

            yield return null;
        }
        // The switch only happens if this system is still enabled when the timer runs out.
        if (SysEnabled)
        {
            CGameRoot.SwitchToState(EStateType.RoomWaitingSys);
        }
        
    }

    public IEnumerator StartCo()
    {
        yield return StartCoroutine(mUICtrl.StartCo());

        // Selects the first row only when no row has been selected yet.
        if (mCurSelectItem == -1)
        {
            mCurSelectItem = 0;
            ShowDetail(mCurSelectItem);
        }

        // Started by name so that StopCoroutine("UpdateAutoReturn") in SysLeave can stop it.
        StartCoroutine("UpdateAutoReturn",30f);
    }

    public override void SysLeave()
    {
        // Stops the auto-return so it cannot switch state after the screen is gone.
        StopCoroutine("UpdateAutoReturn");

        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            mUICtrl = null;
        }
        if (goRoomSumUI != null)
        {
            GameObject.Destroy(goRoomSumUI);
        }
        goRoomSumUI = null;

        m_EndScoreList = null;

        // Resetting to -1 lets the next StartCo select the first row again.
        mCurSelectItem = -1;
    }

    /// <summary>
    /// nIndex must be a valid index into m_EndScoreList, which SysEnter fills. The detail panel
    /// shows that player's counts, score, experience and evaluation.
    /// </summary>
    public void ShowDetail(int nIndex)
    {
        if (mUICtrl != null)
        {
            CSPlayerRoomGameEndScore endScore = m_EndScoreList[nIndex];
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(endScore.ullPlayerGuid);

            mUICtrl.summarizeDetails.label_Amazing.text = endScore.nGood.ToString();
            mUICtrl.summarizeDetails.label_Greate.text = endScore.nGreat.ToString();
            mUICtrl.summarizeDetails.label_Perfect.text = endScore.nPerfect.ToString();
            mUICtrl.summarizeDetails.label_Score.text = endScore.iArtificeScore.ToString();
            mUICtrl.summarizeDetails.label_SkillScore.text = endScore.iArtificeScore.ToString();
            mUICtrl.summarizeDetails.label_Miss.text = endScore.nMiss.ToString();
            mUICtrl.summarizeDetails.label_Name.text = player.name;
            mUICtrl.summarizeDetails.label_Exp.text = string.Format("+{0}", endScore.iRewardExp.ToString());
            mUICtrl.summarizeDetails.SetEval(GetEvaFromServerGrade(endScore.wGrade));

            // Moves the highlight from the previous row to this one.
            if (mCurSelectItem != -1)
            {
                mUICtrl.summarizeList[mCurSelectItem].UnSelect();
            }
            mCurSelectItem = nIndex;
            mUICtrl.summarizeList[nIndex].SetSelect();

            mUICtrl.summarizeDetails.SetRank(nIndex);

            CRoomWaitingSys roomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();
            CRoomData mRoomData = roomWaitingSys.RoomData;
            // The VIP level stays 0 when room data or the player's position info is missing, and
            // the VIP label is then hidden.
            int uVipLevel = 0;
            if (mRoomData != null)
            {
                CSPositionInfo info = mRoomData.GetPositionInfoByUId(endScore.ullPlayerGuid);
                if (info != null)
                {
                    uVipLevel = info.wVipLevel;
                }
            }

            UpdateVIPReward(uVipLevel);
        }
    }
}
