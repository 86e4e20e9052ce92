// 游戏内置事件key
public enum ESysEvent
{
    /// <summary>
    /// Keys count up from TableLoaded = 0 in list order; inserting a key renumbers all later ones,
    /// so add new keys at the end.
    /// </summary>
    TableLoaded = 0,    // 表加载
    GamePause,          // Game Pause
    AwakeFromPauseStart,// Game 从后台恢复
    AwakeFromPauseEnd,

    BehavStart,         // Behav开始
    BehavLast,          // Behav收尾
    BehavLeave,         // Behav离开
    BehavEnd,           // Behav退出

    PartyInterUIEnter,  // 派队TaskAssignment界面进入
    PartyInterUILeave,  // 派队TaskAssignment界面离开
    PartyInterShowStart,// 派对界面展示开始
    PartyInterShowEnd,  // 派对界面展示结束
    PartyRoleIn,        // 派对场景角色加入
    PartyRoleOut,       // 派对场景角色离开

    ChangeAvatar,           // 更改形象
    FriendsMoneyChange,     // 用户金钱信息变更
    LoadDefaultAvatarFinish,// 下载默认头像完成
    LoginOut,       //正在退出游戏消息
    
    // RHYTHM
    RhythmDead,     // 节奏游戏Dead
    RhythmTrackEnd, // 节奏游戏walk
    SoundGamingEnd, // 节奏游戏押键结束
    
    // None Rhythm
    PaPaDead,           // PaPaDead
    PaPaTrackEnd,       // PaPa Track End
    PaPaSectionBegin,   // Section开始
    PaPaSectionEnd,     // Section结束

    SettingMusicChange,     // Setting模块 背景音乐改变
    SettingSoundEffectChange,   // Setting模块 音效改变
    SettingDisplayModeChange,   // Setting模块 显示模式改变
    
    PopupMenuFinish,    // Checker播放完成
    GuiderPopupFinish,  // Guider播放完成

    NetDisconnected,
    ExitMsgBoxShow, //退出游戏
    
    // Item和Equipment相关
    BagClothingChange,      // Bag界面用户装备Dirty
    BagPropChange,          // Bag界面用户道具Dirty
    ShopBuyPropResult,      // Shop界面的购买道具操作回复
    
    // 成就系统相关
    TaskUpdate,             // Task进度更新
    
    // AttrInfo
    AttrInfoUpdate,
    AttrRankUp,
    
    EnterLevelUp,
    LeaveLevelUp,
    StartSing,
    MainPageGuiData,
    UpdateBGM,
    SongSelectGuideDone,
    LoginNoticeOver,
    PromptWindowDestroy,
    GameStateChangeLobby,
}
