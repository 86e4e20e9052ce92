/*
 * Numeric codes for configuration tables read through a TDR loading interface: global variables,
 * equipment, shops, songs, tasks, notices, skill attributes, items, lotteries and rewards.
 * tsf4g_csharp_interface gives each loadable record a construct call and two load overloads, one
 * over a raw byte array and one over a TdrReadBuf, all returning a TdrError.ErrorType. Every enum
 * member carries an explicit value; many enums start at 1 with no 0 member, so default(T) on them
 * yields an unnamed 0. Some enums bracket their range with MIN or MAX sentinels.
 */
using System.Xml.Serialization;


namespace ResTable
{
    /// <summary>
    /// Any record type implementing this interface can be built and filled through the same three
    /// calls, so a caller holding only the interface type can handle different table rows alike.
    /// </summary>
    public interface tsf4g_csharp_interface
    {
        /// <summary>
        /// Takes no input and reports its outcome only through the returned ErrorType.
        /// </summary>
        tsf4g_tdr_csharp.TdrError.ErrorType construct();
        /// <summary>
        /// buffer and usedSize are passed by ref, so an implementation can write a count back
        /// through usedSize and can even replace the caller's array reference; size and cutVer are
        /// passed by value.
        /// </summary>
        tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer);
        /// <summary>
        /// srcBuf is passed by ref, so any reassignment of it inside load reaches the caller's
        /// variable.
        /// </summary>
        tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer);
    }

    /// <summary>
    /// Keys 1 to 6 name global settings; a value of 0 names none.
    /// </summary>
    public enum EResGlobalVarType
    {
        RES_GLOBAL_VAR_LIKESONG_DISLIKE_GOLD_COST = 0x01,
        RES_GLOBAL_VAR_LIKESONG_DISLIKE_LIMIT = 0x02,
        RES_GLOBAL_VAR_AWARD_TASK_REFRESH_NEED_GOLD = 0x03,
        RES_GLOBAL_VAR_DAILY_TASK_OPEN_LEVEL = 0x04,
        RES_GLOBAL_VAR_AWARD_TASK_OPEN_LEVEL = 0x05,
        RES_GLOBAL_VAR_MAIN_TASK_OPEN_LEVEL = 0x06,
    }

    /// <summary>
    /// S is 1 and C is 4, so a lower number is a higher level; this S is not Evaluation.S, which is
    /// 2.
    /// </summary>
    public enum EResEquipLevel
    {
        RES_EQUIP_LEVEL_S = 0x01,
        RES_EQUIP_LEVEL_A = 0x02,
        RES_EQUIP_LEVEL_B = 0x03,
        RES_EQUIP_LEVEL_C = 0x04,
    }

    /// <summary>
    /// Single member at 1; EResEqupAttribute is likewise one member at 1.
    /// </summary>
    public enum EResEquipAttrType
    {
        RES_EQUIP_ATTR_EXPADDITION = 0x01,
    }

    /// <summary>
    /// Four attributes, 1 to 4, with no 0 member.
    /// </summary>
    public enum EResAttr
    {
        RES_ATTR_DONGGAN = 0x01,
        RES_ATTR_YANCHANG = 0x02,
        RES_ATTR_WUDAO = 0x03,
        RES_ATTR_QIZHI = 0x04,
    }

    /// <summary>
    /// PERCENTAGE is 1 and VALUE is 2; no member is 0.
    /// </summary>
    public enum EResNumbericTypeUnit
    {
        RES_NUMBERIC_PERCENTAGE = 0x01,
        RES_NUMBERIC_VALUE = 0x02,
    }

    /// <summary>
    /// FREE is 1, then two gold tiers (2, 3) and three diamond tiers (4 to 6).
    /// </summary>
    public enum EResLikeSongType
    {
        RES_LIKE_SONG_TYPE_FREE = 0x01,
        RES_LIKE_SONG_TYPE_GOLD_1 = 0x02,
        RES_LIKE_SONG_TYPE_GOLD_2 = 0x03,
        RES_LIKE_SONG_TYPE_DIAMOND_1 = 0x04,
        RES_LIKE_SONG_TYPE_DIAMOND_2 = 0x05,
        RES_LIKE_SONG_TYPE_DIAMOND_3 = 0x06,
    }

    public enum EResEqupAttribute
    {
        RES_ATTRIBUTE_CHARM = 0x01,
    }

    /// <summary>
    /// Colors 1 to 5 in declared order; 0 names no color.
    /// </summary>
    public enum EResPopularityTitleColor
    {
        RES_POPULARITY_COLOR_WHITE = 0x1,   /* 白色 */
        RES_POPULARITY_COLOR_GREEN = 0x2,   /* 绿色 */
        RES_POPULARITY_COLOR_BLUE = 0x3,    /* 蓝色 */
        RES_POPULARITY_COLOR_PURPLE = 0x4,   /* 紫色 */
        RES_POPULARITY_COLOR_GOLD = 0x5    /* 金色 */
    }

    /// <summary>
    /// The hex values 0x1 to 0xA equal the decimal numbers 1 to 10 in the list above.
    /// </summary>
    public enum EResSecondShopType
    {
       /* SHOP分类中时装和饰品细分类型由原来的4种扩充为：
        1,	RES_SHOPTPYE_SECOND_HAIR	時装	头饰	
        2,	RES_SHOPTPYE_SECOND_FACE	時装	脸饰	
        3,	RES_SHOPTPYE_SECOND_TOP	時装	上装	
        4,	RES_SHOPTPYE_SECOND_BOTTOM	時装	下装	
        5,	RES_SHOPTPYE_SECOND_SHOE	時装	夹脚	
        6,	RES_SHOPTPYE_SECOND_ FACING	時装	面饰	
        7,	RES_SHOPTPYE_SECOND_ BACK	時装	背饰	
        8,	RES_SHOPTPYE_SECOND_ INHAND	饰品	手持道具	
        9,	RES_SHOPTPYE_SECOND_ BADGE	饰品	胸前徽章	
        10,	RES_SHOPTPYE_SECOND_Other	饰品	其他	
        
        配置顺序中奖游戏里主角的顺序来配置，方便查看。
        
        */
        RES_SHOPTPYE_SECOND_HAIR = 0x01,
        RES_SHOPTPYE_SECOND_FACE  = 0x2,
        RES_SHOPTPYE_SECOND_TOP = 0x3,
        RES_SHOPTPYE_SECOND_BOTTOM = 0x4,
        RES_SHOPTPYE_SECOND_SHOE = 0x5,
        RES_SHOPTPYE_SECOND_FACING = 0x6,
        RES_SHOPTPYE_SECOND_BACK = 0x7,
        RES_SHOPTPYE_SECOND_INHAND = 0x8,
        RES_SHOPTPYE_SECOND_BADGE = 0x9,
        RES_SHOPTPYE_SECOND_Other = 0xA

    }

    public enum EResFirstShopType
    {
        RES_SHOPTPYE_FIRST_CLOSE = 0x01,
        RES_SHOPTPYE_FIRST_LINK = 0x02,
    }

    /// <summary>
    /// Grades rise in steps of 1000 from D 31000 to SSS 37000, the opposite order to Evaluation;
    /// for an Evaluation value g the code here is 37000 - 1000 * g, e.g. S: 37000 - 2000 = 35000.
    /// </summary>
    public enum EResEvalType
    {
        RES_EVAL_TYPE_D = 31000,
        RES_EVAL_TYPE_C = 32000,
        RES_EVAL_TYPE_B = 33000,
        RES_EVAL_TYPE_A = 34000,
        RES_EVAL_TYPE_S = 35000,
        RES_EVAL_TYPE_SS = 36000,
        RES_EVAL_TYPE_SSS = 37000,
    }

    /// <summary>
    /// Subtracting 1 gives the CommonEnum.Song.Difficulty value of the same name, e.g. NORMAL 0x2 -
    /// 1 = 1 = Normal.
    /// </summary>
    public enum EResSongDiffType
    {
        RES_SONG_DIFF_TYPE_EASY = 0x1,	/* 简单 */
    	RES_SONG_DIFF_TYPE_NORMAL = 0x2,   /* 一般 */
    	RES_SONG_DIFF_TYPE_HARD = 0x3,     /* 困难 */
    }

    /// <summary>
    /// MAX (6) is one past ORANGE (5), so valid colors are 1 up to but not including MAX.
    /// </summary>
    public enum EResCourseColorType
    {
        RES_COURSE_COLOR_WHITE = 0x01,
        RES_COURSE_COLOR_GREEN = 0x02,
        RES_COURSE_COLOR_BLUE = 0x03,
        RES_COURSE_COLOR_PURPLE = 0x04,
        RES_COURSE_COLOR_ORANGE = 0x05,
        RES_COURSE_COLOR_MAX = 0x06,
    }

    /// <summary>
    /// Four task kinds, 1 to 4; the task target values below are a separate numbering with their
    /// own MIN and MAX.
    /// </summary>
    public enum EResTaskType
    {
	    RES_TASK_TYPE_DAILY = 0x01,
	    RES_TASK_TYPE_AWARD = 0x02,
	    RES_TASK_TYPE_MAIN = 0x03,
        RES_TASK_TYPE_SKILLATTR = 0x04,
    }

    /// <summary>
    /// MIN (0) and MAX (0x3D, 61) are sentinels around the targets 0x01 to 0x3C, which run without
    /// gaps, so a check MIN &lt; t &lt; MAX accepts exactly the named targets; a new target at 0x3D
    /// needs MAX raised to keep this.
    /// </summary>
    public enum EResTaskTargetType
    {
	    RES_TASK_TARGET_TYPE_MIN = 0,
	    RES_TASK_TARGET_WIN_COUNT_IN_DANCE_REACH = 0x1, //舞蹈模式下胜利N次
	    RES_TASK_TARGET_TEACHER_TURN_AROUND_IN_SING_REACH = 0x2,    //清唱模式下导师翻牌N次
	    RES_TASK_TARGET_SING_REACH = 0x3,	//清唱K次
	    RES_TASK_TARGET_UPLOAD_SONG_REACH = 0x4,	//上传上传M首歌曲
	    RES_TASK_TARGET_INVITE_FRIEND_DANCE_REACH = 0x5,	//组队模式下邀请N个好友进行演唱
	    RES_TASK_TARGET_SING_GRADE_REACH = 0x6,	//清唱评分A的次数达到C次
	    RES_TASK_TARGET_BUY_INDICATE_AVATAR_REACH = 0x7,	//购买指定头像
	    RES_TASK_TARGET_PRESENT_INDICATE_GIFT_REACH = 0x8,	//赠送指定礼物C个
	    RES_TASK_TARGET_CHARM_POINT_REACH = 0x9,	//主播魅力值<着陆点数> 达到 <着陆点> T 点。
	    RES_TASK_TARGET_POPULAR_POINT_REACH = 0x0A,	//主播人气值<触发点数> 达到 <触发点> N 点。
	    RES_TASK_TARGET_TODAY_INC_POPULAR_REACH = 0x0B,         //主播今日增加X人气值
        RES_TASK_TARGET_OPEN_CHOOSE_SONG_UI = 0x0C,         //打开选歌界面
        RES_TASK_TARGET_LEVEL_REACH = 0x0D,             //主播等级达到3级
        RES_TASK_TARGET_FINISH_NEWBIE = 0x0E,           //完成新手流程
        RES_TASK_TARGET_FOLLOW_REACH = 0x0F,           //关注X个用户
        RES_TASK_TARGET_HISTORY_FOLLOW_REACH = 0x10,    //累计关注X个用户
        RES_TASK_TARGET_VIEW_SONG_REACH = 0x11,         //累计浏览X首歌
        RES_TASK_TARGET_LIKE_SONG_REACH = 0x12,         //累计点赞X首歌
    	RES_TASK_TARGET_FINISH_TASK_REACH = 0x13,           //完成任务X个
        RES_TASK_TARGET_GIVE_LOVEPOINT_REACH = 0x14,         //赠送亲密度X点
        RES_TASK_TARGET_CREATE_ROOM_REACH = 0x15,           //创建任意房间
        RES_TASK_TARGET_JOIN_ROOM_REACH = 0x16,       //加入任意房间
        RES_TASK_TARGET_INVITE_ROOM_REACH = 0x17,          //邀请好友加入房间
        RES_TASK_TARGET_REFRESH_AWARD_TASK_REACH = 0x18,        //刷新悬赏任务
        RES_TASK_TARGET_VIEW_PLAYER_HOMEPAGE_REACH = 0x19,     //查看X个好友主页
        RES_TASK_TARGET_SING_HISTORY_BELIKED_REACH = 0x1A,      //清唱时累积被点赞X次
        RES_TASK_TARGET_HISTORY_BELIKED_REACH = 0x1B,            //历史被点赞达到X次
        RES_TASK_TARGET_HISTORY_WEALTH_REACH = 0x1C,                //历史财富达到X
        RES_TASK_TARGET_SING_MISS_NO_MORE_THAN = 0x1D,      //清唱时miss不超过X次
        RES_TASK_TARGET_SING_ACCU_GRADE_REACH = 0x1E,       //清唱时累计得分达到X
        RES_TASK_TARGET_ACC_TURNAROUND_REACH = 0x1F,       //累计导师翻牌达到X次
        RES_TASK_TARGET_ACC_BEGIVE_INDICATE_GIFT_REACH = 0x20,     //累计收到XX礼物达X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_MISS_NO_MORE_THAN = 0x21,   //XX模式下miss不超过X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_GRADE_REACH = 0x22,          //XX模式下得分达到X
        RES_TASK_TARGET_INDICATE_PLAY_MODE_PERFECT_REACH = 0x23,         //XX模式下Perfect达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_GREAT_REACH = 0x24,        //XX模式下Great达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_AMAZING_REACH = 0x25,    //XX模式下Amazing达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_DIFFICULTY_REACH = 0x26,
        RES_TASK_TARGET_INDICATE_PLAY_MODE_STARLEVEL_REACH = 0x27,        //XX模式下（SSS）歌曲上星达到X星
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_MISS_REACH = 0x28,            //累计XX模式下miss达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_GRADE_REACH = 0x29,           //累计XX模式下获得分数达到X
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_PERFECT_REACH = 0x2A,      //累计XX模式下Perfect达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_GREAT_REACH = 0x2B,   //累计XX模式下Great达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_AMAZING_REACH = 0x2C,   //累计XX模式下Amazing达到X次
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_DIFFICULTY_REACH = 0x2D,
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_STARLEVEL_REACH = 0x2E,      //累计XX模式下（SSS）歌曲上星达到X星
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_ROUND_REACH = 0x2F,
        RES_TASK_TARGET_INDICATE_PLAY_MODE_DIFF_GRADE_REACH = 0x30,
        RES_TASK_TARGET_SHARE_SONG_REACH = 0x31,                            //分享社交达到X  
        RES_TASK_TARGET_SHARE_ROOM_ACCOUNT_REACH = 0x32,                    //累计在房间分享X次   
        RES_TASK_TARGET_USE_CHG_FUNC_REACH = 0x33,                          //使用X个变声功能   
        RES_TASK_TARGET_INDICATE_TURN_AROUND_REACH = 0x34,                  //翻牌数累计达到X
        RES_TASK_TARGET_GODEQUIP_LEVEL_REACH = 0x35,                  //指定神器等级达到X级
        RES_TASK_TARGET_GODEQUIP_STEP_REACH = 0x36,                //指定神器阶数达到X阶
        RES_TASK_TARGET_INC_WEALTH_REACH = 0x37,                //累计获得财富达到X
        RES_TASK_TARGET_INDICATE_LOTTERY_CNT_REACH = 0x38,      //累计进行【指定抽奖类型】抽奖次数达到【X】
        RES_TASK_TARGET_OWN_INDICATE_GODEQUIP = 0x39,       //拥有【指定神器】
        RES_TASK_TARGET_ROOM_INDICATE_MODE_RANK_REACH = 0x3A,  //在指定模式的房间中获得指定排名
        RES_TASK_TARGET_INDICATE_SKILLATTR_LEVEL_REACH = 0x3B, //【能力属性】达到X级
        RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_STARLEVEL_GRADE_REACH = 0x3C,//累计专家模式星级和得分和达到X

	    RES_TASK_TARGET_TYPE_MAX = 0x3D,      //最大值
    }

    /// <summary>
    /// Destinations run 0x01 to 0x0e without gaps; the lowercase hex digits are the same numbers,
    /// 10 to 14 for 0x0a to 0x0e.
    /// </summary>
    public enum EResTaskGotoTargetType
    {
	    RES_TASK_GOTO_ROOM_LIST = 0x01,	//房间列表
	    RES_TASK_GOTO_PICK_SONG = 0x02,	//选歌界面
	    RES_TASK_GOTO_PASS_TEST = 0x03,	//通告界面确认
	    RES_TASK_GOTO_BAG = 0x04,	//包裹界面
	    RES_TASK_GOTO_SHOP= 0x05,	//商城界面
        RES_TASK_GOTO_DANAMIC_CHANGE_PAGE = 0x06,     //动态切换至用户主页
        RES_TASK_GOTO_DANAMIC_GAME_CHANGE_FRIEND_PAGE = 0x07, //动态切换至游戏朋友页
        RES_TASK_GOTO_DANAMIC_PLATFORM_CHANGE_FRREND_PAGE = 0x08, //动态切换至平台好友页
        RES_TASK_GOTO_SOCIAL_GAME_FRIEND_CHANGE_PAGE = 0x09,    //社交切换至游戏朋友页
        RES_TASK_GOTO_SOCIAL_PLATFORM_CHANGE_FRREND_PAGE = 0x0a,    //社交切换至平台好友页
        RES_TASK_GOTO_RANK = 0x0b,
        RES_TASK_GOTO_HEART_BLESS = 0x0c,
        RES_TASK_GOTO_MAGIC_HOUSE = 0x0d,
        RES_TASK_GOTO_IDOL_CAREER = 0x0e,
    }

    /// <summary>
    /// EVERYTIME is 1, FIRST_LOGIN 2, ONCE 3; none is 0, so an unset field names no popup type.
    /// </summary>
    public enum EResNoticePopupType
    {
        RES_NOTICE_POPUP_TYPE_EVERYTIME = 0x01,    /* 每次访问 */
        RES_NOTICE_POPUP_TYPE_FIRST_LOGIN = 0x02,  /* 每天第一次访问 */
        RES_NOTICE_POPUP_TYPE_ONCE = 0x03         /* 只弹出一次 */
    }

    /// <summary>
    /// WX_AND_QQ is 3, the bitwise OR of WX (1) and QQ (2), so testing (value &amp; 1) != 0 matches
    /// WX and WX_AND_QQ alike.
    /// </summary>
    public enum EResNoticePlatformType
    {
        RES_NOTICE_PLATFORM_TYPE_WX = 0x01, /* 微信专服 */
        RES_NOTICE_PLATFORM_TYPE_QQ = 0x02, /* QQ专服 */
        RES_NOTICE_PLATFORM_TYPE_WX_AND_QQ = 0x03         /* 微信和QQ均为此服 */
    }

    /// <summary>
    /// Same layout as the platform codes: 3 is IOS (1) | ANDROID (2). These IOS and Android numbers
    /// equal csproto.CS_DEVICE_TYPE's, unlike ePlatformID's 102 and 101.
    /// </summary>
    public enum EResNoticeSystemType
    {
        RES_NOTICE_SYSTEM_TYPE_IOS = 0x01, /* IOS */
        RES_NOTICE_SYSTEM_TYPE_ANDROID = 0x02, /* Android */
        RES_NOTICE_SYSTEM_TYPE_IOS_AND_ANDROID = 0x03         /* IOS和Android */
    }

    /// <summary>
    /// Notice kinds 1 to 3, none at 0.
    /// </summary>
    public enum EResNoticeType
    {
        RES_NOTICE_TYPE_ACTION = 0x01,    /* 活动 */
        RES_NOTICE_TYPE_UPDATE = 0x02,    /* 更新*/
        RES_NOTICE_TYPE_SERVER_MAINTAIN = 0x03         /* 服务器维护 */
    }

    /// <summary>
    /// URGENT has the smallest value, so sorting notices by ascending priority number puts URGENT
    /// first and LOW (4) last.
    /// </summary>
    public enum EResNoticePriorityType
    {
        RES_NOTICE_PRIORITY_TYPE_URGENT = 0x1,	//紧急
	    RES_NOTICE_PRIORITY_TYPE_HIGH = 0x2,    //高
	    RES_NOTICE_PRIORITY_TYPE_MIDDLE = 0x3,	//中等
        RES_NOTICE_PRIORITY_TYPE_LOW = 0x4	        //低
    }

    /// <summary>
    /// Limit kinds run 1 to 8 without gaps.
    /// </summary>
    public enum EResSkillAttrLimitType
    {
	    RES_ATTR_LIMIT_PLAYER_LVL = 0x1,   /* 玩家级别 */
	    RES_ATTR_LIMIT_CHARM_LVL  = 0x2,    /* 魅力值的级别 */
	    RES_ATTR_LIMIT_CHANGGONG_LVL = 0x3, /* 唱功的级别 */
	    RES_ATTR_LIMIT_WUYI_LVL = 0x4,      /* 舞艺的级别 */
	    RES_ATTR_LIMIT_CAILI_LVL = 0x5,     /* 财力的级别 */
	    RES_ATTR_LIMIT_REQING_LVL = 0x6,    /* 热情的级别 */
	    RES_ATTR_LIMIT_QIZHI_LVL = 0x7,     /* 气质的级别 */
        RES_ATTR_LIMIT_JIQIAO_LVL = 0x8     /* 机巧的级别 */
    }

    /// <summary>
    /// NONE is 0 and MAX (0x0C, 12) is one past ADD_DANCE_VALUE (0x0B), so named effects other than
    /// the sentinels lie in 1 to 11, and a fresh field starts as NONE.
    /// </summary>
    public enum EResAttrEffectType
    {
	    RES_ATTR_EFFECT_TYPE_NONE   =  0x0, /* 无作用 */
	    RES_ATTR_EFFECT_ADD_MEILI   = 0x1, /* 魅力:增加魅力值的获取 */
	    RES_ATTR_EFFECT_ADD_REDU   = 0x2, /* 热度:增加副唱最大热度 */
	    RES_ATTR_EFFECT_MISS_GREAT  =0x3, /* 普通:一定次数后把判断成miss改为至少也是Great等级*/
	    RES_ATTR_EFFECT_ADD_CAIFU   = 0x4, /* 财富:增加财富 */
	    RES_ATTR_EFFECT_ADD_INITIAL_REDU = 0x5, /* 人气：增加副唱的初始热度 */
        RES_ATTR_EFFECT_ADD_RENQI        = 0x6,/* 人气：对消耗人气值的道具有折扣作用*/
	    RES_ATTR_EFFECT_GREAT_PERFECT = 0x7,/* 普通:把Great判断为Perfect */
	    RES_ATTR_EFFECT_TURN_TRIGGER = 0x8,	/* 财富：判断翻牌的触发概率*/
        RES_ATTR_EFFECT_ADD_SING_VALUE = 0x09,/* 唱功：演唱过程中哪一些等级下加成是多少 */
        RES_ATTR_EFFECT_MAX_COMBO      = 0x0A, /* 普通:开局连击的次数 */
        RES_ATTR_EFFECT_ADD_DANCE_VALUE= 0x0B, /* 舞艺：演唱过程中哪一些等级下加成是多少 */
        RES_ATTR_EFFECT_MAX            = 0x0C
    }

    /// <summary>
    /// Item kinds run 1 to 11 (0x0b) with no gap.
    /// </summary>
    public enum EResItemType
    {
        RES_ITEM_TYPE_GOLD = 0x01,
        RES_ITEM_TYPE_ENERGY = 0x02,
        RES_ITEM_TYPE_DIAMOND = 0x03,
        RES_ITEM_TYPE_SCORE = 0x04,
        RES_ITEM_TYPE_GIFT = 0x05,
        RES_ITEM_TYPE_FLOWER = 0x06,
        RES_ITEM_TYPE_AVATAR = 0x07,
        RES_ITEM_TYPE_COMMON_ITEM = 0x08,
        RES_ITEM_TYPE_LOVE_POINT = 0x09,
        RES_ITEM_TYPE_EXP = 0x0a,
        RES_ITEM_TYPE_SKILL_ATTR_UPGRADE = 0x0b,    //能力属性升级道具
    }

    /// <summary>
    /// Codes 1 and 2 share names and numbers with csproto.CS_ACTIVITY_TYPE; 3 to 5 exist only here.
    /// </summary>
    public enum EResActivityType
    {
        RES_ACT_DAILY_LOGIN_GIFT = 1,
        RES_ACT_GAME_EXTRA_BONUS = 2,
        RES_ACT_DAILY_FIRST_CHARGE = 3,
        RES_ACT_PERIOD_FIRST_CHARGE = 4,
        RES_ACT_CHARGE_ADDUP_GIFT = 5,
    }

    /// <summary>
    /// BASE is written in decimal and the others in hex; the three are just 1, 2 and 3.
    /// </summary>
    public enum EResActionType//特权表位置
    {
	    RES_ACTION_TYPE_BASE = 1,
	    RES_ACTION_TYPE_GIFT = 0x02,
	    RES_ACTION_TYPE_ALL_GIFT = 0x03,
    }

    /// <summary>
    /// MIN (0) and MAX (8) bracket the privileges 1 to 7, the same sentinel pattern as the task
    /// targets.
    /// </summary>
    public enum EResVipPrivilegeType
    {
        RES_VIP_PRIVILEGE_TYPE_MIN = 0x00,
        RES_VIP_PRIVILEGE_TYPE_FREE_LIKE_SONG_COUNT = 0x01,
        RES_VIP_PRIVILEGE_TYPE_BONUS_EXP    = 0x02,
        RES_VIP_PRIVILEGE_TYPE_FELLOW_LIMIT = 0x03,
        RES_VIP_PRIVILEGE_TYPE_DAILY_TASK_GOLD_EXTRA = 0x04,   //每日任务ID金币奖励百分比增加
        RES_VIP_PRIVILEGE_TYPE_AWARD_TASK_REFRESH_COUNT = 0x05,   //领取悬赏任务次数刷新
        RES_VIP_PRIVILEGE_TYPE_VIP_AWARTAR = 0x06,    //拥有VIP专属头像
        RES_VIP_PRIVILEGE_TYPE_VIP_ROOM = 0x07,      //拥有VIP专属房间
        RES_VIP_PRIVILEGE_TYPE_MAX = 0x08,
    }

    /// <summary>
    /// Fourteen conditions, 0x1 to 0xE, with no gaps and no 0.
    /// </summary>
    public enum EResFloorPassCondType
    {
        RES_FLOOR_PASS_COND_TYPE_NO_DIE = 0x1,
        RES_FLOOR_PASS_COND_TYPE_FULL_BLOOD = 0x2,
        RES_FLOOR_PASS_COND_TYPE_HP_MORE = 0x3,
        RES_FLOOR_PASS_COND_TYPE_MISS_LESS = 0x4,
        RES_FLOOR_PASS_COND_TYPE_GREAT_LESS = 0x5,
        RES_FLOOR_PASS_COND_TYPE_PERFECT_HIGH = 0x6,
        RES_FLOOR_PASS_COND_TYPE_PERFECT_MORE = 0x7,
        RES_FLOOR_PASS_COND_TYPE_BATTER_HIGH = 0x8,
        RES_FLOOR_PASS_COND_TYPE_BATTER_MORE = 0x9,
        RES_FLOOR_PASS_COND_TYPE_EVAL_HIGH = 0xA,
        RES_FLOOR_PASS_COND_TYPE_SCORE_MORE = 0xB,
        RES_FLOOR_PASS_COND_TYPE_ALL_BATTER = 0xC,
        RES_FLOOR_PASS_COND_TYPE_AMAZING_HIGH = 0xD,
        RES_FLOOR_PASS_COND_TYPE_AMAZING_MORE = 0xE,   /* Amazing数超过 */
    }

    /// <summary>
    /// 0X01 is the same value as 0x01; C# accepts either case in the hex prefix.
    /// </summary>
    public enum EResNewbieType
    {
        RES_NEWBIE_TYPE_SING_CORE = 0X01,   /* 清唱正常唱得分 */
        RES_NEWBIE_TYPE_DANCE_CORE = 0x2,   /* 舞蹈模式下需要的分数 */
        RES_NEWBIE_TYPE_SING_PROCESS = 0x3, /* 清唱完成 */
        RES_NEWBIE_TYPE_CHARM_VALUE = 0x4,  /* 魅力值需要达到 */
        RES_NEWBIE_TYPE_ROOM = 0x5,  /* 房间新手流程 */
        RES_NEWBIE_TYPE_ROOM_HALL = 0x6,  /* 房间大厅新手流程 */
    }

    /// <summary>
    /// Slots run 1 to 14 (0xE); ALL (1) and CLOSE (2) come before the body-part slots 3 to 14.
    /// </summary>
    public enum EResSecondEquipType
    {
        RES_EQUIPTPYE_SECOND_ALL = 0x01,
        RES_EQUIPTPYE_SECOND_CLOSE = 0x02,
        RES_EQUIPTPYE_SECOND_FACE = 0x3,	//头
        RES_EQUIPTPYE_SECOND_TOP = 0x4,	//单衣
        RES_EQUIPTPYE_SECOND_HAND = 0x5,	//手臂

        RES_EQUIPTPYE_SECOND_BOTTOM = 0x6,	//单裤
        RES_EQUIPTPYE_SECOND_LEG = 0x7,	//腿
        RES_EQUIPTPYE_SECOND_SHOE = 0x8,	//鞋

        RES_EQUIPTPYE_SECOND_TAIL = 0x9,	//尾巴
        RES_EQUIPTPYE_SECOND_BADGE = 0xA,	//脖子前下侧
        RES_EQUIPTPYE_SECOND_INHAND = 0xB,	//手持部位
        RES_EQUIPTPYE_SECOND_FACEING = 0xC,//脸上
        RES_EQUIPTPYE_SECOND_BACK = 0xD,	//背部
        RES_EQUIPTPYE_SECOND_FOOTMARK = 0xE,	//脚底
    }

    /// <summary>
    /// First-level types are CLOSE 1 and LINK 2; EResFirstShopType uses the same two numbers.
    /// </summary>
    public enum EResFirstEquipType
    {
        RES_EQUIPTPYE_FIRST_CLOSE = 0x01,
        RES_EQUIPTPYE_FIRST_LINK = 0x02
    }

    /// <summary>
    /// Lottery kinds 1 to 3; LOVEPOINT (2) here and the LOVE_POINT item type (9) are separate
    /// numbers.
    /// </summary>
    public enum EResLotteryType
    {
        RES_LOTTERY_TYPE_AVATARSHOW = 0x01,    /* 秀场抽奖 */
        RES_LOTTERY_TYPE_LOVEPOINT = 0x02,     /* 亲密度抽奖 */
        RES_LOTTERY_TYPE_PETSHOW = 0x03        /* 宠物抽奖 */
    }

    public enum EResLotteryCharacter
    {
        RES_LOTTERY_CHARACTER_NEW = 0x01,    /* new */
        RES_LOTTERY_CHARACTER_TIME_LIMIT = 0x02      /* 限时 */
    }

    /// <summary>
    /// Award levels rise with the number: NORMAL 1, PRECIOUS 2, UNUSUAL 3.
    /// </summary>
    public enum EResLotteryAwardLevel
    {
        RES_LOTTERY_AWARD_LEVEL_NORMAL = 0x01, 	/* 一般 */
        RES_LOTTERY_AWARD_LEVEL_PRECIOUS = 0x02,  /* 稀有 */
        RES_LOTTERY_AWARD_LEVEL_UNUSUAL = 0x03  /* 珍稀 */
    }

    /// <summary>
    /// COUNT is 1 and TIME_LIMIT 2; EResLotteryCharacter also uses 2 for its time-limit member.
    /// </summary>
    public enum EResLotteryAwardUnit
    {
        RES_LOTTERY_AWARD_UNIT_COUNT = 0x01,    /* 数量 */
        RES_LOTTERY_AWARD_UNIT_TIME_LIMIT = 0x02      /* 限时 */
    }

    public enum EResGiftScopeType
    {
        RES_GIFT_SCOPE_ALL = 0x01,    /* 所有人 */
        RES_GIFT_SCOPE_PLAYER = 0x02      /* 播主 */
    }

    /// <summary>
    /// KEY is 0, so default(EResPropFirstClass) is KEY rather than an unnamed value, and a zeroed
    /// field reads as a key.
    /// </summary>
    public enum EResPropFirstClass
    {
        RES_PROP_FIRST_CLASS_KEY                     = 0x0,				//钥匙
        RES_PROP_FIRST_CLASS_SPEAKER                 = 0x01,			//大喇叭
        RES_PROP_FIRST_CLASS_GIFT_BOX                = 0x02,			//礼包

        /*-----技能属性-----*/
        RES_PROP_FIRST_CLASS_ATTR_CARD               = 0x03,			//技能属性卡
        RES_PROP_FIRST_CLASS_ATTR_ADVANCE            = 0x04,			//技能属性升阶卡
    }

    /// <summary>
    /// NONE is 0, so a second class left at default reads as NONE; values 0x03 to 0x0B fall under
    /// the skill-attribute block.
    /// </summary>
    public enum EResPropSecClass
    {
        RES_PROP_SEC_CLASS_NONE                      = 0x0,
    	RES_PROP_SEC_CLASS_YITAI                     = 0x01,			//遗台钥匙
    	RES_PROP_SEC_CLASS_JIQIAO                    = 0x02,			//机巧钥匙

    	/*-----技能属性-----*/
    	RES_PROP_SEC_CLASS_ATTR_MEILI                = 0x03,		//魅力
    	RES_PROP_SEC_CLASS_ATTR_CHANGGONG            = 0x04,		//唱功
    	RES_PROP_SEC_CLASS_ATTR_WUYI                 = 0x05,		//舞艺
    	RES_PROP_SEC_CLASS_ATTR_REQING               = 0x06,		//热情
    	RES_PROP_SEC_CLASS_ATTR_JIQIAO               = 0x07,		//机巧
    	RES_PROP_SEC_CLASS_ATTR_CAILI                = 0x08,		//财力
    	RES_PROP_SEC_CLASS_ATTR_QIZHI                = 0x09,		//气质
    	RES_PROP_SEC_CLASS_ATTR_SHENWANG             = 0x0A,		//声望
        RES_PROP_SEC_CLASS_ATTR_LINGDONG             = 0x0B		    //灵动
    }

    /// <summary>
    /// ALL (3) is MALE (1) | FEMALE (2), so (gender &amp; MALE) != 0 holds for both MALE and ALL.
    /// </summary>
    public enum EResGender
    {
        RES_GENDER_MALE	= 0x01,
        RES_GENDER_FEMALE	= 0x02,
        RES_GENDER_ALL		= 0x03
    }

    /// <summary>
    /// NO is 0, so a default value means no.
    /// </summary>
    public enum HaveFirstDoubleLuckValue
    {
        RES_DOUBLE_LUCK_VALUE_NO = 0x0,
        RES_DOUBLE_LUCK_VALUE_YES = 0x01
    }

    public enum EResAwardActType
    {
        RES_AWARD_ACT_TYPE_CONT_LOGIN = 0x01,	//连续登陆类型
        RES_AWARD_ACT_TYPE_FORTEEN_LOGIN = 0x02, //十四天登陆类型
    }
}
