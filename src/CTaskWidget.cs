using UnityEngine;

/// <summary>
/// 每个任务节点的控制
/// </summary>
public class CTaskWidget : MonoBehaviour
{
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel Desc;

    /// <summary>
    /// 进度
    /// </summary>
    public UIProgressBar Progress;

    /// <summary>
    /// 进度值
    /// </summary>
    public UILabel Value;

    /// <summary>
    /// 领取按钮
    /// 未完成时 Text 显示： 可获取
    /// 完成时 Text 显示： 领取
    /// 领取后 Text 显示：已领取
    /// </summary>
    public UIButton PlayBtn;

    /// <summary>
    /// 领取按钮的背景图
    /// </summary>
    public UISprite GetBg;

    /// <summary>
    /// 已领取部分的背景图
    /// </summary>
    public UISprite GotBg;

    /// <summary>
    /// 显示图
    /// </summary>
    public UIRoller AwardSprite;

    /// <summary>
    /// 显示名字
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 奖励文本显示
    /// </summary>
    public UILabel AwardLbl;

    /// <summary>
    /// 任務狀態
    /// </summary>
    public UISprite DoubleFlag;

    /// <summary>
    /// 获取奖励文本显示
    /// </summary>
    public UISprite AwardType;

    /// <summary>
    /// 任務目標標題
    /// </summary>
    public UILabel TitleLable;

    /// <summary>
    /// Unlike the public fields above, this is private without SerializeField, so Unity does not
    /// save it and each instance starts at 0.
    /// </summary>
    int goalID;
}
