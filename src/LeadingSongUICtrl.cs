/*
 * Drives a five-slot CD carousel of a player's leading songs. Refresh stores the player, requests
 * details for songs not yet in SelfSongDetail and resets the focus to the first song. MoveLeft and
 * MoveRight step mMiddleSongIdx and move each CD's tween to its new slot. They then redraw the
 * covers, the centre song name and the arrow buttons. mMiddleSongIdx is the shared state:
 * GetCDRealIndex maps each CD to a slot from it, and RefreshLeadingList maps slots back to song
 * indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeadingSongUICtrl : MonoBehaviour
{
    #region 成员变量
    /// <summary>
    /// Serves both as the tween duration and as the minimum gap between two moves in the same
    /// direction.
    /// </summary>
    static float cTweenTime = 0.3f;
    static int cMaxCDDepth = 12;
    public UIEventListener m_MoveLeftListener;
    public UIEventListener m_MoveRightListener;
    public GameObject[] cdList;
    public UILabel lblCurLeadingSong;

    /// <summary>
    /// Each direction keeps its own timestamp, so a left move right after a right move is not
    /// throttled.
    /// </summary>
    private float mLastRightClickTime;
    private float mLastLeftClickTime;
    private int mLeadingSongNum = 0;  //舞曲数量
    private int mMiddleSongIdx = 0;   //当前焦点舞曲id
    private Player mPlayer = null;
    /// <summary>
    /// Per-slot layout, indexed by slot 0..4 from GetCDRealIndex. Slot 2 is the focused centre and
    /// slots 1 and 3 are its neighbours. Slots 0 and 4 have scale zero, so a CD wrapping from one
    /// edge to the other is never seen.
    /// </summary>
    private List<int> depthArry = new List<int>() { 7, 9, 11, 9, 7 };
    private List<float> scaleArry = new List<float>() { 0f, 1f, 1.25f, 1f, 0f };
    private List<Vector3> posArry = new List<Vector3>() { new Vector3(-132.0f, -4.0f, 0), new Vector3(-100.0f, -4.0f, 0), new Vector3(-1.0f, 2.0f, 0), new Vector3(100.0f, -4.0f, 0), new Vector3(132.0f, -4.0f, 0) };
    #endregion

    #region 生命周期
    // Use this for initialization
    void Start()
    {
        // The left listener calls MoveRight, which lowers the index, and the right listener calls
        // MoveLeft, which raises it. UpdateMoveBtn disables each listener at the matching end.
        m_MoveLeftListener.onClick = this.MoveRight;
        m_MoveRightListener.onClick = this.MoveLeft;
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region 逻辑函数
    public void OnDrag(Vector2 delta)
    {
        // Drag events arrive continuously. The throttle in MoveRight and MoveLeft limits them to
        // one step per cTweenTime, and the bounds checks here stop drags past either end.
        if (delta.x > 0)
        {
            if (mMiddleSongIdx > 0)
                MoveRight(null);
        }
        else if (delta.x < 0)
        {
            if (mMiddleSongIdx < mLeadingSongNum - 1) { MoveLeft(null); }
        }
    }

    void RefreshLeadingItem(GameObject go, csproto.CSSongInfo songInfo)
    {
        go.GetComponent<LeadingSongItem>().RefreshLeadingItem(songInfo);
    }

    void RefreshData()
    {
        if (mPlayer == null) { return; }
        List<ulong> requestSongs = new List<ulong>();
        //向服务器请求未存储的数据
        for (int i = 0; i < mPlayer.LeadingSongList.Count; i++)
        {
            if (!mPlayer.SelfSongDetail.ContainsKey(mPlayer.LeadingSongList[i]))
                requestSongs.Add(mPlayer.LeadingSongList[i]);
        }
        if (requestSongs.Count > 0)
        {
            CGameRoot.GetGameSystem<CPlayerInfoSys>().NetRequest_ReqSongDetail(requestSongs, 1);
        }
    }

    int GetCDRealIndex(int nIndex)
    {
        // % binds before -, so this is nIndex minus (middle mod 5), wrapped into 0..4. Example:
        // with middle 1, CD 0 gets -1 and so slot 4, and CD 2 gets slot 1. Each rise in the middle
        // index moves every CD down one slot.
        int nRealIndex = nIndex - mMiddleSongIdx % 5;
        if (nRealIndex < 0)
        {
            nRealIndex = 5 + nRealIndex;
        }
        return nRealIndex;
    }

    void RefreshLeadingList()
    {
        if (mPlayer == null)
        {
            return;
        }

        int nLeftIndex = 1;
        int nRightIndex = 3;

        int startIdx = mMiddleSongIdx - 1;
        for (int i = 0; i < cdList.Length; i++)
        {
            int nRealIndex = GetCDRealIndex(i);
            // Maps a slot back to a song: slot 1 is middle-1, slot 2 is middle and slot 3 is
            // middle+1. Example: middle 2 with slot 3 gives song 3. Slots 0 and 4, and song
            // indices outside the list, hide the CD.
            int nBaby = startIdx + (nRealIndex - nLeftIndex);
            if (nRealIndex < nLeftIndex || nRealIndex > nRightIndex || nBaby < 0 || nBaby >= mLeadingSongNum)
            {
                cdList[i].SetActive(false);
            }
            else
            {
                cdList[i].SetActive(true);
                DownloadStateControl downloader = cdList[i].GetComponent<DownloadStateControl>();
                ulong mSongID = mPlayer.LeadingSongList[nBaby];
                // A song whose details have not arrived gets song id 0 and keeps its earlier
                // cover.
                if (mPlayer.SelfSongDetail.ContainsKey(mSongID))
                {
                    downloader.SetSong(mSongID, mPlayer);
                    WebSongInfo webSongInfo = mPlayer.SelfSongDetail[mSongID];
                    RefreshLeadingItem(cdList[i], webSongInfo.songInfo);
                }
                else
                {
                    downloader.SetSong(0, mPlayer);
                }
            }
        }
    }

    void RefreshCenterLeadingSongName()
    {
        if (mPlayer == null)
        {
            return;
        }

        // With no songs, or no details yet for the focused song, the label is cleared. A missing
        // table record leaves the label unchanged.
        if (mLeadingSongNum == 0)
        {
            lblCurLeadingSong.text = string.Empty;
            return;
        }

        int index = mMiddleSongIdx;
        ulong mSongID = mPlayer.LeadingSongList[index];
        if (mPlayer.SelfSongDetail.ContainsKey(mSongID))
        {
            csproto.CSSongInfo songInfo = mPlayer.SelfSongDetail[mSongID].songInfo;
            ResTable.Song_Client data = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, (int)songInfo.iSongResID);
            if (data != null)
            {
                Song song = new Song(data);
                this.lblCurLeadingSong.text = song.songName;
            }
        }
        else
        {
            lblCurLeadingSong.text = string.Empty;
        }
    }

    public void Refresh(Player player)
    {
        if (player == null)
        {
            return;
        }

        mPlayer = player;
        RefreshData();

        mLeadingSongNum = mPlayer.LeadingSongList.Count;

        // Every branch sets the focus to the first song. With zero songs no branch runs, but the
        // refreshes below still show no CDs and no name and disable both buttons.
        if(mLeadingSongNum == 1)
        {
            mMiddleSongIdx = 0;
        }
        else if(mLeadingSongNum == 2)
        {
            mMiddleSongIdx = 0;
        }
        else if(mLeadingSongNum > 2)
        {
            mMiddleSongIdx = 0;
        }

        RefreshLeadingList();
        RefreshCenterLeadingSongName();
        UpdateMoveBtn();
    }

    void UpdateMoveCDTween(GameObject StartGo, Vector3 destPos, float fDestScale)
    {
        float fToTime = cTweenTime;
        // A target scale of zero means the CD is heading to a hidden edge slot, so it jumps there
        // at once instead of animating.
        if (fDestScale == 0.0f)
        {
            fToTime = 0.0f;
        }

        Vector3 startPos = StartGo.transform.localPosition;
        TweenPosition tweenPos = StartGo.GetComponent<TweenPosition>();
        if (tweenPos == null) { tweenPos = StartGo.AddComponent<TweenPosition>(); }
        tweenPos.from = startPos;
        tweenPos.to = destPos;
        tweenPos.duration = fToTime;
        // Restarting from the current position and scale lets a move made mid-tween carry on from
        // wherever the CD is.
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

        TweenScale tweenScale = StartGo.GetComponent<TweenScale>();
        if (tweenScale == null) { tweenScale = StartGo.AddComponent<TweenScale>(); }
        tweenScale.from = StartGo.transform.localScale;
        tweenScale.to = new Vector3(fDestScale, fDestScale, 1);
        tweenScale.duration = fToTime;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    void UpdateDepth(GameObject goCD, int nDepth)
    {
        goCD.GetComponent<UISprite>().depth = nDepth;
        // The cover texture draws one depth above its CD sprite. The child must be named Texture.
        goCD.gameObject.transform.FindChild("Texture").GetComponent<UITexture>().depth = nDepth + 1;
    }
    #endregion

    #region 按钮事件函数
    void MoveRight(GameObject go)
    {
        if (Time.time - mLastRightClickTime < cTweenTime)
        {
            return;
        }
        mLastRightClickTime = Time.time;

        if (mMiddleSongIdx > 0)
        { 
            mMiddleSongIdx--;
        }
        // Slots are retargeted after the index changes. If the index could not change, the CDs are
        // sent again to their current slots.
        for (int i = 0; i < cdList.Length; i++)
        {
            int nRealIndex = GetCDRealIndex(i);
            UpdateMoveCDTween(cdList[i], posArry[nRealIndex], scaleArry[nRealIndex]);
            UpdateDepth(cdList[i], depthArry[nRealIndex]);
        }
        // Covers and visibility refresh at once, while the tweens are still running.
        RefreshLeadingList();
        RefreshCenterLeadingSongName();
        UpdateMoveBtn();
    }

    void MoveLeft(GameObject go)
    {
        if (mPlayer == null)
        {
            return;
        }
 
        if (Time.time - mLastLeftClickTime < cTweenTime)
        {
            return;
        }
        mLastLeftClickTime = Time.time;

        if (mMiddleSongIdx < mLeadingSongNum - 1)
        {
            mMiddleSongIdx++; 
        }
        for (int i = 0; i < cdList.Length; i++)
        {
            int nRealIndex = GetCDRealIndex(i);
            UpdateMoveCDTween(cdList[i], posArry[nRealIndex], scaleArry[nRealIndex]);
            UpdateDepth(cdList[i], depthArry[nRealIndex]);
        }
        RefreshLeadingList();
        RefreshCenterLeadingSongName();
        UpdateMoveBtn();
    }
    #endregion

    void UpdateMoveBtn()
    {
        // Each end disables the arrow that would step out of the list. With a single song both
        // arrows are disabled, and in between both are enabled.
        if (mMiddleSongIdx == 0)
        {
            EnableButton(m_MoveLeftListener.gameObject, false);
            EnableButton(m_MoveRightListener.gameObject, mLeadingSongNum > 1);
        }
        else if (mMiddleSongIdx == mLeadingSongNum - 1)
        {
            EnableButton(m_MoveLeftListener.gameObject, mLeadingSongNum > 1);
            EnableButton(m_MoveRightListener.gameObject, false);
        }
        else
        {
            EnableButton(m_MoveLeftListener.gameObject, mLeadingSongNum > 0);
            EnableButton(m_MoveRightListener.gameObject, mLeadingSongNum > 0);
        }
    }
    /// <summary>
    /// Turning off the collider blocks clicks, and the Background child is swapped for BackDisable.
    /// Both children must exist, or FindChild returns null and the access throws.
    /// </summary>
    void EnableButton(GameObject goButton, bool bEnable)
    {
        GameObject goButtonBG = goButton.transform.FindChild("Background").gameObject;
        GameObject goButtonDisableBG = goButton.transform.FindChild("BackDisable").gameObject;
        goButton.GetComponent<BoxCollider>().enabled = bEnable;
        goButtonBG.SetActive(bEnable);
        goButtonDisableBG.SetActive(!bEnable);
    }
}
