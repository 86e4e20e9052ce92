/// <summary>
/// Guide kinds with explicit values from -1 to 6; declaration order differs from value order, since
/// 3 is listed before 2.
/// </summary>
public enum EGuiderType
{
    EGuiderNone                     = -1,
        
    ERoleCreateGuider               = 0,    // 角色创建

    ESoundGamingGuider              = 1,    // 游戏引导

    ESoundGamingProcessGuider       = 3,    // 发声引导过程
    ERhythmGuider                   = 2,    // 节奏赛道引导
    ECharmGuider                    = 4,    // 魅力值引导

    EMainPageGuider                 = 5,    // 主界面引导
    ERoomHallGuider                 = 6,    // 主界面大厅引导
}
