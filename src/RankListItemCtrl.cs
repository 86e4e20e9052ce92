/*
 * Fills and drives one leaderboard row. UpdateSongData and UpdatePlayerData write the song title,
 * name, score, rank and avatar for a player, record the player id and select the first row by
 * default. Selecting a row tells RankSys and shows that player's 3D model under RankSys's camera.
 * The model is built from the cached equipment list, or, when that list is empty, after a
 * wear-info request fills it. Select also swaps the score and type sprite for a song-info button
 * on the song board, and OnClickSongInfo opens that song's composition details.
 */
using System.Text;
using csproto;
using ResTable;
using UnityEngine;

// 排行榜列表单元脚本
public class RankListItemCtrl : MonoBehaviour
{
    /// <summary>
    /// Set by UpdatePlayerData and used by every later lookup; it stays 0 until a row has been
    /// filled.
    /// </summary>
    private ulong playerId;         // 玩家Id
    /// <summary>
    /// Written only on the song board, so other boards keep whatever value was there before.
    /// </summary>
    private ulong songGID;          // 歌曲Id(新歌榜)

    // 信息显示
    public UILabel label_Name;      // 玩家昵称
    public UILabel label_Score;     // 排行榜相关热度
    public UILabel label_SongName;  // 歌名(新歌榜)
    public UISprite sprite_Type;    // 排行榜数据类型
    public UILabel label_Rank;      // 排名
    public UISprite sprite_Rank;    // 前三名排名特效
    public UISprite sprite_Select;
    public UIImageButton imageButton_Background;
    public GameObject profile;
    public UITexture texture_Profile;   // 头像texture
    public HeadCtrl headCtrl;
    private bool mIsSelf;           // 是否是自己
    private bool mIsSelected;       // 是否选中
    /// <summary>
    /// Setting Select refreshes only the song-info button; the selected highlight is redrawn by
    /// UpdateBGImage.
    /// </summary>
    public bool Select
    {
        get { return mIsSelected; }
        set
        {
            mIsSelected = value;
            UpdateSongInfoBtn();
        }
    }
    public GameObject mSongInfoBtn; // 新歌榜详细信息按钮
    void Awake()
    {
        // profile must contain a HeadCtrl, even an inactive one; its icon texture becomes the
        // row's avatar texture.
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
        texture_Profile = headCtrl.m_Txt_Icon;
    }

    void OnDefaultSelect()
    {
        // Clearing the flag first gets past the already-selected check in OnClickPlayerAvatar, so
        // the default row always loads its avatar.
        Select = false;
        OnClickPlayerAvatar();
    }

    public void OnClickPlayerAvatar()
    {
        // Clicking a row that is already selected does nothing, so its model is not rebuilt.
        if (mIsSelected)
        {
            return;
        }

        CGameRoot.GetGameSystem<RankSys>().UpdateScrollViewItemState(this);

        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        RankSys vRankSys = CGameRoot.GetGameSystem<RankSys>();
        if (null == vRankSys || null == playerSys)
        {
            return;
        }

        Player player = playerSys.GetPlayer(playerId);
        if (player == null)
        {
            return;
        }

        // A non-empty cached equipment list is used at once; otherwise the model is built only
        // when the wear-info reply arrives.
        if (player.mEquipList.Count > 0)
        {
            RefreshPlayerAvatar(player);
            return;
        }

        NetRequestPlayerWearInfo(playerId);
    }

    private bool RefreshPlayerAvatar(Player player)
    {
        RankSys vRankSys = CGameRoot.GetGameSystem<RankSys>();
        vRankSys.ClearAvatar();

        // Each selection creates a fresh character from the player's id and sex, fills it with the
        // equipment list and replaces mRankShowPlayer.
        vRankSys.mRankShowPlayer = CCharacter.Create(player.id, player.sex, false);

        for (int i = 0; i < player.mEquipList.Count; i++)
        {
            vRankSys.mRankShowPlayer.AvatarList.Add(player.mEquipList[i]);
        }

        vRankSys.mRankShowPlayer.LoadAvatarDefault();

        CAvatar ca = vRankSys.mRankShowPlayer.mAvatar;
        // The model is parented under RankSys's camera object and given a fixed scale, facing and
        // local offset, so every player appears at the same place in that view.
        ca.mAvatarModel.transform.parent = vRankSys.mObjCamera.transform;
        ca.mAvatarModel.transform.localScale = new Vector3(1f, 1f, 1f);
        ca.mAvatarModel.transform.eulerAngles = new Vector3(0f, 174f, 0);
        ca.mAvatarModel.transform.localPosition = new Vector3(-1.1f, -0.9661914f, 4.16362f);

        return true;
    }

    private void NetRequestPlayerWearInfo(ulong id)
    {
        CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
        if (netSys == null)
        {
            return;
        }

        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_WEAR_INFO);
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();

        // The request asks for exactly one player: a count of 1 and a one-element id array.
        body.stGetWearInfo.iPlayerNum = 1;
        body.stGetWearInfo.PlayerGID = new ulong[1];
        body.stGetWearInfo.PlayerGID[0] = id;

        // Sent as a guaranteed message paired with the wear-info response id; the avatar is built
        // only when the callback reports success.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GET_WEAR_INFO, body, csprotoMacros.CS_RES_GET_WEAR_INFO, (bool success, CNetSysEvent netEvt) => {
            if (success)
                NetResponse_WareInfo(netEvt);
        });
    }

    private bool NetResponse_WareInfo(IEvent evt)
    {
        // Returns false without changing anything when the event, the player or the wear-info body
        // is missing.
        CNetSysEvent vEvtRet = evt as CNetSysEvent;
        if (vEvtRet == null)
        {
            return false;
        }

        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        Player player = playerSys.GetPlayer(playerId);
        if (player == null)
        {
            return false;
        }


        CSResGetWearInfo WearInfoRsp = vEvtRet.mMsg.stBody.stGetWearInfo;
        if (WearInfoRsp == null)
        {
            return false;
        }

        // When the reply lists no players, five fixed item ids chosen by the player's sex are
        // added; otherwise the first entry's iCount resource ids are appended.
        if (WearInfoRsp.iPlayerNum <= 0)
        {
            if (player.sex == CommonEnum.Sex.Female)
            {
                player.mEquipList.Add(102080004);
                player.mEquipList.Add(102060004);
                player.mEquipList.Add(102020004);
                player.mEquipList.Add(102070004);
                player.mEquipList.Add(102040004);
            }
            else
            {
                // 红色T恤 迷彩裤 黑色鞋子 金属腰带 棒球帽　
                player.mEquipList.Add(101080001);
                player.mEquipList.Add(101060001);
                player.mEquipList.Add(101020001);
                player.mEquipList.Add(101050001);
                player.mEquipList.Add(101040001);
            }
        }
        else
        {
            // Only astWearInfo[0] is read, matching the single player requested. The list is
            // non-empty afterwards, so later selections skip the request.
            for (int i = 0; i < WearInfoRsp.astWearInfo[0].iCount; i++)
            {
                player.mEquipList.Add(WearInfoRsp.astWearInfo[0].ResID[i]);
            }
        }
        RefreshPlayerAvatar(player);
        return true;
    }

    // 显示乐谱详细信息
    void OnClickSongInfo()
    {
        RankSys vRankSys = CGameRoot.GetGameSystem<RankSys>();
        if (null == vRankSys)
        {
            return;
        }

        // Details open only on the song board; other boards ignore the click.
        if (vRankSys.CurrentRankType == RankController.RankType.Song)
        {
            CGameRoot.GetGameSystem<CFootprint>().CacheSysData(null);

           CompositionInfoSys vCompositionSys = CGameRoot.GetGameSystem<CompositionInfoSys>();

            if (vCompositionSys == null)
            {
                return;
            }

            // GetPlayer must find the player, whose level is cast to int and passed with the
            // player id and the row's song id.
            vCompositionSys.ShowCompositionInfo(playerId, (int)CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(playerId).level, songGID);
        }
    }
    // 更新信息详细信息按钮
    void UpdateSongInfoBtn()
    {
        RankSys vRankSys = CGameRoot.GetGameSystem<RankSys>();
        if (null == vRankSys)
        {
            return;
        }

        // On the selected song-board row, the info button takes the place of the score label and
        // type sprite; in every other case the score and type show and the button is hidden.
        if ((vRankSys.CurrentRankType == RankController.RankType.Song) && mIsSelected == true)
        {
            mSongInfoBtn.SetActive(true);
            label_Score.gameObject.SetActive(false);
            sprite_Type.gameObject.SetActive(false);
        }
        else
        {
            mSongInfoBtn.SetActive(false);
            label_Score.gameObject.SetActive(true);
            sprite_Type.gameObject.SetActive(true);
        }
    }
    
    // 设置排名
    public void SetRank(int num)
    {
        // Ranks of zero or below leave both widgets unchanged.
        if (num <= 0)
        {
            return;
        }

        // Ranks 1 to 3 show a medal sprite and hide the label. For num 5, the sprite is hidden and
        // the label shows 5 in the GameScore art font.
        if (num <= 3)
        {
            sprite_Rank.gameObject.SetActive(true);
            label_Rank.gameObject.SetActive(false);
            if (num == 1)
            {
                sprite_Rank.spriteName = "Gold";
            }
            else if (num == 2)
            {
                sprite_Rank.spriteName = "Silver";
            }
            else if (num == 3)
            {
                sprite_Rank.spriteName = "Bronze";
            }
        }
        else if (num > 3)
        {
            sprite_Rank.gameObject.SetActive(false);
            label_Rank.gameObject.SetActive(true);
            label_Rank.text = ArtFontTrans.GetStringFormNum(EArtFontType.GameScore, num);
        }
    }
    // 设置排行榜相关热度
    public void SetScore(Player player, RankController.RankType type)
    {
        // The score comes from the player field that matches the board and is cast to int. Both
        // popularity boards read the weekly popularity field, and Count shows 0.
        int score = 0;
        switch (type)
        {
            case RankController.RankType.Song:
                score = (int)player.worldRank.singScore.score;
                break;
            case RankController.RankType.Power:
                score = (int)player.worldRank.noteScore.score;
                break;
            case RankController.RankType.Pop_Week:
            case RankController.RankType.Pop_Month:
                score = (int)player.ullThisWeekPopularity;
                break;
            case RankController.RankType.Wealth:
                score = (int)player.ullWealth;
                break;
            default:
                break;
        }
        label_Score.text = score.ToString();
    }

    // 设置排行类型
    public void SetRankType(RankController.RankType type)
    {
        switch (type)
        {
            case RankController.RankType.Song:
                sprite_Type.spriteName = "redu";
                break;
            case RankController.RankType.Power:
                sprite_Type.spriteName = "shili";
                break;
            case RankController.RankType.Pop_Week:
            case RankController.RankType.Pop_Month:
                sprite_Type.spriteName = "renq";
                break;
            case RankController.RankType.Wealth:
                sprite_Type.spriteName = "caifu1";
                break;
            default:
                // Unknown types clear the sprite rather than keep the previous one.
                sprite_Type.spriteName = string.Empty;
                break;
        }
    }

    // 更新歌曲信息
    public void UpdateSongData(Player player, ulong sGID, uint songResId, RankController.RankType rankType, int dataIndex, int showValue)
    {
        // When the song record is missing, the title falls back to this text inside 《》; non-song
        // boards skip the lookup entirely.
        string songName = "未知";
        if (rankType == RankController.RankType.Song)
        {
            ResTable.Song_Client vSongRecord = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(6, songResId);
            if (vSongRecord != null)
            {
                songName = CUtility.TdrBytesToString(vSongRecord.szSongName);
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("《{0}》", songName);
            label_SongName.text = builder.ToString();

            songGID = sGID;
        }
        
        UpdatePlayerData(player, rankType, dataIndex, showValue);
    }
    public void UpdatePlayerData(Player player, RankController.RankType rankType, int dataIndex, int showValue)
    {
        // 主动屏蔽用户
        if (player == null)
        {
            // A null player leaves the row showing its previous data.
            return;
        }

        // The reference comparison with PlayerSys.self decides whether UpdateBGImage uses the self
        // background.
        mIsSelf = player == CGameRoot.GetGameSystem<PlayerSys>().self;
        playerId = player.id;

        // 构造名称
        if (player.name == null || player.name == string.Empty)
        {
            player.name = string.Empty;
        }
        
        UpdateBGImage();
        SetRankType(rankType);
        label_Score.text = showValue.ToString();
        // dataIndex is zero-based, so the row at index 0 is shown as rank 1.
        UIListAssist.SetRank(sprite_Rank, label_Rank, dataIndex + 1);

        // On the song board, the name goes to label_Name and the song label keeps the title. On
        // other boards, the name is written into label_SongName and label_Name is hidden, so that
        // label shows the name.
        if (rankType == RankController.RankType.Song)
        {
            label_Name.text = player.name;
            label_Name.enabled = true;

            // 加载头像
            PlayerPlatformInfo.Instance.Set(EIconPoolType.Rank, player, label_Name, texture_Profile, headCtrl);
        }
        else
        {
            label_SongName.text = player.name;
            label_Name.enabled = false;
            // 加载头像
            PlayerPlatformInfo.Instance.Set(EIconPoolType.Rank, player, label_SongName, texture_Profile, headCtrl);
        }

        // Row 0 is selected by default and loads its avatar; every other row is deselected and its
        // background redrawn.
        if (dataIndex == 0)
        {
            OnDefaultSelect();
        }
        else
        {
            Select = false;
            UpdateBGImage();
        }
    }

    public void UpdateBGImage()
    {
        // The local player's row gets its own background. Normal and hover sprites are set to the
        // same name so hovering does not change it, and the highlight follows mIsSelected.
        string stSpriteName = mIsSelf ? "listBG_self" : "listBG_normal";
        imageButton_Background.target.spriteName = stSpriteName;
        imageButton_Background.normalSprite = imageButton_Background.target.spriteName;
        imageButton_Background.hoverSprite = imageButton_Background.target.spriteName;

        sprite_Select.gameObject.SetActive(mIsSelected);
    }
}
