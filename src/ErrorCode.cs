/// <summary>
/// Holds the program's numeric result codes as public static int fields. The declarations carry no
/// initializers; the static constructor below gives them their values. Codes are grouped by leading
/// digits into blocks, such as 100xxx for account and login, 110xxx for equipment, 120xxx for
/// stages, 160xxx for chat and messages, 500xxx for the mart and 540xxx for rooms. A new code needs
/// both a declaration and an assignment in its feature's block. Because the fields are neither
/// const nor readonly, they cannot be used as constant case labels in a switch, and they can be
/// reassigned at run time; a field the constructor never sets keeps the int default 0.
/// </summary>
public static class ErrorCode
{
    /// <summary>
    /// The constructor never assigns this field or the two below, so all three keep the default 0
    /// and compare equal to each other; zero lies outside every numbered block, which keeps these
    /// success values apart from all assigned codes.
    /// </summary>
    public static int CS_ERR_HOMEPAGE_NO_ERROR;
    public static int CS_MART_BUY_SUCCESS;
    public static int ERR_SUCCESS;
    /// <summary>
    /// The value notes trailing these declarations are text only; the numbers that take effect come
    /// from the static constructor, so a change must be made there, and several declarations
    /// further down carry no note at all.
    /// </summary>
    public static int CS_ERR_ACCOUNT_DATA_NOT_EXIST;// = 100001,
    public static int CS_ERR_ACCOUNT_SYS_ERROR;// = 100002,
    public static int CS_ERR_REGISTER_DB_ERROR;// = 100003,
    public static int CS_ERR_REGISTER_GENDER_INVALID;// = 100004,
    public static int CS_ERR_REGISTER_AVATAR_INVALID;// = 100005,
    public static int CS_ERR_ACCOUNT_IS_BANNED;// = 100006,
    public static int CS_ERR_LOGOUT_NORMAL;// = 100007,
    public static int CS_ERR_LOGOUT_INVALID_ACCTYPE;// = 100008,
    public static int CS_ERR_LOGOUT_GET_ONLINE_FAILED;// = 100009,
    public static int CS_ERR_LOGOUT_CREATE_ONLINE_FAILED;// = 100010,
    public static int CS_ERR_LOGOUT_MODIFY_ONLINE_FAILED;// = 100011,
    public static int CS_ERR_LOGOUT_DB_RESPONSE_ERROR;// = 100012,
    public static int CS_ERR_LOGOUT_LOAD_DATA_FAILED;// = 100013,
    public static int CS_ERR_LOGOUT_CREATE_ACCOUNT_FAILED;// = 100014,
    public static int CS_ERR_LOGOUT_DB_TIMEOUT;// = 100015,
    public static int CS_ERR_LOGOUT_REGISTER_TIMEOUT;// = 100016,
    public static int CS_ERR_LOGOUT_REPEAT_LOGIN;// = 100017,
    public static int CS_ERR_LOGOUT_KICKED_BY_OTHER;// = 100018,
    public static int CS_ERR_LOGOUT_KICK_OTHER_FAILED;// = 100019,
    public static int CS_ERR_LOGOUT_GM_KICK;// = 100020,
    public static int CS_ERR_LOGOUT_HEART_BEAT;// = 100021,
    public static int CS_ERR_LOGOUT_STATUS_TIMEOUT;// = 100022,
    public static int CS_ERR_LOGOUT_PLATFORM_ACCESS_FAILED;// = 100023,
    public static int CS_ERR_LOGOUT_REPEAT_LOGIN_KICK;// = 100024,
    public static int CS_ERR_LOGOUT_SERVER_STOP;// = 100025,
    public static int CS_ERR_LOGOUT_GET_OPENID_MAPPING_FAILED; //= 100026,
    public static int CS_ERR_LOGOUT_CREATE_OPENID_MAPPING_FAILED;// = 100027
    /// <summary>
    /// From here to the newbie award-fail code the declarations have no value note; the constructor
    /// continues the 1000xx sequence for them, giving 100028 through 100038 in declaration order.
    /// </summary>
    public static int CS_ERR_LOGOUT_KICIED_BY_BAN;
    public static int CS_ERR_NOTIFY_NEWBIE_TYPE_ERROR;
    public static int CS_ERR_NOTIFY_NEWBIE_ALREADY;
    public static int CS_ERR_LOGOUT_PAYTOKEN_EXPIRE;
    public static int CS_ERR_LOGOUT_REGISTER_FULL;
    public static int CS_ERR_SING_MODE_LIMITED;
    public static int CS_ERR_DANCE_MODE_LIMITED;
    public static int CS_ERR_RANK_MODE_LIMITED;
    public static int CS_ERR_INCOME_MODE_LIMITED;
    public static int CS_ERR_ROOM_MODE_LIMITED;
    public static int CS_ERR_NOTIFY_NEWBIE_GIVE_AWARD_FAIL;
    /// <summary>
    /// Starts a second account run at 100100, leaving 100039 through 100099 unassigned; the
    /// login-award success code just below is the nonzero value 100101, so it does not equal the
    /// zero-valued success fields above.
    /// </summary>
    public static int CS_ERR_LOGOUT_SYSTEM_ERROR;// = 100100,
    public static int CS_ERR_LOGIN_AWARD_SUCC;
    public static int CS_ERR_LOGIN_AWARD_ERROR;// = 100102,
    public static int CS_ERR_MONTHREBATE_NOT_BUY;
    public static int CS_ERR_MONTHREBATE_IS_EXPIRE;
    public static int CS_ERR_MONTHREBATE_HAS_GET;
    /// <summary>
    /// Wear codes 110001 to 110006 open the equipment block; the last of them has no value note on
    /// its declaration but takes 110006 in the constructor.
    /// </summary>
    public static int CS_ERR_WEAR_EQUIP_REQ_INVALID;// = 110001,
    public static int CS_ERR_WEAR_EQUIP_PART_MASK;// = 110002,
    public static int CS_ERR_WEAR_EQUIP_NOT_IN_BAG;// = 110003,
    public static int CS_ERR_WEAR_EQUIP_NOT_EXIST;// = 110004,
    public static int CS_ERR_WEAR_EQUIP_GENDER_NOT_MATCH;// = 110005,
    public static int CS_ERR_WEAR_EQUIP_NEED_VIP_LEVEL;
    public static int CS_ERR_EQUIP_UPGRADE_NOT_IN_BAG;// = 110101,
    public static int CS_ERR_EQUIP_UPGRADE_NOT_GODEQUIP;// = 110102,
    public static int CS_ERR_EQUIP_UPGRADE_MATERIAL_NOTEXIST;// = 110103,
    public static int CS_ERR_EQUIP_UPGRADE_MATERIAL_EXPIRE;// = 110104,
    public static int CS_ERR_EQUIP_UPGRADE_NOTENOUGH_MONEY;// = 110105,
    public static int CS_ERR_EQUIP_UPGRADE_LEVEL_MAX;// = 110106,
    public static int CS_ERR_EQUIP_UPGRADE_STEP_MAX;// = 110107,
    public static int CS_ERR_EQUIP_UPGRADE_REQ_INVALID;// = 110108,
    public static int CS_ERR_EQUIP_UPGRADE_PAY_FAILED;// = 110109,
    public static int CS_ERR_EQUIP_UPGRADE_STEPEQUIP_NOTFIND;// = 110110,
    public static int CS_ERR_EQUIP_UPGRADE_REMOVE_EQUIP_ERROR;// = 110111,
    public static int CS_ERR_EQUIP_UPGRADE_STORE_EQUIP_ERROR;// = 110112,
    public static int CS_ERR_EQUIP_UPGRADE_NOTENOUGH_LEVEL; //110113
    /// <summary>
    /// Stage codes occupy 120001 through 120010; the declarations here without a value note take
    /// 120006 and 120008 to 120010 in the constructor.
    /// </summary>
    public static int CS_ERR_STAGE_INVALID_PARAM;// = 120001,
    public static int CS_ERR_STAGE_GOLD_NOT_ENOUGH;// = 120002,
    public static int CS_ERR_STAGE_NOT_IN_GAME;// = 120003,
    public static int CS_ERR_STAGE_ENERGY_NOT_ENOUGH;// = 120004,
    public static int CS_ERR_STAGE_INVALID_FLOOR;// = 120005,
    public static int CS_ERR_STAGE_GET_HIGH_SCORE_FAILED;
    public static int CS_ERR_STAGE_NPC_DANCER_ERROR;// = 120007,
    public static int CS_ERR_STAGE_COST_TIME_ERROR;
    public static int CS_ERR_STAGE_LOVEPOINT_NOT_ENOUGH;
    public static int CS_ERR_STAGE_PLAYER_LEVEL_LIMIT;

    /// <summary>
    /// Friend codes run from 130001 to 130006; no 140000 block is declared, so the next group after
    /// this one starts at 150001.
    /// </summary>
    public static int CS_ERR_FRIEND_NOT_FRIEND;// = 130001,
    public static int CS_ERR_FRIEND_NOT_ACCEPT;// = 130002,
    public static int CS_ERR_FRIEND_ALREADY_GIVED;// = 130003,
    public static int CS_ERR_FRIEND_SENDGIVEMAIL_FAIL;// = 130004,
    public static int CS_ERR_FRIEND_SENDASKMAIL_FAIL;// = 130005
    public static int CS_ERR_FRIEND_ALREADY_ASK;// = 130006

    /// <summary>
    /// Task codes fill 150001 through 150023 without gaps and in declaration order, so a name's
    /// position here matches its offset in the constructor.
    /// </summary>
    public static int CS_ERR_AWARD_TASK_FINISH_COUNT_LIMIT;// = 150001,
    public static int CS_ERR_REFRESH_TASK_MONEY_NOT_ENOUGH;// = 150002,
    public static int CS_ERR_INVALID_TASK_PARAM;// = 150003,
    public static int CS_ERR_DRAW_TASK_AWARD_UNABLE;// = 150004,
    public static int CS_ERR_DRAW_TASK_AWARD_ALREADY;// = 150005,
    public static int CS_ERR_DRAW_TASK_AWARD_UPDATE;// = 150006,
    public static int CS_ERR_TRIGGER_TASK_EVENT_INVALID;// = 150007,
    public static int CS_ERR_CANNOT_GET_AWWARD_4_TASK;// = 150008,
    public static int CS_ERR_REFRESH_AWARD_TASK_FAIL;// = 150009,
    public static int CS_ERR_REFRESH_AWARD_FIND_GOLD_CFG;// = 150010,
    public static int CS_ERR_REFRESH_AWARD_FLAG_MISSMATCH;// = 150011,
    public static int CS_ERR_DAILY_TASK_UNOPENED;// = 150012,
    public static int CS_ERR_AWARD_TASK_UNOPENED;// = 150013,
    public static int CS_ERR_MAIN_TASK_UNOPENED;// = 150014,
    public static int CS_ERR_OPEN_NEW_TASK_STAT;// = 150015,
    public static int CS_ERR_OPEN_NEW_TASK_UPDATE;// = 150016,
    public static int CS_ERR_INSTANT_FINISH_TASK_STAT;// = 150017,
    public static int CS_ERR_INSTANT_FINISH_TASK_UPDATE;// = 150018,
    public static int CS_ERR_INSTANT_FINISH_TASK_DISABLE;// = 150019,
    public static int CS_ERR_INSTANT_FINISH_TASK_COST;// = 150020,
    public static int CS_ERR_INSTANT_FINISH_TASK_PAY;// = 150021,
    public static int CS_ERR_INSTANT_FINISH_TASK_PACK;// = 150022,
    public static int CS_ERR_INSTANT_FINISH_TASK_UNPACK;// = 150023

    /// <summary>
    /// Chat codes open the 160xxx block; the message codes below share that block and continue its
    /// count, so the block alone does not tell chat and message errors apart.
    /// </summary>
    public static int CS_ERR_CHAT_INVALID_CHAT_TYPE;// = 160001,
    public static int CS_ERR_CHAT_CACHE_NEARBY_FULL;// = 160002,
    public static int CS_ERR_CHAT_CACHE_PAY_FULL;// = 160003,
    public static int CS_ERR_CHAT_ALL_CHANNEL_FULL;// = 160004,
    public static int CS_ERR_CHAT_PLAYER_NOT_IN_ANY_CHANNEL;// = 160005,
    public static int CS_ERR_CHAT_PLAYER_CHAT_TOO_FREQ;// = 160006,
    public static int CS_ERR_CHAT_PLAYER_CHAT_STATE_ERROR;// = 160007,
    public static int CS_ERR_CHAT_NOT_ENOUGH_DIAMOND;// = 160008,
    public static int CS_ERR_CHAT_PAY_CHAT_PACK_FAIL;// = 160009,
    public static int CS_ERR_CHAT_PAY_CHAT_UNPACK_FAIL;// = 160010,
    public static int CS_ERR_CHAT_PAY_CHAT_PAY_FAIL;// = 160011,
    public static int CS_ERR_CHAT_PLAYER_ALREADY_IN_CHANNEL;// = 160012,
    public static int CS_ERR_CHAT_TSS_SEND_CHECK_FAILED;
    public static int CS_ERR_CHAT_TSS_CHECK_EVIL;
    public static int CS_ERR_CHAT_PAY_CHAT_PAY_REQ_FAIL;
    public static int CS_ERR_CHAT_SEND_CHECK_CHAT_FAIL;
    /// <summary>
    /// This message code and the chat item code after it are given the same number, 160017, and the
    /// next pair both get 160018, so a received value of 160017 matches both names in any equality
    /// test.
    /// </summary>
    public static int CS_ERR_MSG_NOT_FRIEND;// = 160017,
    public static int CS_ERR_CHAT_ITEM_NOT_ENOUGH;// = 160017,
    public static int CS_ERR_MSG_INVALID_ELEMENT_CNT;// = 160018,
    public static int CS_ERR_CHAT_DEC_ITEM_FAIL;// = 160018,
    public static int CS_ERR_MSG_SYSTEM_MAINTENANCE;// = 160019,
    public static int CS_ERR_MSG_TEXT_TOO_LONG;// = 160020,
    public static int CS_ERR_MSG_INVALID_ELEMENT_TYPE;// = 160021,
    public static int CS_ERR_MSG_TOO_FAST;// = 160022,
    public static int CS_ERR_CHAT_BROADCAST_CACHE_FULL;

    /// <summary>
    /// Course codes use 161001 to 161005, a run inside the 16xxxx range that starts at 161000 and
    /// so stays clear of the chat and message codes, which end at 160023.
    /// </summary>
    public static int CS_ERR_ATTR_NOT_OPEN;
    public static int CS_ERR_COURSE_INDEX;
    public static int CS_ERR_MAX_LEARN_TIMES;
    public static int CS_ERR_COURSE_CONFIG;
    public static int CS_ERR_LEARN_GLOD_NOT_ENOUGH;

    /// <summary>
    /// Mart codes fill 500001 through 500022; the mart purchase success field near the top is not
    /// part of this block and stays 0.
    /// </summary>
    public static int CS_ERR_MART_BUY_UNKNOWN;// = 500001,
    public static int CS_ERR_MART_DIAMOND_NOTENOUGH;// = 500002,
    public static int CS_ERR_MART_GOLD_NOTENOUGH;// = 500003,
    public static int CS_ERR_MART_SALEID_INVALID;// = 500004,
    public static int CS_ERR_MART_NOT_ON_SALE;// = 500005,
    public static int CS_ERR_MART_EQUIP_REPEAT;// = 500006,
    public static int CS_ERR_MART_REQ_INVALID;// = 500007,
    public static int CS_ERR_MART_PERMANENT_EQUIP;// = 500008,
    public static int CS_ERR_MART_PRICE_INVALID;// = 500009,
    public static int CS_ERR_MART_GOLD_LIMIT;// = 500010,
    public static int CS_ERR_MART_ENERGY_LIMIT;// = 500011,
    public static int CS_ERR_MART_EQUIP_NOT_EXIST;// = 500012,
    public static int CS_ERR_MART_GENDER_NOT_MATCH;// = 500013,
    public static int CS_ERR_MART_BAG_FULL;// = 500014,
    public static int CS_ERR_MART_CHARGE_NOT_IN_BAG;// = 500015,
    public static int CS_ERR_MART_NEED_VIP_LEVLEL;
    public static int CS_ERR_MART_LOVEPOINT_NOTENOUGH;
    public static int CS_ERR_MART_MONEY_TYPE_ERROR;
    public static int CS_ERR_MART_MONEY_COUNT_ERROR;
    public static int CS_ERR_MART_EQUIP_DURTIME_OVERFLOW;
    public static int CS_ERR_MART_BAG_LEFT_SPACE;
    public static int CS_ERR_MART_EQUIP_STACK_LIMIT;
    /// <summary>
    /// Homepage codes start at 520001; the like-song and dislike-song codes continue the same
    /// sequence instead of opening a block of their own.
    /// </summary>
    public static int CS_ERR_HOMEPAGE_COLLECT_SONG_FULL;// = 520001,
    public static int CS_ERR_HOMEPAGE_UPLOAD_SONG_FULL;// = 520002,
    public static int CS_ERR_HOMEPAGE_FOLLOWING_LIST_FULL;// = 520003,
    public static int CS_ERR_HOMEPAGE_IN_FOLLOWING_LIST;// = 520004,
    public static int CS_ERR_HOMEPAGE_NOT_IN_FOLLOWING_LIST;// = 520005,
    public static int CS_ERR_HOMEPAGE_IN_LEADING_SONG;// = 520006,
    public static int CS_ERR_HOMEPAGE_NOT_IN_LEADING_SONG;// = 520007
    public static int CS_ERR_HOMEPAGE_EXPAND_FULL;// = 520008,
    public static int CS_ERR_HOMEPAGE_PAY_FAIL;// = 520009,
    public static int CS_ERR_HOMEPAGE_LIKE_SONG_IS_MINE; //520010
    public static int CS_ERR_HOMEPAGE_LIKE_OVERTIME;
    public static int CS_ERR_HOMEPAGE_CANT_DEL_COMMENT;
    public static int CS_ERR_LIKESONG_GOLD_NOT_ENOUGH;
    public static int CS_ERR_LIKESONG_DIAMOND_NOT_ENOUGH;
    public static int CS_ERR_LIKESONG_UNKNOWN_TYPE;
    public static int CS_ERR_LIKESONG_PAY_FAIL;

    /// <summary>
    /// Dislike codes continue at 520017; the gold and unknown variants below are both assigned
    /// 520019, so the codes after them end at 520021 rather than 520022.
    /// </summary>
    public static int CS_ERR_HOMEPAGE_DISLIKE_SONG_IS_MINE;
    public static int CS_ERR_HOMEPAGE_DISLIKE_OVERTIME;
    public static int CS_ERR_HOMEPAGE_DISLIKE_GOLD;
    public static int CS_ERR_HOMEPAGE_DISLIKE_UNKNOWN;
    public static int CS_ERR_HOMEPAGE_ITEM_NOT_ENOUGH;
    public static int CS_ERR_HOMEPAGE_REMOVE_ITEM_ERROR;

    //common
    public static int CS_ERR_HOMEPAGE_COMMON;

    //interactive room
    public static int CS_ERR_ROOM_HAD_ROOM;
    public static int CS_ERR_ROOM_NO_FREE; //already creat a room;
    public static int CS_ERR_ROOM_IS_FULL;
    public static int CS_ERR_ROOM_IS_CLOSE;
    public static int CS_ERR_ROOM_NO_RIGHT; //no right to set information
    public static int CS_ERR_ROOM_SETINFO_NOTOWNER;
    public static int CS_ERR_ROOM_SETINFO_NOROOM; //no creat a room
    public static int CS_ERR_ROOM_NOT_OPEN;
    public static int CS_ERR_ROOM_ERROR_PARA;
    public static int CS_ERR_ROOM_CANNOT_CLOSE;
    public static int CS_ERR_ROOM_KICK_SELF;
    public static int CS_ERR_ROOM_CHG_OWNER;
    public static int CS_ERR_ROOM_DENNY_JOIN;
    public static int CS_ERR_ROOM_PASSWD_ERR;
    public static int CS_ERR_ROOM_STATE_PARA_ERR;
    public static int CS_ERR_ROOM_ROOM_DATA_ERR;
    public static int CS_ERR_ROOM_MEMBER_NOT_ALLREADY;
    public static int CS_ERR_ROOM_SONG_ERR;
    public static int CS_ERR_ROOM_READY_EXIT;
    public static int CS_ERR_ROOM_PLAY_EXIT;
    public static int CS_ERR_ROOM_NAME_DIRTY;
    public static int CS_ERR_ROOM_NO_PLAYING;
    public static int CS_ERR_ROOM_NO_IDLE;
    public static int CS_ERR_ROOM_NOT_IN_ROOM;

    /// <summary>
    /// Lottery codes take 550001 through 550007, in a block of their own after the room codes.
    /// </summary>
    public static int CS_ERR_LOTTERY_RESID_INVALID;
    public static int CS_ERR_LOTTERY_COSUMEITEM_NOT_ENOUGH;
    public static int CS_ERR_LOTTERY_BAGFREESLOT_NOT_ENOUGH;
    public static int CS_ERR_LOTTERY_RES_INVALID;
    public static int CS_ERR_LOTTERY_COSUMEITEM_FAIL;
    public static int CS_ERR_LOTTERY_OFFSALE;
    public static int CS_ERR_LOTTERY_DAILY_LIMIT;

    /// <summary>
    /// Gift codes take 560001 through 560007 in declaration order.
    /// </summary>
    public static int CS_ERR_GIFT_RESID_INVALID;
    public static int CS_ERR_GIFT_GIVE_MYSELF;
    public static int CS_ERR_GIFT_INFO_INVALID;
    public static int CS_ERR_GIFT_GOLD_NOT_ENOUGH;
    public static int CS_ERR_GIFT_SYSTEM_ERROR;
    public static int CS_ERR_GIFT_ITEM_NOT_ENOUGH;
    public static int CS_ERR_GIFT_REMOVE_ITEM_ERROR;

    // common
    public static int CS_ERR_DIAMOND_NOT_ENOUGH;
    /// <summary>
    /// These shared shortage codes are kept apart from the per-feature gold and diamond codes, such
    /// as the mart ones at 500002 and 500003, so each of them has a distinct value.
    /// </summary>
    public static int CS_ERR_GOLD_NOT_ENOUGH;

    /// <summary>
    /// FloorCodiStart and FloorCodiEnd bound the range 1 to 100, far below the lowest server code
    /// of 100001, so no value in that range collides with a code assigned here.
    /// </summary>
    public static int FloorCodiStart;

    public static int FloorCodiEnd;

    /// <summary>
    /// Derived from FloorCodiEnd rather than written out, so it always lies one past the end of
    /// that range; with the current end of 100 it is 101.
    /// </summary>
    public static int SongResLoadError;

    /// <summary>
    /// This is the only place the fields get their values. Assignments run top to bottom, which
    /// matters wherever one field copies another: the copy must come after the field it reads, or
    /// it receives 0.
    /// </summary>
    static ErrorCode()
    {
        FloorCodiStart = 1;
        FloorCodiEnd = 100;
        // Depends on FloorCodiEnd already being set; if this assignment moved above the previous
        // one, it would read the default 0 and yield 1, the same value as FloorCodiStart.
        SongResLoadError = FloorCodiEnd + 1;

        // Account and registration codes count up from 100001 to 100038 without gaps, one per
        // declaration and in the same order.
        CS_ERR_ACCOUNT_DATA_NOT_EXIST = 100001;
        CS_ERR_ACCOUNT_SYS_ERROR = 100002;
        CS_ERR_REGISTER_DB_ERROR = 100003;
        CS_ERR_REGISTER_GENDER_INVALID = 100004;
        CS_ERR_REGISTER_AVATAR_INVALID = 100005;
        CS_ERR_ACCOUNT_IS_BANNED = 100006;
        CS_ERR_LOGOUT_NORMAL = 100007;
        CS_ERR_LOGOUT_INVALID_ACCTYPE = 100008;
        CS_ERR_LOGOUT_GET_ONLINE_FAILED = 100009;
        CS_ERR_LOGOUT_CREATE_ONLINE_FAILED = 100010;
        CS_ERR_LOGOUT_MODIFY_ONLINE_FAILED = 100011;
        CS_ERR_LOGOUT_DB_RESPONSE_ERROR = 100012;
        CS_ERR_LOGOUT_LOAD_DATA_FAILED = 100013;
        CS_ERR_LOGOUT_CREATE_ACCOUNT_FAILED = 100014;
        CS_ERR_LOGOUT_DB_TIMEOUT = 100015;
        CS_ERR_LOGOUT_REGISTER_TIMEOUT = 100016;
        CS_ERR_LOGOUT_REPEAT_LOGIN = 100017;
        CS_ERR_LOGOUT_KICKED_BY_OTHER = 100018;
        CS_ERR_LOGOUT_KICK_OTHER_FAILED = 100019;
        CS_ERR_LOGOUT_GM_KICK = 100020;
        CS_ERR_LOGOUT_HEART_BEAT = 100021;
        CS_ERR_LOGOUT_STATUS_TIMEOUT = 100022;
        CS_ERR_LOGOUT_PLATFORM_ACCESS_FAILED = 100023;
        CS_ERR_LOGOUT_REPEAT_LOGIN_KICK = 100024;
        CS_ERR_LOGOUT_SERVER_STOP = 100025;
        CS_ERR_LOGOUT_GET_OPENID_MAPPING_FAILED = 100026;
        CS_ERR_LOGOUT_CREATE_OPENID_MAPPING_FAILED = 100027;
        CS_ERR_LOGOUT_KICIED_BY_BAN = 100028;
        CS_ERR_NOTIFY_NEWBIE_TYPE_ERROR = 100029;
        CS_ERR_NOTIFY_NEWBIE_ALREADY = 100030;
        CS_ERR_LOGOUT_PAYTOKEN_EXPIRE = 100031;
        CS_ERR_LOGOUT_REGISTER_FULL = 100032;
        CS_ERR_SING_MODE_LIMITED = 100033;
        CS_ERR_DANCE_MODE_LIMITED = 100034;
        CS_ERR_RANK_MODE_LIMITED = 100035;
        CS_ERR_INCOME_MODE_LIMITED = 100036;
        CS_ERR_ROOM_MODE_LIMITED = 100037;
        CS_ERR_NOTIFY_NEWBIE_GIVE_AWARD_FAIL = 100038;
        //common
        CS_ERR_LOGOUT_SYSTEM_ERROR = 100100;
        CS_ERR_LOGIN_AWARD_SUCC = 100101;
        CS_ERR_LOGIN_AWARD_ERROR = 100102;
        CS_ERR_MONTHREBATE_NOT_BUY = 100103;
        CS_ERR_MONTHREBATE_IS_EXPIRE = 100104;
        CS_ERR_MONTHREBATE_HAS_GET = 100105;

        //110000
        CS_ERR_WEAR_EQUIP_REQ_INVALID = 110001;
        CS_ERR_WEAR_EQUIP_PART_MASK = 110002;
        CS_ERR_WEAR_EQUIP_NOT_IN_BAG = 110003;
        CS_ERR_WEAR_EQUIP_NOT_EXIST = 110004;
        CS_ERR_WEAR_EQUIP_GENDER_NOT_MATCH = 110005;
        CS_ERR_WEAR_EQUIP_NEED_VIP_LEVEL = 110006;

        // upgrade
        CS_ERR_EQUIP_UPGRADE_NOT_IN_BAG = 110101;
        CS_ERR_EQUIP_UPGRADE_NOT_GODEQUIP = 110102;
        CS_ERR_EQUIP_UPGRADE_MATERIAL_NOTEXIST = 110103;
        CS_ERR_EQUIP_UPGRADE_MATERIAL_EXPIRE = 110104;
        CS_ERR_EQUIP_UPGRADE_NOTENOUGH_MONEY = 110105;
        CS_ERR_EQUIP_UPGRADE_LEVEL_MAX = 110106;
        CS_ERR_EQUIP_UPGRADE_STEP_MAX = 110107;
        CS_ERR_EQUIP_UPGRADE_REQ_INVALID = 110108;
        CS_ERR_EQUIP_UPGRADE_PAY_FAILED = 110109;
        CS_ERR_EQUIP_UPGRADE_STEPEQUIP_NOTFIND = 110110;
        CS_ERR_EQUIP_UPGRADE_REMOVE_EQUIP_ERROR = 110111;
        CS_ERR_EQUIP_UPGRADE_STORE_EQUIP_ERROR = 110112;
        CS_ERR_EQUIP_UPGRADE_NOTENOUGH_LEVEL = 110113;

        // 120000
        CS_ERR_STAGE_INVALID_PARAM = 120001;
        CS_ERR_STAGE_GOLD_NOT_ENOUGH = 120002;
        CS_ERR_STAGE_NOT_IN_GAME = 120003;
        CS_ERR_STAGE_ENERGY_NOT_ENOUGH = 120004;
        CS_ERR_STAGE_INVALID_FLOOR = 120005;
        CS_ERR_STAGE_GET_HIGH_SCORE_FAILED = 120006;
        CS_ERR_STAGE_NPC_DANCER_ERROR = 120007;
        CS_ERR_STAGE_COST_TIME_ERROR = 120008;
        CS_ERR_STAGE_LOVEPOINT_NOT_ENOUGH = 120009;
        CS_ERR_STAGE_PLAYER_LEVEL_LIMIT = 120010;

        // 130000
        CS_ERR_FRIEND_NOT_FRIEND = 130001;
        CS_ERR_FRIEND_NOT_ACCEPT = 130002;
        CS_ERR_FRIEND_ALREADY_GIVED = 130003;
        CS_ERR_FRIEND_SENDGIVEMAIL_FAIL = 130004;
        CS_ERR_FRIEND_SENDASKMAIL_FAIL = 130005;
        CS_ERR_FRIEND_ALREADY_ASK = 130006;

        // 150000
        CS_ERR_AWARD_TASK_FINISH_COUNT_LIMIT = 150001;
        CS_ERR_REFRESH_TASK_MONEY_NOT_ENOUGH = 150002;
        CS_ERR_INVALID_TASK_PARAM = 150003;
        CS_ERR_DRAW_TASK_AWARD_UNABLE = 150004;
        CS_ERR_DRAW_TASK_AWARD_ALREADY = 150005;
        CS_ERR_DRAW_TASK_AWARD_UPDATE = 150006;
        CS_ERR_TRIGGER_TASK_EVENT_INVALID = 150007;
        CS_ERR_CANNOT_GET_AWWARD_4_TASK = 150008;
        CS_ERR_REFRESH_AWARD_TASK_FAIL = 150009;
        CS_ERR_REFRESH_AWARD_FIND_GOLD_CFG = 150010;
        CS_ERR_REFRESH_AWARD_FLAG_MISSMATCH = 150011;
        CS_ERR_DAILY_TASK_UNOPENED = 150012;
        CS_ERR_AWARD_TASK_UNOPENED = 150013;
        CS_ERR_MAIN_TASK_UNOPENED = 150014;
        CS_ERR_OPEN_NEW_TASK_STAT = 150015;
        CS_ERR_OPEN_NEW_TASK_UPDATE = 150016;
        CS_ERR_INSTANT_FINISH_TASK_STAT = 150017;
        CS_ERR_INSTANT_FINISH_TASK_UPDATE = 150018;
        CS_ERR_INSTANT_FINISH_TASK_DISABLE = 150019;
        CS_ERR_INSTANT_FINISH_TASK_COST = 150020;
        CS_ERR_INSTANT_FINISH_TASK_PAY = 150021;
        CS_ERR_INSTANT_FINISH_TASK_PACK = 150022;
        CS_ERR_INSTANT_FINISH_TASK_UNPACK = 150023;

        // chat 160000
        CS_ERR_CHAT_INVALID_CHAT_TYPE = 160001;
        CS_ERR_CHAT_CACHE_NEARBY_FULL = 160002;
        CS_ERR_CHAT_CACHE_PAY_FULL = 160003;
        CS_ERR_CHAT_ALL_CHANNEL_FULL = 160004;
        CS_ERR_CHAT_PLAYER_NOT_IN_ANY_CHANNEL = 160005;
        CS_ERR_CHAT_PLAYER_CHAT_TOO_FREQ = 160006;
        CS_ERR_CHAT_PLAYER_CHAT_STATE_ERROR = 160007;
        CS_ERR_CHAT_NOT_ENOUGH_DIAMOND = 160008;
        CS_ERR_CHAT_PAY_CHAT_PACK_FAIL = 160009;
        CS_ERR_CHAT_PAY_CHAT_UNPACK_FAIL = 160010;
        CS_ERR_CHAT_PAY_CHAT_PAY_FAIL = 160011;
        CS_ERR_CHAT_PLAYER_ALREADY_IN_CHANNEL = 160012;
        CS_ERR_CHAT_TSS_SEND_CHECK_FAILED = 160013;
        CS_ERR_CHAT_TSS_CHECK_EVIL = 160014;
        CS_ERR_CHAT_PAY_CHAT_PAY_REQ_FAIL = 160015;
        CS_ERR_CHAT_SEND_CHECK_CHAT_FAIL = 160016;

        // about message
        CS_ERR_MSG_NOT_FRIEND = 160017;
        // Copies the value just set rather than repeating the literal, so this chat code always
        // equals the message code; it must stay below that assignment.
        CS_ERR_CHAT_ITEM_NOT_ENOUGH = CS_ERR_MSG_NOT_FRIEND;
        CS_ERR_MSG_INVALID_ELEMENT_CNT = 160018;
        // Follows the same pattern as the copy above: it takes 160018 from the message
        // element-count code, so the two names share one value.
        CS_ERR_CHAT_DEC_ITEM_FAIL = CS_ERR_MSG_INVALID_ELEMENT_CNT;
        CS_ERR_MSG_SYSTEM_MAINTENANCE = 160019;
        CS_ERR_MSG_TEXT_TOO_LONG = 160020;
        CS_ERR_MSG_INVALID_ELEMENT_TYPE = 160021;
        CS_ERR_MSG_TOO_FAST = 160022;

        // Placed after the message codes so that it takes the next free number, 160023, rather
        // than continuing the chat run that ends at 160016.
        CS_ERR_CHAT_BROADCAST_CACHE_FULL = 160023;


        //course ERROR
        CS_ERR_ATTR_NOT_OPEN = 161001;
        CS_ERR_COURSE_INDEX = 161002;
        CS_ERR_MAX_LEARN_TIMES = 161003;
        CS_ERR_COURSE_CONFIG = 161004;
        CS_ERR_LEARN_GLOD_NOT_ENOUGH = 161005;
        // 500000
        CS_ERR_MART_BUY_UNKNOWN = 500001;
        CS_ERR_MART_DIAMOND_NOTENOUGH = 500002;
        CS_ERR_MART_GOLD_NOTENOUGH = 500003;
        CS_ERR_MART_SALEID_INVALID = 500004;
        CS_ERR_MART_NOT_ON_SALE = 500005;
        CS_ERR_MART_EQUIP_REPEAT = 500006;
        CS_ERR_MART_REQ_INVALID = 500007;
        CS_ERR_MART_PERMANENT_EQUIP = 500008;
        CS_ERR_MART_PRICE_INVALID = 500009;
        CS_ERR_MART_GOLD_LIMIT = 500010;
        CS_ERR_MART_ENERGY_LIMIT = 500011;
        CS_ERR_MART_EQUIP_NOT_EXIST = 500012;
        CS_ERR_MART_GENDER_NOT_MATCH = 500013;
        CS_ERR_MART_BAG_FULL = 500014;
        CS_ERR_MART_CHARGE_NOT_IN_BAG = 500015;
        CS_ERR_MART_NEED_VIP_LEVLEL = 500016;
        CS_ERR_MART_LOVEPOINT_NOTENOUGH = 500017;
        CS_ERR_MART_MONEY_TYPE_ERROR = 500018;
        CS_ERR_MART_MONEY_COUNT_ERROR = 500019;
        CS_ERR_MART_EQUIP_DURTIME_OVERFLOW = 500020;
        CS_ERR_MART_BAG_LEFT_SPACE = 500021;
        CS_ERR_MART_EQUIP_STACK_LIMIT = 500022;

        // 520000
        CS_ERR_HOMEPAGE_COLLECT_SONG_FULL = 520001;
        CS_ERR_HOMEPAGE_UPLOAD_SONG_FULL = 520002;
        CS_ERR_HOMEPAGE_FOLLOWING_LIST_FULL = 520003;
        CS_ERR_HOMEPAGE_IN_FOLLOWING_LIST = 520004;
        CS_ERR_HOMEPAGE_NOT_IN_FOLLOWING_LIST = 520005;
        CS_ERR_HOMEPAGE_IN_LEADING_SONG = 520006;
        CS_ERR_HOMEPAGE_NOT_IN_LEADING_SONG = 520007;
        CS_ERR_HOMEPAGE_EXPAND_FULL = 520008;
        CS_ERR_HOMEPAGE_PAY_FAIL = 520009;
        CS_ERR_HOMEPAGE_LIKE_SONG_IS_MINE = 520010;
        CS_ERR_HOMEPAGE_LIKE_OVERTIME = 520011;
        CS_ERR_HOMEPAGE_CANT_DEL_COMMENT = 520012;
        CS_ERR_LIKESONG_GOLD_NOT_ENOUGH = 520013;
        CS_ERR_LIKESONG_DIAMOND_NOT_ENOUGH = 520014;
        CS_ERR_LIKESONG_UNKNOWN_TYPE = 520015;
        CS_ERR_LIKESONG_PAY_FAIL = 520016;

        CS_ERR_HOMEPAGE_DISLIKE_SONG_IS_MINE = 520017;
        CS_ERR_HOMEPAGE_DISLIKE_OVERTIME = 520018;
        CS_ERR_HOMEPAGE_DISLIKE_GOLD = 520019;
        // Shares 520019 with the dislike gold code just above, so an equality test cannot tell the
        // two apart; the codes that follow resume at 520020.
        CS_ERR_HOMEPAGE_DISLIKE_UNKNOWN = 520019;
        CS_ERR_HOMEPAGE_ITEM_NOT_ENOUGH = 520020;
        CS_ERR_HOMEPAGE_REMOVE_ITEM_ERROR = 520021;

        // Takes the last number of the 52xxxx block, 529999, far above the homepage codes in use,
        // so it stays clear of them as they grow.
        CS_ERR_HOMEPAGE_COMMON = 529999; // not shall be used

        // interactive room
        CS_ERR_ROOM_HAD_ROOM = 540001;
        CS_ERR_ROOM_NO_FREE = 540002; //already creat a room;
        CS_ERR_ROOM_IS_FULL = 540003;
        CS_ERR_ROOM_IS_CLOSE = 540004;
        CS_ERR_ROOM_NO_RIGHT = 540005; //no right to set information;
        CS_ERR_ROOM_SETINFO_NOTOWNER = 540006;
        CS_ERR_ROOM_SETINFO_NOROOM = 540007; //no creat a room;
        CS_ERR_ROOM_NOT_OPEN = 540008;
        CS_ERR_ROOM_ERROR_PARA = 540009;
        CS_ERR_ROOM_CANNOT_CLOSE = 540010;
        CS_ERR_ROOM_KICK_SELF = 540011;
        CS_ERR_ROOM_CHG_OWNER = 540012;
        CS_ERR_ROOM_DENNY_JOIN = 540013;
        CS_ERR_ROOM_PASSWD_ERR = 540014;
        CS_ERR_ROOM_STATE_PARA_ERR = 540015;
        CS_ERR_ROOM_ROOM_DATA_ERR = 540016;
        CS_ERR_ROOM_MEMBER_NOT_ALLREADY = 540017;
        CS_ERR_ROOM_SONG_ERR = 540018;
        CS_ERR_ROOM_READY_EXIT = 540019;
        CS_ERR_ROOM_PLAY_EXIT = 540020;
        CS_ERR_ROOM_NAME_DIRTY = 540021;
        CS_ERR_ROOM_NO_PLAYING = 540022;
        CS_ERR_ROOM_NO_IDLE = 540023;
        CS_ERR_ROOM_NOT_IN_ROOM = 540024;

        CS_ERR_LOTTERY_RESID_INVALID = 550001;
        CS_ERR_LOTTERY_COSUMEITEM_NOT_ENOUGH = 550002;
        CS_ERR_LOTTERY_BAGFREESLOT_NOT_ENOUGH = 550003;
        CS_ERR_LOTTERY_RES_INVALID = 550004;
        CS_ERR_LOTTERY_COSUMEITEM_FAIL = 550005;
        CS_ERR_LOTTERY_OFFSALE = 550006;
        CS_ERR_LOTTERY_DAILY_LIMIT = 550007;

        CS_ERR_GIFT_RESID_INVALID = 560001;
        CS_ERR_GIFT_GIVE_MYSELF = 560002;
        CS_ERR_GIFT_INFO_INVALID = 560003;
        CS_ERR_GIFT_GOLD_NOT_ENOUGH = 560004;
        CS_ERR_GIFT_SYSTEM_ERROR = 560005;
        CS_ERR_GIFT_ITEM_NOT_ENOUGH = 560006;
        CS_ERR_GIFT_REMOVE_ITEM_ERROR = 560007;

        // The shared currency codes sit at 990001 and 990002, the highest values assigned, well
        // above every feature block.
        CS_ERR_DIAMOND_NOT_ENOUGH = 990001;
        CS_ERR_GOLD_NOT_ENOUGH = 990002;
    }
}
