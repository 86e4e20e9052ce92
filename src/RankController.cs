/*
 * Controls the leaderboard screen around the list. UpdateCtrl reads mRankType and mRangeType and
 * syncs the range toggles. It shows the friend toggle only for the weekly popularity and wealth
 * boards, and fills in the settlement text, rule text and score-type label. It then moves the
 * selection effect onto whichever board toggle is on and picks the title sprite, sizing the title
 * widget to that sprite. Nothing here reacts when mRankType or mRangeType changes, so UpdateCtrl
 * has to be called again after either is set.
 */
using System;
using UnityEngine;

// ------------------------
// 排行榜界面控制脚本
// ------------------------
public class RankController : CBaseUICtrl
{
    public UIButton button_Back;                    // 返回按钮
    // 按榜单类型切换
    public UIToggle toggle_PopWeek;                 // 人气周
    public UIToggle toggle_PopMonth;                // 人气月
    public UIToggle toggle_Song;                    // 新歌榜
    public UIToggle toggle_Power;                   // 实力榜
    public UIToggle toggle_Pop;                     // 人气榜
    public UIToggle toggle_Wealth;                  // 财富榜
    // 按范围类型切换
    public UIToggle toggle_Global;                  // 全球
    public UIToggle toggle_City;                    // 同城
    public UIToggle toggle_Nearby;                  // 附近
    public UIToggle toggle_Friend;                  // 好友
    public UILabel label_SettlementTips;            // 本周/本月结算区域更新倒计时

    public RankListController mRankListController;  // 排行榜列表脚本
    // 规则相关
    public UILabel label_RuleDesc;
    // 排行类型（热度/实力/人气/财富)
    public UILabel label_RankType;
    // 标题
    public UISprite sprite_Title;                   // 榜单名称
    public GameObject widget_PopSelect;             // 人气榜子类型选择界面
    // 排行数据类型
    public enum RankType
    {
        Song,
        Power,
        Pop_Week,
        Pop_Month,
        Wealth,
        Count
    };
    public RankType mRankType = RankType.Song;
    // 排行范围类型
    public enum RangeType
    {
        Globla,
        City,
        Friend,
        Nearby,
    }
    public RangeType mRangeType = RangeType.Globla;
    // 分数类型
    public enum Type
    {
        Unknown,
        Sing,
        Note,
        Pop,
    }
    public InfiniteListPopulator m_InfinitList;     // 排行榜列表
    // 切换榜单时的选中特效
    public GameObject seletEffect;
    // 显示没有排行榜时的提示
    public UILabel m_noRankTips;

    void Start()
    {

    }

    void Awake()
    {

    }

    void Update()
    {

    }

    public void UpdateCtrl()
    {
        // Only Globla and Friend switch a toggle on; City and Nearby leave the range toggles
        // unchanged.
        switch (mRangeType)
        {
            case RangeType.Globla:
                toggle_Global.value = true;
                break;
            case RangeType.Friend:
                toggle_Friend.value = true;
                break;
            default:
                break;
        }
        
        // 当前显示周榜/财富榜 需要显示好友按钮
        if(mRankType == RankType.Wealth || mRankType == RankType.Pop_Week)
        {
            toggle_Friend.gameObject.SetActive(true);
        }
        else
        {
            toggle_Friend.gameObject.SetActive(false);           
        }

        string stRuleDesc = "[ffc060]规则说明：[ffffff]";

        string stRankSuffix = string.Empty;
        switch (mRankType)
        {
            case RankType.Song:
                // The countdown text comes from GameTime.TimeLeft for Friday at 6:00, the six-hour
                // TimeSpan. The [FF9100] and [-] markup colours only that part of the label.
                label_SettlementTips.text = "[FF9100]" + GameTime.TimeLeft(System.DayOfWeek.Friday, new TimeSpan(6, 0, 0)) + "[-]后结算本周排行榜";
                label_RuleDesc.text = stRuleDesc + "本周新歌榜按照作品热度进行排行，给作品点赞可以增加作品热度!";
                label_RankType.text = "热度";
                break;
            case RankType.Power:
                // Monthly boards show a fixed notice instead of a countdown, and wealth shows that
                // it never resets.
                label_SettlementTips.text = "每月1日结算，大家加油哦！";
                label_RuleDesc.text = stRuleDesc + "本月实力榜按照您本月所有已上传作品的热度总和进行排名！";
                label_RankType.text = "实力";
                break;
            case RankType.Pop_Week:
                label_SettlementTips.text = "[FF9100]" + GameTime.TimeLeft(System.DayOfWeek.Friday, new TimeSpan(6, 0, 0)) + "[-]后结算本周排行榜";
                label_RuleDesc.text = stRuleDesc + "人气榜按照您收到礼物所增加的人气值进行排名。";
                label_RankType.text = "人气";
                break;
            case RankType.Pop_Month:
                label_SettlementTips.text = "每月1日结算，大家加油哦！";
                label_RuleDesc.text = stRuleDesc + "人气榜按照您收到礼物所增加的人气值进行排名。";
                label_RankType.text = "人气";
                break;
            case RankType.Wealth:
                label_SettlementTips.text = "财富值永久累计！";
                label_RuleDesc.text = stRuleDesc + "财富榜按照您给作品点赞和给他人送礼的消费数进行排名。";
                label_RankType.text = "财富";
                break;
            default:
                break;
        }
        label_RuleDesc.text += stRankSuffix;

        UpdateSelectEffect();
        UpdateTitle();
    }

    private void UpdateSelectEffect()
    {
        // The toggles are checked in the order song, power, popularity. When none of them is on,
        // the effect goes to the wealth toggle whether or not that toggle is on.
        float rankSeleteEffectX;
        float rankSeleteEffectY;
        // 选中特效跟随选中的按钮移动
        if (toggle_Song.value)
        {
            rankSeleteEffectX = toggle_Song.transform.position.x;
            rankSeleteEffectY = toggle_Song.transform.position.y;
        }
        else if (toggle_Power.value)
        {
            rankSeleteEffectX = toggle_Power.transform.position.x;
            rankSeleteEffectY = toggle_Power.transform.position.y;
        }
        else if (toggle_Pop.value)
        {
            rankSeleteEffectX = toggle_Pop.transform.position.x;
            rankSeleteEffectY = toggle_Pop.transform.position.y;
        }
        else
        {
            rankSeleteEffectX = toggle_Wealth.transform.position.x;
            rankSeleteEffectY = toggle_Wealth.transform.position.y;
        }

        // The effect follows the toggle's world x and y, while z is forced to 0.
        seletEffect.transform.position = new Vector3(rankSeleteEffectX, rankSeleteEffectY, 0.0f);
    }

    private void UpdateTitle()
    {
        switch (mRankType)
        {
            case RankType.Song:
                sprite_Title.spriteName = "benzhouxinge";
                break;
            case RankType.Power:
                sprite_Title.spriteName = "benyueshilibang";
                break;
            case RankType.Pop_Week:
            // Weekly and monthly popularity share one title sprite.
            case RankType.Pop_Month:
                sprite_Title.spriteName = "renqititle";
                break;
            case RankType.Wealth:
                sprite_Title.spriteName = "caifutitle";
                break;
            default:
                break;
        }

        // After the sprite changes, the left anchor offset is set to 0 and the right to the atlas
        // sprite's width, so the title widget's width follows the chosen sprite. With both anchors
        // on the same target edge, a 240-pixel sprite gives a widget 240 wide. ResetAnchors
        // applies the new offsets.
        UIWidget iw = sprite_Title.gameObject.GetComponent<UIWidget>();
        if (iw)
        {
            int titleSpriteWidth = sprite_Title.GetAtlasSprite().width;
            iw.leftAnchor.absolute = 0;
            iw.rightAnchor.absolute = (int)titleSpriteWidth;
            iw.ResetAnchors();
        }
    }
}
