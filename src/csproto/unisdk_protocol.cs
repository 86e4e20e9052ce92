/*
 * Defines the integer codes for identifier and account kinds, encryption and authentication modes,
 * and the game's roles, rooms, messages, mail, ranks, tasks and notices. It also declares one
 * interface that joins the byte-array packing contracts to overloads built on TdrWriteBuf and
 * TdrReadBuf. The enums hold no logic, so what matters is each member's number. A member with no
 * explicit value takes the previous value plus one, so inserting a member shifts every later
 * implicit value.
 */
namespace csproto
{
using tsf4g_tdr_csharp;


// TypeDefine


    public enum TSF4G_ID 
    {
        /// <summary>
        /// NONE is 0, which is also the value an uninitialised field of this enum type holds. The
        /// three real kinds take 1 to 3.
        /// </summary>
        TSF4G_ID_NONE = 0,
        TSF4G_ID_UINT32 = 0x1,
        TSF4G_ID_UINT64 = 0x2,
        TSF4G_ID_STRING = 0x3,
    };

    //统一SDK账号体系
    public enum TSF4G_ACCOUNT //账号类型定义，类型一定要和后台统一，否则作失败处理
    {
        TSF4G_ACCOUNT_NONE = 0,
        TSF4G_ACCOUNT_QQ_UIN = 1,	// 使用手机号登陆的手Q账号	（R）
        /// <summary>
        /// After the first real member at 1, the account kinds jump to 0x1002 and 0x1003 (4098 and
        /// 4099). Validation therefore cannot treat the set as one contiguous range.
        /// </summary>
        TSF4G_ACCOUNT_WX_OPENID = 0x1002,		// 微信账号	OpenID用户ID	（R）
        TSF4G_ACCOUNT_QQ_OPENID = 0x1003,	// 手Q账号	OpenID用户ID	（R）
    };

    /// <summary>
    /// The encryption modes run from 0 to 5 with no gaps, so a value is defined exactly when NONE
    /// &lt;= v &lt;= RSA.
    /// </summary>
    public enum TSF4G_SEC_ENC 
    {
        TSF4G_SEC_NONE = 0,
        TSF4G_SEC_TEA = 1,
        TSF4G_SEC_QQ = 2,
        TSF4G_SEC_AES = 3,
        TSF4G_SEC_AES2 = 4,
        TSF4G_SEC_RSA = 5
    };//加密方式

    public enum TSF4G_SEC_AUTH 
    {
        TSF4G_SEC_AUTH_NONE = 0,
        TSF4G_SEC_AUTH_QQV1 = 0x1,//通过V2认证使用
        TSF4G_SEC_AUTH_QQV2 = 0x2,
        TSF4G_SEC_AUTH_QQUNIFIED = 0x3,//通过V2认证使用
        TSF4G_SEC_AUTH_AP = 0x4,
        TSF4G_SEC_AUTH_PT = 0x5,
        /// <summary>
        /// The authentication modes form two groups: 1 to 5, and 0x1001 to 0x1003 (4097 to 4099),
        /// the same 0x1000 band the account kinds use. A check on a mode has to accept both ranges.
        /// </summary>
        TSF4G_SEC_AUTH_WX_O2_CODE = 0x1001,		//微信OAUTH2的code	（R）	字符串
        TSF4G_SEC_AUTH_WX_O2_RTK = 0x1002,		//微信OAUTH2的refreshToken	（R）	字符串
        TSF4G_SEC_AUTH_QQ_O2_ATK = 0x1003,
    };//认证方式

}

namespace csproto
{

using tsf4g_tdr_csharp;


// MetaLib

    public interface tsf4g_csharp_interface : IPackable, IUnpackable
    {
        /// <summary>
        /// An implementer supplies these three members plus the byte-array pack and unpack
        /// inherited from IPackable and IUnpackable. Every pack and unpack overload takes the same
        /// cutVer argument.
        /// </summary>
        TdrError.ErrorType construct();
        /// <summary>
        /// The buffer objects are passed by ref, so an implementation may assign a new TdrWriteBuf
        /// or TdrReadBuf to the caller's variable, not only fill the existing one.
        /// </summary>
        TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer);
        TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer);
    }


    /// <summary>
    /// Roles start at 1, so ADMIN is 2 and MEMBER is 3. The enum default, 0, names no role.
    /// </summary>
    public enum E_ROLE_TYPE 
    {
        E_ROLE_TYPE_OWNER = 1,   //房主
        E_ROLE_TYPE_ADMIN,	    //管理员
        E_ROLE_TYPE_MEMBER,		//普通房间成员
    };

    /// <summary>
    /// REQ is 1, ACCEPT 2, REJECT 3 and MAX 4. A value v is a real state only when MIN &lt; v &lt;
    /// MAX.
    /// </summary>
    public enum E_ACTION_STATE 
    {
        E_ACTION_STATE_MIN = 0,
        E_ACTION_STATE_REQ,			//请求
        E_ACTION_STATE_ACCEPT,		//接受
        E_ACTION_STATE_REJECT,		//拒绝
        E_ACTION_STATE_MAX
    };

    /// <summary>
    /// Both the network and operator enums count up from 1, so their WIFI members are each 4, but
    /// they are separate types.
    /// </summary>
    public enum CS_NETWORK_TYPE 
    {
        CS_NETWORK_TYPE_2G = 1,
        CS_NETWORK_TYPE_3G,
        CS_NETWORK_TYPE_4G,
        CS_NETWORK_TYPE_WIFI,
    };

    public enum CS_OPERATORS_TYPE 
    {
        CS_OPERATORS_TYPE_YD = 1,
        CS_OPERATORS_TYPE_LT,
        CS_OPERATORS_TYPE_DX,
        CS_OPERATORS_TYPE_WIFI,
    };

    /// <summary>
    /// The levels take 1, 2 and 3 implicitly. A zero value matches no level.
    /// </summary>
    public enum CS_ROOM_SONG_LEVEL 
    {
        CS_ROOM_SONG_SIMPLE = 1,		//简单
        CS_ROOM_SONG_NORMAL,		//普通
        CS_ROOM_SONG_HARD,		    //困难
    };

    public enum CS_ROOM_GAME_MODEL
    {
        CS_ROOM_GAME_JIGU = 1,
        CS_ROOM_GAME_LIANWU = 2,
    };

    /// <summary>
    /// WAITING has no explicit value, so it is 0 and is the default for a new field. LOADING is 1,
    /// PLAYING 2, and MAX is 3, one past the last real state.
    /// </summary>
    public enum E_ROOM_STATE 
    {
        E_ROOM_STATE_WAITING,		//等待
        E_ROOM_STATE_LOADING,		//正在加载
        E_ROOM_STATE_PLAYING,		//正在游戏
        E_ROOM_STATE_MAX
    };

    /// <summary>
    /// WAIT is 0 and the default, READY is 1, and MAX is 2, one past the last.
    /// </summary>
    public enum E_ROOM_PLAYER_STATE 
    {
        E_ROOM_PLAYER_STATE_WAIT,	//等待
        E_ROOM_PLAYER_STATE_READY,	//准备
        E_ROOM_PLAYER_STATE_MAX
    };

    /// <summary>
    /// JOIN is 0 and every LEAVE_ member lies between 1 and 5, so any nonzero value up to 5 is one
    /// of the LEAVE_ cases. MAX takes 6 implicitly.
    /// </summary>
    public enum E_ROOM_PLAYER_CHG_TYPE 
    {
        E_ROOM_PLAYER_CHG_JOIN = 0,							//加入
        E_ROOM_PLAYER_CHG_LEAVE_KICK = 1,					//踢出
        E_ROOM_PLAYER_CHG_LEAVE_SYSTEM = 2,					//系统
        E_ROOM_PLAYER_CHG_LEAVE_SELF = 3,					//自己退出
        E_ROOM_PLAYER_CHG_LEAVE_PLAY_TIMEOUT = 4,			//游戏超时
        E_ROOM_PLAYER_CHG_LEAVE_LOAD_TIMEOUT = 5,			//加载超时
        E_ROOM_PLAYER_CHG_MAX,
    };

    /// <summary>
    /// Real message types lie strictly between MIN 0 and MAX, which takes 5 implicitly.
    /// </summary>
    public enum CS_MSG_TYPE
    {
        CS_MSG_TYPE_OF_MIN = 0,                    //非法消息类型
        CS_MSG_TYPE_OF_GIFT_NOTIFY = 1,            //道具消息
        CS_MSG_TYPE_OF_COMM_NOTIFY = 2,            //通用消息通知
        CS_MSG_TYPE_OF_REMARK_NOTIFY = 3,          //关注通知
        CS_MSG_TYPE_OF_C2C = 4,                    //聊天消息
        CS_MSG_TYPE_OF_MAX                         //占位,无特殊含义
    };

    public enum CS_MSG_ELEMENT_TYPE
    {
        CS_ET_TEXT = 1,							   //文本
        CS_ET_FACE = 2,                            //表情
        CS_ET_CUSTOM = 3,						   //自定义消息
    };

    /// <summary>
    /// The chat kinds are 1 to 4, bracketed by MIN 0 and MAX, which is implicitly 5.
    /// </summary>
    public enum ECsChatType
    {
        CS_CHAT_TYPE_MIN = 0,
        CS_CHAT_TYPE_WHISPER = 1,
        CS_CHAT_TYPE_ROOM = 2,
        CS_CHAT_TYPE_NEARBY = 3,
        CS_CHAT_TYPE_PAY = 4,
        CS_CHAT_TYPE_MAX,
    };

    /// <summary>
    /// OFFLINE takes 2 implicitly. Zero matches neither member.
    /// </summary>
    public enum CS_MSG_STATUS_TYPE
    {
        CS_ONLINE_MSG = 1,
        CS_OFFLINE_MSG,
    };

    //实时动态节点类型
    public enum CS_SNS_TYPE
    {
        CS_SNSTYPE_SHOWOFF = 1,                    //秀一下
        CS_SNSTYPE_INVITE = 2,                     //邀请
        CS_SNSTYPE_SHARE = 3,                      //分享
    };

    /// <summary>
    /// EMPTY is 0, so a position field that is never set reads as empty.
    /// </summary>
    public enum CS_POSITION_STATE
    {
        CS_POSITION_TYPE_EMPTY = 0,                            //空位
        CS_POSITION_TYPE_MALE = 1,                             //男嘉宾
        CS_POSITION_TYPE_FEMALE = 2,                           //女嘉宾
        CS_POSITION_TYPE_LOCK = 3,                             //锁定
    };

    public enum CS_MAIL_SUBTYPE
    {
        CS_MAIL_SUBTYPE_COMMON = 1,                             //普通系统邮件(如升级等)
        CS_MAIL_SUBTYPE_MSG_TEXT = 2,                           //信件
    };
    public enum CS_MAIL_TYPE
    {
        /// <summary>
        /// SYS is 0 and is therefore the default. The kinds run 0 to 8 with no gaps.
        /// </summary>
        CS_MAIL_TYPE_SYS = 0,
        CS_MAIL_TYPE_FRIEND_ENERGY = 1,
        CS_MAIL_TYPE_FRIEND_ASK = 2,
        CS_MAIL_TYPE_GIFT_NORMAL = 3,
        CS_MAIL_TYPE_GIFT_LUXURY = 4,
        CS_MAIL_TYPE_LOVEPOINT = 5,
        CS_MAIL_TYPE_GIFT_PRESCORE_NORMAL = 6,
        DB_MAIL_TYPE_GIFT_PRESCORE_LUXURY = 7,
        CS_MAIL_TYPE_MSG = 8,
    };
    
    public enum GIFT_ERROR_CODE
    {
        /// <summary>
        /// The only member is -1, so this enum relies on a signed underlying int. A
        /// default-initialised field reads as 0, which this enum does not name.
        /// </summary>
        GIFT_ERROR_CODE_COMMON = -1
    };

    /// <summary>
    /// This enum numbers SING from 0, while CS_GLOBAL_RANK_TYPE below numbers it from 1. For
    /// example, a cast of GLOBAL_RANK_DANCE (1) gives CS_GLOBAL_RANK_SING, so converting between
    /// the two enums needs an explicit mapping.
    /// </summary>
    public enum GLOBAL_RANK_TYPE
    {
        GLOBAL_RANK_SING = 0,
        GLOBAL_RANK_DANCE= 1,
        GLOBAL_RANK_POPULAR=2,
        GLOBAL_RANK_LAST_WEEK_POPULAR = 3,
        GLOBAL_RANK_WEALTH = 4,
        GLOBAL_RANK_MAX
    };

    public enum CS_GLOBAL_RANK_TYPE
    {
        CS_GLOBAL_RANK_MIN = 0,
        CS_GLOBAL_RANK_SING = 1,
        CS_GLOBAL_RANK_DANCE = 2,
        CS_GLOBAL_RANK_TOTAL_POPULAR = 3,
        CS_GLOBAL_RANK_WEEK_POPULAR = 4,
        CS_GLOBAL_RANK_MONTH_POPULAR = 5,
        CS_GLOBAL_RANK_WEEK_NEWWORK = 6,
        CS_GLOBAL_RANK_MONTH_SINGER = 7,
        CS_GLOBAL_RANK_WEALTH = 8,
        /// <summary>
        /// SINGLES and LEADING sit at 1000000 and 2000000, far outside 0 to 8, so a check limited
        /// to 0..8 excludes them.
        /// </summary>
        CS_GLOBAL_RANK_SINGLES = 1000000,
        CS_GLOBAL_RANK_LEADING = 2000000,
    };

    public enum ECsTaskEventType
    {
        CS_TASK_EVENT_TYPE_MIN = 0,
        CS_TASK_EVENT_START_SING = 1,                      //演唱开始
        CS_TASK_EVENT_FINISH_SING = 2,                     //演唱结束
        CS_TASK_EVENT_START_RHYTHM = 3,                    //跳舞开始
        CS_TASK_EVENT_FINISH_RHYTHM = 4,                   //跳舞结束
        CS_TASK_EVENT_TEACHER_TURN_AROUND = 5,             //指导他人
        CS_TASK_EVENT_FINISH_UPLOAD_SONG = 6,              //上传新歌
        CS_TASK_EVENT_BUY_AVATAR = 7,                      //购买外观
        CS_TASK_EVENT_RECHARGE_AVATAR = 8,                 //使用外观
        CS_TASK_EVENT_GIVE_FRIEND_GIFT = 9,                //赠送好友道具
        CS_TASK_EVENT_GIVE_FRIEND_ENERGY = 10,              //赠送好友体力
        CS_TASK_EVENT_UPDATE_CHARM_POINT = 11,              //增加魅力
        CS_TASK_EVENT_UPDATE_POPULAR_POINT = 12,            //增加人气
        CS_TASK_EVENT_INC_POPULAR = 13,                     //获得人气
        CS_TASK_EVENT_OPEN_CHOOSE_SONG_UI = 14,             //打开选歌界面
        CS_TASK_EVENT_UPDATE_LEVEL = 15,                    //等级提升
        CS_TASK_EVENT_UPDATE_STAR_LIGHT = 16,               //星光值变化
        CS_TASK_EVENT_INC_STAR_LIGHT = 17,                  //获得星光值
        CS_TASK_EVENT_FINISH_NEWBIE = 18,                   //完成新手任务
        CS_TASK_EVENT_FOLLOW = 19,                          //新增关注
        CS_TASK_EVENT_VIEW_SONG = 20,                       //点击热门歌曲
        CS_TASK_EVENT_LIKE_SONG = 21,                       //喜欢歌曲
        CS_TASK_EVENT_FINISH_TASK = 22,                     //完成任务
        CS_TASK_EVENT_GIVE_LOVEPOINT = 23,                  //送爱意值
        CS_TASK_EVENT_CREATE_ROOM = 24,                     //创建房间
        CS_TASK_EVENT_JOIN_ROOM = 25,                       //进入房间
        CS_TASK_EVENT_INVITE_ROOM = 26,                     //邀请进入房间
        CS_TASK_EVENT_ROOM_START_DANCE = 27,                //房间跳舞开始
        CS_TASK_EVENT_ROOM_FINISH_DANCE = 28,               //房间跳舞结束
        CS_TASK_EVENT_VIEW_PLAYER_HOMEPAGE = 29,            //查看个人主页
        CS_TASK_EVENT_REFRESH_AWARD_TASK = 30,              //刷新可领取奖励任务
        CS_TASK_EVENT_UPDATE_BEFOLLOW = 31,                 //增加被关注数量
        CS_TASK_EVENT_STRANGE_USE_CHG = 32,                 //使用奇趣装扮
        CS_TASK_EVENT_SHARE_ROOM_ACCOUNT = 33,              //房间模式开嗓比赛后分享结果
        CS_TASK_EVENT_SHARE_SONG = 34,                      //分享歌曲
        CS_TASK_EVENT_ADD_WEALTH = 35,                      //增加财富值
        CS_TASK_EVENT_UPDATE_TOTAL_BELIKE = 36,             //增加被喜欢数
        CS_TASK_EVENT_ACCEPT_TASK = 37,                     //接受任务

        /// <summary>
        /// Numbering continues from 37 with no gap.
        /// </summary>
        CS_TASK_EVENT_GODEQUIP_UPGRADE_LEVEL = 38,          //装备升级
        CS_TASK_EVENT_GODEQUIP_UPGRADE_STEP = 39,           //装备进阶
        CS_TASK_EVENT_LOTTERY = 40,                         //抽奖
        CS_TASK_EVENT_GET_GODEQUIP = 41,                    //获得装备(抽奖得到)
        CS_TASK_EVENT_ROOM_RANK = 42,                       //排位赛，开嗓排行榜


        CS_TASK_EVENT_SKILLATTR_UPDATE_LEVEL = 43,          //属性升级

        /// <summary>
        /// MAX follows 43 implicitly, so it is 44, one past the last real event.
        /// </summary>
        CS_TASK_EVENT_TYPE_MAX
    };

     public enum ECsTaskAwardFlagType
    {
        /// <summary>
        /// INIT (1) sits between INVALID (0) and UNABLE (2). The values are ordered 0 to 4 but
        /// carry no arithmetic meaning beyond equality.
        /// </summary>
        CS_TASK_AWARD_FLAG_INVALID = 0,                    //无效
        CS_TASK_AWARD_FLAG_INIT = 1,                       //初始状态,仅用于中间状态
        CS_TASK_AWARD_FLAG_UNABLE = 2,                     //任务不可领取
        CS_TASK_AWARD_FLAG_ABLE   = 3,                     //任务可领取但未领取
        CS_TASK_AWARD_FLAG_ALREADY = 4,                    //已领取
    };

    public enum CS_NOTIFY_ABILITYATTR_TYPE
    {
        /// <summary>
        /// The notice kinds run 0 to 3, so WEALTH is also the default value.
        /// </summary>
        CS_NOTIFY_ABILITYATTR_TYPE_WEALTH = 0,
        CS_NOTIFY_ABILITYATTR_TYPE_STARLIGHT = 1,
        CS_NOTIFY_ABILITYATTR_TYPE_OFFLINE_STARLIGHT = 2,
        CS_NOTIFY_ABILITYATTR_TYPE_OFFLINE_POPULARITY = 3,
    };

    public enum CS_NOTIFY_SEC_LIMIT_INFO_TYPE
    {
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_MIN = 0,
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_NO_INCOME = 1,
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_SING = 2,
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_DANCE = 3,
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_ROOM = 4,
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_RANK = 5,
        /// <summary>
        /// MAX takes 6 implicitly, one past RANK at 5. MIN 0 and MAX bracket the real kinds 1 to 5.
        /// </summary>
        CS_NOTIFY_SEC_LIMIT_INFO_TYPE_MAX,
    };

}
