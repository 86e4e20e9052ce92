
/*
 * Defines integer codes and size limits for this resource table, grouped by name prefix into
 * families such as genders, item types, task targets, notices and props, plus a MetaLib class with
 * fixed identifying getters. Nothing here runs logic or keeps state. The constants are
 * compile-time values, so C# copies them into each assembly that reads them, and a changed value
 * takes effect there only after that assembly is rebuilt. Codes in different families often reuse
 * the same numbers, so an int alone does not say which family it belongs to. Some families end in
 * MIN or MAX entries that fence the real codes rather than naming one.
 */
namespace ResTable
{
    public class ResTableMacros
    {
          /// <summary>
          /// RES_YES and RES_NO repeat the ResKeywords values, 1 and 0, so flags taken from either
          /// class compare equal.
          /// </summary>
          public const int RES_YES = 1;
          public const int RES_NO = 0;
          /// <summary>
          /// Genders here start at 1, unlike ResKeywords where male is 0 and female 1, so gender
          /// codes must not cross between the two classes; RES_GENDER_ALL (3) equals MALE | FEMALE
          /// (1 | 2).
          /// </summary>
          public const int RES_GENDER_MALE = 1;
          public const int RES_GENDER_FEMALE = 2;
          public const int RES_GENDER_ALL = 3;
          /// <summary>
          /// The four attribute codes run 1 to 4 with no zero entry, so 0 is not one of them.
          /// </summary>
          public const int RES_ATTR_DONGGAN = 1;
          public const int RES_ATTR_YANCHANG = 2;
          public const int RES_ATTR_WUDAO = 3;
          public const int RES_ATTR_QIZHI = 4;
          /// <summary>
          /// Item types run 1 to 11 without gaps; a new type needs 12, since reusing a taken value
          /// would make two names stand for one code.
          /// </summary>
          public const int RES_ITEM_TYPE_GOLD = 1;
          public const int RES_ITEM_TYPE_ENERGY = 2;
          public const int RES_ITEM_TYPE_DIAMOND = 3;
          public const int RES_ITEM_TYPE_SCORE = 4;
          public const int RES_ITEM_TYPE_GIFT = 5;
          public const int RES_ITEM_TYPE_FLOWER = 6;
          public const int RES_ITEM_TYPE_AVATAR = 7;
          public const int RES_ITEM_TYPE_COMMON_ITEM = 8;
          public const int RES_ITEM_TYPE_LOVE_POINT = 9;
          public const int RES_ITEM_TYPE_EXP = 10;
          public const int RES_ITEM_TYPE_SKILL_ATTR_UPGRADE = 11;
          /// <summary>
          /// The values 1 to 6 number these global variables; they are not the costs, limits or
          /// levels the names mention.
          /// </summary>
          public const int RES_GLOBAL_VAR_LIKESONG_DISLIKE_GOLD_COST = 1;
          public const int RES_GLOBAL_VAR_LIKESONG_DISLIKE_LIMIT = 2;
          public const int RES_GLOBAL_VAR_AWARD_TASK_REFRESH_NEED_GOLD = 3;
          public const int RES_GLOBAL_VAR_DAILY_TASK_OPEN_LEVEL = 4;
          public const int RES_GLOBAL_VAR_AWARD_TASK_OPEN_LEVEL = 5;
          public const int RES_GLOBAL_VAR_MAIN_TASK_OPEN_LEVEL = 6;
          /// <summary>
          /// Floor pass condition types run 1 to 14 in sequence, with no MIN or MAX fence around
          /// them.
          /// </summary>
          public const int RES_FLOOR_PASS_COND_TYPE_NO_DIE = 1;
          public const int RES_FLOOR_PASS_COND_TYPE_FULL_BLOOD = 2;
          public const int RES_FLOOR_PASS_COND_TYPE_HP_MORE = 3;
          public const int RES_FLOOR_PASS_COND_TYPE_MISS_LESS = 4;
          public const int RES_FLOOR_PASS_COND_TYPE_GREAT_LESS = 5;
          public const int RES_FLOOR_PASS_COND_TYPE_PERFECT_HIGH = 6;
          public const int RES_FLOOR_PASS_COND_TYPE_PERFECT_MORE = 7;
          public const int RES_FLOOR_PASS_COND_TYPE_BATTER_HIGH = 8;
          public const int RES_FLOOR_PASS_COND_TYPE_BATTER_MORE = 9;
          public const int RES_FLOOR_PASS_COND_TYPE_EVAL_HIGH = 10;
          public const int RES_FLOOR_PASS_COND_TYPE_SCORE_MORE = 11;
          public const int RES_FLOOR_PASS_COND_TYPE_ALL_BATTER = 12;
          public const int RES_FLOOR_PASS_COND_TYPE_AMAZING_HIGH = 13;
          public const int RES_FLOOR_PASS_COND_TYPE_AMAZING_MORE = 14;
          /// <summary>
          /// Evaluation grades rise by 1000 from D (31000) to SSS (37000), so numeric order follows
          /// grade order, e.g. A (34000) &gt; B (33000); none of this class's other constants
          /// reaches 31000, so a grade never equals another code here.
          /// </summary>
          public const int RES_EVAL_TYPE_D = 31000;
          public const int RES_EVAL_TYPE_C = 32000;
          public const int RES_EVAL_TYPE_B = 33000;
          public const int RES_EVAL_TYPE_A = 34000;
          public const int RES_EVAL_TYPE_S = 35000;
          public const int RES_EVAL_TYPE_SS = 36000;
          public const int RES_EVAL_TYPE_SSS = 37000;
          /// <summary>
          /// Action types and gift scopes both start at 1 and overlap, so RES_ACTION_TYPE_BASE and
          /// RES_GIFT_SCOPE_ALL are the same int.
          /// </summary>
          public const int RES_ACTION_TYPE_BASE = 1;
          public const int RES_ACTION_TYPE_GIFT = 2;
          public const int RES_ACTION_TYPE_ALL_GIFT = 3;
          public const int RES_GIFT_SCOPE_ALL = 1;
          public const int RES_GIFT_SCOPE_PLAYER = 2;
          /// <summary>
          /// Equip types come in two levels whose numbers both restart at 1: a 2 is FIRST_LINK on
          /// the first level and SECOND_CLOSE on the second, so the level has to be known from the
          /// field the value is read from.
          /// </summary>
          public const int RES_EQUIPTPYE_FIRST_CLOSE = 1;
          public const int RES_EQUIPTPYE_FIRST_LINK = 2;
          /// <summary>
          /// Second-level equip parts run from 1 (ALL) to 14 (FOOTMARK) with no gaps.
          /// </summary>
          public const int RES_EQUIPTPYE_SECOND_ALL = 1;
          public const int RES_EQUIPTPYE_SECOND_CLOSE = 2;
          public const int RES_EQUIPTPYE_SECOND_FACE = 3;
          public const int RES_EQUIPTPYE_SECOND_TOP = 4;
          public const int RES_EQUIPTPYE_SECOND_HAND = 5;
          public const int RES_EQUIPTPYE_SECOND_BOTTOM = 6;
          public const int RES_EQUIPTPYE_SECOND_LEG = 7;
          public const int RES_EQUIPTPYE_SECOND_SHOE = 8;
          public const int RES_EQUIPTPYE_SECOND_TAIL = 9;
          public const int RES_EQUIPTPYE_SECOND_BADGE = 10;
          public const int RES_EQUIPTPYE_SECOND_INHAND = 11;
          public const int RES_EQUIPTPYE_SECOND_FACEING = 12;
          public const int RES_EQUIPTPYE_SECOND_BACK = 13;
          public const int RES_EQUIPTPYE_SECOND_FOOTMARK = 14;
          /// <summary>
          /// Shop types mirror the two-level layout of equip types, but the second-level numbers
          /// differ: face is 2 here and 3 in the equip list, badge is 9 here and 10 there, so a
          /// shop code cannot be used as an equip code directly.
          /// </summary>
          public const int RES_SHOPTPYE_FIRST_CLOSE = 1;
          public const int RES_SHOPTPYE_FIRST_LINK = 2;
          public const int RES_SHOPTPYE_SECOND_HAIR = 1;
          public const int RES_SHOPTPYE_SECOND_FACE = 2;
          public const int RES_SHOPTPYE_SECOND_TOP = 3;
          public const int RES_SHOPTPYE_SECOND_BOTTOM = 4;
          public const int RES_SHOPTPYE_SECOND_SHOE = 5;
          public const int RES_SHOPTPYE_SECOND_FACING = 6;
          public const int RES_SHOPTPYE_SECOND_BACK = 7;
          public const int RES_SHOPTPYE_SECOND_INHAND = 8;
          public const int RES_SHOPTPYE_SECOND_BADGE = 9;
          public const int RES_SHOPTPYE_SECOND_Other = 10;
          public const int RES_ATTRIBUTE_CHARM = 1;
          /// <summary>
          /// Task types run 1 to 4; the target ids below form a separate family.
          /// </summary>
          public const int RES_TASK_TYPE_DAILY = 1;
          public const int RES_TASK_TYPE_AWARD = 2;
          public const int RES_TASK_TYPE_MAIN = 3;
          public const int RES_TASK_TYPE_SKILLATTR = 4;
          /// <summary>
          /// Task target ids 1 to 60 lie strictly between RES_TASK_TARGET_TYPE_MIN (0) and
          /// RES_TASK_TARGET_TYPE_MAX (61), so a check MIN &lt; id &lt; MAX accepts exactly them;
          /// adding a target at 61 means raising MAX to 62.
          /// </summary>
          public const int RES_TASK_TARGET_TYPE_MIN = 0;
          public const int RES_TASK_TARGET_WIN_COUNT_IN_DANCE_REACH = 1;
          public const int RES_TASK_TARGET_TEACHER_TURN_AROUND_IN_SING_REACH = 2;
          public const int RES_TASK_TARGET_SING_REACH = 3;
          public const int RES_TASK_TARGET_UPLOAD_SONG_REACH = 4;
          public const int RES_TASK_TARGET_INVITE_FRIEND_DANCE_REACH = 5;
          public const int RES_TASK_TARGET_SING_GRADE_REACH = 6;
          public const int RES_TASK_TARGET_BUY_INDICATE_AVATAR_REACH = 7;
          public const int RES_TASK_TARGET_PRESENT_INDICATE_GIFT_REACH = 8;
          public const int RES_TASK_TARGET_CHARM_POINT_REACH = 9;
          public const int RES_TASK_TARGET_POPULAR_POINT_REACH = 10;
          public const int RES_TASK_TARGET_TODAY_INC_POPULAR_REACH = 11;
          public const int RES_TASK_TARGET_OPEN_CHOOSE_SONG_UI = 12;
          public const int RES_TASK_TARGET_LEVEL_REACH = 13;
          public const int RES_TASK_TARGET_FINISH_NEWBIE = 14;
          public const int RES_TASK_TARGET_FOLLOW_REACH = 15;
          public const int RES_TASK_TARGET_HISTORY_FOLLOW_REACH = 16;
          public const int RES_TASK_TARGET_VIEW_SONG_REACH = 17;
          public const int RES_TASK_TARGET_LIKE_SONG_REACH = 18;
          public const int RES_TASK_TARGET_FINISH_TASK_REACH = 19;
          public const int RES_TASK_TARGET_GIVE_LOVEPOINT_REACH = 20;
          public const int RES_TASK_TARGET_CREATE_ROOM_REACH = 21;
          public const int RES_TASK_TARGET_JOIN_ROOM_REACH = 22;
          public const int RES_TASK_TARGET_INVITE_ROOM_REACH = 23;
          public const int RES_TASK_TARGET_REFRESH_AWARD_TASK_REACH = 24;
          public const int RES_TASK_TARGET_VIEW_PLAYER_HOMEPAGE_REACH = 25;
          public const int RES_TASK_TARGET_SING_HISTORY_BELIKED_REACH = 26;
          public const int RES_TASK_TARGET_HISTORY_BELIKED_REACH = 27;
          public const int RES_TASK_TARGET_HISTORY_WEALTH_REACH = 28;
          public const int RES_TASK_TARGET_SING_MISS_NO_MORE_THAN = 29;
          public const int RES_TASK_TARGET_SING_ACCU_GRADE_REACH = 30;
          public const int RES_TASK_TARGET_ACC_TURNAROUND_REACH = 31;
          public const int RES_TASK_TARGET_ACC_BEGIVE_INDICATE_GIFT_REACH = 32;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_MISS_NO_MORE_THAN = 33;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_GRADE_REACH = 34;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_PERFECT_REACH = 35;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_GREAT_REACH = 36;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_AMAZING_REACH = 37;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_DIFFICULTY_REACH = 38;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_STARLEVEL_REACH = 39;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_MISS_REACH = 40;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_GRADE_REACH = 41;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_PERFECT_REACH = 42;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_GREAT_REACH = 43;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_AMAZING_REACH = 44;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_DIFFICULTY_REACH = 45;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_STARLEVEL_REACH = 46;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_ROUND_REACH = 47;
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_DIFF_GRADE_REACH = 48;
          public const int RES_TASK_TARGET_SHARE_SONG_REACH = 49;
          public const int RES_TASK_TARGET_SHARE_ROOM_ACCOUNT_REACH = 50;
          public const int RES_TASK_TARGET_USE_CHG_FUNC_REACH = 51;
          public const int RES_TASK_TARGET_INDICATE_TURN_AROUND_REACH = 52;
          public const int RES_TASK_TARGET_GODEQUIP_LEVEL_REACH = 53;
          public const int RES_TASK_TARGET_GODEQUIP_STEP_REACH = 54;
          public const int RES_TASK_TARGET_INC_WEALTH_REACH = 55;
          public const int RES_TASK_TARGET_INDICATE_LOTTERY_CNT_REACH = 56;
          public const int RES_TASK_TARGET_OWN_INDICATE_GODEQUIP = 57;
          public const int RES_TASK_TARGET_ROOM_INDICATE_MODE_RANK_REACH = 58;
          public const int RES_TASK_TARGET_INDICATE_SKILLATTR_LEVEL_REACH = 59;
          /// <summary>
          /// Entry 60 is the last real target before the MAX fence, keeping the run 1 to 60 free of
          /// gaps.
          /// </summary>
          public const int RES_TASK_TARGET_INDICATE_PLAY_MODE_ACC_STARLEVEL_GRADE_REACH = 60;
          public const int RES_TASK_TARGET_TYPE_MAX = 61;
          /// <summary>
          /// Goto codes 1 to 14 are their own family; a goto of 3 and a task target of 3 mean
          /// different things.
          /// </summary>
          public const int RES_TASK_GOTO_ROOM_LIST = 1;
          public const int RES_TASK_GOTO_PICK_SONG = 2;
          public const int RES_TASK_GOTO_PASS_TEST = 3;
          public const int RES_TASK_GOTO_BAG = 4;
          public const int RES_TASK_GOTO_SHOP = 5;
          public const int RES_TASK_GOTO_DANAMIC_CHANGE_PAGE = 6;
          public const int RES_TASK_GOTO_DANAMIC_GAME_CHANGE_FRIEND_PAGE = 7;
          public const int RES_TASK_GOTO_DANAMIC_PLATFORM_CHANGE_FRREND_PAGE = 8;
          public const int RES_TASK_GOTO_SOCIAL_GAME_FRIEND_CHANGE_PAGE = 9;
          public const int RES_TASK_GOTO_SOCIAL_PLATFORM_CHANGE_FRREND_PAGE = 10;
          public const int RES_TASK_GOTO_RANK = 11;
          public const int RES_TASK_GOTO_HEART_BLESS = 12;
          public const int RES_TASK_GOTO_MAGIC_HOUSE = 13;
          public const int RES_TASK_GOTO_IDOL_CAREER = 14;
          /// <summary>
          /// Popularity colors and course colors share 1 to 4 for white through purple, but slot 5
          /// is GOLD here and ORANGE in the course list.
          /// </summary>
          public const int RES_POPULARITY_COLOR_WHITE = 1;
          public const int RES_POPULARITY_COLOR_GREEN = 2;
          public const int RES_POPULARITY_COLOR_BLUE = 3;
          public const int RES_POPULARITY_COLOR_PURPLE = 4;
          public const int RES_POPULARITY_COLOR_GOLD = 5;
          /// <summary>
          /// VIP privilege ids 1 to 7 are fenced by MIN 0 and MAX 8, the same pattern as task
          /// targets; this MAX (8) is not RES_MAX_VIP_PRIVILEGE_COUNT (20), which is a separate
          /// constant.
          /// </summary>
          public const int RES_VIP_PRIVILEGE_TYPE_MIN = 0;
          public const int RES_VIP_PRIVILEGE_TYPE_FREE_LIKE_SONG_COUNT = 1;
          public const int RES_VIP_PRIVILEGE_TYPE_BONUS_EXP = 2;
          public const int RES_VIP_PRIVILEGE_TYPE_FELLOW_LIMIT = 3;
          public const int RES_VIP_PRIVILEGE_TYPE_DAILY_TASK_GOLD_EXTRA = 4;
          public const int RES_VIP_PRIVILEGE_TYPE_AWARD_TASK_REFRESH_COUNT = 5;
          public const int RES_VIP_PRIVILEGE_TYPE_VIP_AWARTAR = 6;
          public const int RES_VIP_PRIVILEGE_TYPE_VIP_ROOM = 7;
          public const int RES_VIP_PRIVILEGE_TYPE_MAX = 8;
          public const int RES_AWARD_ACT_TYPE_CONT_LOGIN = 1;
          public const int RES_AWARD_ACT_TYPE_FORTEEN_LOGIN = 2;
          /// <summary>
          /// Notice, popup and priority types are plain runs from 1, while the system and platform
          /// types use 3 for both options, equal to 1 | 2.
          /// </summary>
          public const int RES_NOTICE_TYPE_ACTION = 1;
          public const int RES_NOTICE_TYPE_UPDATE = 2;
          public const int RES_NOTICE_TYPE_SERVER_MAINTAIN = 3;
          public const int RES_NOTICE_SYSTEM_TYPE_IOS = 1;
          public const int RES_NOTICE_SYSTEM_TYPE_ANDROID = 2;
          public const int RES_NOTICE_SYSTEM_TYPE_IOS_AND_ANDROID = 3;
          public const int RES_NOTICE_PLATFORM_TYPE_WX = 1;
          public const int RES_NOTICE_PLATFORM_TYPE_QQ = 2;
          public const int RES_NOTICE_PLATFORM_TYPE_WX_AND_QQ = 3;
          public const int RES_NOTICE_POPUP_TYPE_EVERYTIME = 1;
          public const int RES_NOTICE_POPUP_TYPE_FIRST_LOGIN = 2;
          public const int RES_NOTICE_POPUP_TYPE_ONCE = 3;
          /// <summary>
          /// Priority values grow from URGENT (1) to LOW (4), so a smaller number names the more
          /// urgent level.
          /// </summary>
          public const int RES_NOTICE_PRIORITY_TYPE_URGENT = 1;
          public const int RES_NOTICE_PRIORITY_TYPE_HIGH = 2;
          public const int RES_NOTICE_PRIORITY_TYPE_MIDDLE = 3;
          public const int RES_NOTICE_PRIORITY_TYPE_LOW = 4;
          /// <summary>
          /// Song difficulty rises from EASY (1) to HARD (3); equip levels run the other way, with
          /// S as 1 and C as 4, so a lower number names the higher letter.
          /// </summary>
          public const int RES_SONG_DIFF_TYPE_EASY = 1;
          public const int RES_SONG_DIFF_TYPE_NORMAL = 2;
          public const int RES_SONG_DIFF_TYPE_HARD = 3;
          public const int RES_EQUIP_LEVEL_S = 1;
          public const int RES_EQUIP_LEVEL_A = 2;
          public const int RES_EQUIP_LEVEL_B = 3;
          public const int RES_EQUIP_LEVEL_C = 4;
          public const int RES_NEWBIE_TYPE_SING_CORE = 1;
          public const int RES_NEWBIE_TYPE_DANCE_CORE = 2;
          public const int RES_NEWBIE_TYPE_SING_PROCESS = 3;
          public const int RES_NEWBIE_TYPE_CHARM_VALUE = 4;
          public const int RES_NEWBIE_TYPE_ROOM = 5;
          public const int RES_NEWBIE_TYPE_ROOM_HALL = 6;
          /// <summary>
          /// Like-song types start at FREE (1), followed by two gold tiers (2, 3) and three diamond
          /// tiers (4 to 6).
          /// </summary>
          public const int RES_LIKE_SONG_TYPE_FREE = 1;
          public const int RES_LIKE_SONG_TYPE_GOLD_1 = 2;
          public const int RES_LIKE_SONG_TYPE_GOLD_2 = 3;
          public const int RES_LIKE_SONG_TYPE_DIAMOND_1 = 4;
          public const int RES_LIKE_SONG_TYPE_DIAMOND_2 = 5;
          public const int RES_LIKE_SONG_TYPE_DIAMOND_3 = 6;
          /// <summary>
          /// Lottery award levels, lottery types, lottery characters and award units each restart
          /// at 1, so a value alone does not show which lottery field it came from.
          /// </summary>
          public const int RES_LOTTERY_AWARD_LEVEL_NORMAL = 1;
          public const int RES_LOTTERY_AWARD_LEVEL_PRECIOUS = 2;
          public const int RES_LOTTERY_AWARD_LEVEL_UNUSUAL = 3;
          public const int RES_LOTTERY_TYPE_AVATARSHOW = 1;
          public const int RES_LOTTERY_TYPE_LOVEPOINT = 2;
          public const int RES_LOTTERY_TYPE_PETSHOW = 3;
          public const int RES_LOTTERY_CHARACTER_NEW = 1;
          public const int RES_LOTTERY_CHARACTER_TIME_LIMIT = 2;
          public const int RES_LOTTERY_AWARD_UNIT_COUNT = 1;
          public const int RES_LOTTERY_AWARD_UNIT_TIME_LIMIT = 2;
          /// <summary>
          /// RES_COURSE_COLOR_MAX (6) is one past the last color, ORANGE (5), so valid course
          /// colors lie from 1 up to MAX minus 1.
          /// </summary>
          public const int RES_COURSE_COLOR_WHITE = 1;
          public const int RES_COURSE_COLOR_GREEN = 2;
          public const int RES_COURSE_COLOR_BLUE = 3;
          public const int RES_COURSE_COLOR_PURPLE = 4;
          public const int RES_COURSE_COLOR_ORANGE = 5;
          public const int RES_COURSE_COLOR_MAX = 6;
          public const int RES_NUMBERIC_PERCENTAGE = 1;
          public const int RES_NUMBERIC_VALUE = 2;
          /// <summary>
          /// Attribute limit types run 1 to 8 with no gaps, led by PLAYER_LVL and CHARM_LVL.
          /// </summary>
          public const int RES_ATTR_LIMIT_PLAYER_LVL = 1;
          public const int RES_ATTR_LIMIT_CHARM_LVL = 2;
          public const int RES_ATTR_LIMIT_CHANGGONG_LVL = 3;
          public const int RES_ATTR_LIMIT_WUYI_LVL = 4;
          public const int RES_ATTR_LIMIT_CAILI_LVL = 5;
          public const int RES_ATTR_LIMIT_REQING_LVL = 6;
          public const int RES_ATTR_LIMIT_QIZHI_LVL = 7;
          public const int RES_ATTR_LIMIT_JIQIAO_LVL = 8;
          public const int RES_EQUIP_ATTR_EXPADDITION = 1;
          /// <summary>
          /// Prop first classes start at 0 (KEY), unlike most families here, so 0 is itself a class
          /// and cannot double as "none".
          /// </summary>
          public const int RES_PROP_FIRST_CLASS_KEY = 0;
          public const int RES_PROP_FIRST_CLASS_SPEAKER = 1;
          public const int RES_PROP_FIRST_CLASS_GIFT_BOX = 2;
          public const int RES_PROP_FIRST_CLASS_ATTR_CARD = 3;
          public const int RES_PROP_FIRST_CLASS_ATTR_ADVANCE = 4;
          /// <summary>
          /// Second classes do use 0 for NONE, then 1 to 11, with the ATTR_ entries running from
          /// MEILI (3) to LINGDONG (11).
          /// </summary>
          public const int RES_PROP_SEC_CLASS_NONE = 0;
          public const int RES_PROP_SEC_CLASS_YITAI = 1;
          public const int RES_PROP_SEC_CLASS_JIQIAO = 2;
          public const int RES_PROP_SEC_CLASS_ATTR_MEILI = 3;
          public const int RES_PROP_SEC_CLASS_ATTR_CHANGGONG = 4;
          public const int RES_PROP_SEC_CLASS_ATTR_WUYI = 5;
          public const int RES_PROP_SEC_CLASS_ATTR_REQING = 6;
          public const int RES_PROP_SEC_CLASS_ATTR_JIQIAO = 7;
          public const int RES_PROP_SEC_CLASS_ATTR_CAILI = 8;
          public const int RES_PROP_SEC_CLASS_ATTR_QIZHI = 9;
          public const int RES_PROP_SEC_CLASS_ATTR_SHENWANG = 10;
          public const int RES_PROP_SEC_CLASS_ATTR_LINGDONG = 11;
          /// <summary>
          /// Attribute effects use 0 for NONE and end with MAX (12), so the real effect ids are 1
          /// to 11, strictly between them.
          /// </summary>
          public const int RES_ATTR_EFFECT_TYPE_NONE = 0;
          public const int RES_ATTR_EFFECT_ADD_MEILI = 1;
          public const int RES_ATTR_EFFECT_ADD_REDU = 2;
          public const int RES_ATTR_EFFECT_MISS_GREAT = 3;
          public const int RES_ATTR_EFFECT_ADD_CAIFU = 4;
          public const int RES_ATTR_EFFECT_ADD_INITIAL_REDU = 5;
          public const int RES_ATTR_EFFECT_ADD_RENQI = 6;
          public const int RES_ATTR_EFFECT_GREAT_PERFECT = 7;
          public const int RES_ATTR_EFFECT_TURN_TRIGGER = 8;
          public const int RES_ATTR_EFFECT_ADD_SING_VALUE = 9;
          public const int RES_ATTR_EFFECT_MAX_COMBO = 10;
          public const int RES_ATTR_EFFECT_ADD_DANCE_VALUE = 11;
          public const int RES_ATTR_EFFECT_MAX = 12;
          /// <summary>
          /// Activity ids run 1 to 5 with no zero entry.
          /// </summary>
          public const int RES_ACT_DAILY_LOGIN_GIFT = 1;
          public const int RES_ACT_GAME_EXTRA_BONUS = 2;
          public const int RES_ACT_DAILY_FIRST_CHARGE = 3;
          public const int RES_ACT_PERIOD_FIRST_CHARGE = 4;
          public const int RES_ACT_CHARGE_ADDUP_GIFT = 5;
          /// <summary>
          /// From here on the constants are sizes and counts rather than codes;
          /// RES_SONGINFO_STRING_LENGTH matches the ResKeywords value of 32.
          /// </summary>
          public const int RES_SONGINFO_STRING_LENGTH = 32;
          public const int RES_AVATARNAME = 32;
          public const int Effect_NAME_LEN = 64;
          public const int RES_ICONNAME = 32;
          /// <summary>
          /// RES_AVATAR_PART_MAX (15) is one more than the highest second-level equip part,
          /// FOOTMARK (14).
          /// </summary>
          public const int RES_AVATAR_PART_MAX = 15;
          public const int RES_AVATAR_ATTRIBUTE_MAX = 5;
          public const int RES_ICON_AVATAR_SUIT_NAME = 32;
          public const int RES_EQUIP_ATTR_MAX = 2;
          public const int RES_NAME = 32;
          public const int RES_EQUIP_DESCRIPTION = 60;
          public const int RES_MAX_PRODUCTIDLEN = 128;
          public const int RES_SONG_STRING_LENGTH = 40;
          public const int RES_ROOMACTION_NAME_STRING_LENGTH = 32;
          public const int RES_ROOMACTION_INFO_STRING_LENGTH = 128;
          public const int RES_ALBUM_STRING_LENGTH = 32;
          public const int RES_NOTICE_TITLE = 64;
          /// <summary>
          /// RES_NOTICE_TEXT (2048) is the largest size in this class, 32 times RES_NOTICE_TITLE
          /// (64).
          /// </summary>
          public const int RES_NOTICE_TEXT = 2048;
          public const int RES_NOTIFY_TXT_STRING_LENGTH = 256;
          public const int RES_GIFT_STRING_LENGTH = 16;
          public const int RES_POPULARITY_TITLE_LEN = 32;
          public const int RES_LEVELUP_EQUIP_MAX = 3;
          public const int RES_TASKTARGETDESC_STRING_LENGTH = 256;
          /// <summary>
          /// Per-task limits allow 2 targets and 3 awards; RES_MAX_TARGET_NUM (4) is a distinct,
          /// larger value, so the two target limits must not be swapped.
          /// </summary>
          public const int RES_MAX_TARGET_PER_TASK = 2;
          public const int RES_MAX_AWARD_COUNT_PER_TASK = 3;
          public const int RES_MAX_TARGET_NUM = 4;
          public const int RES_TASK_STRING_LENGTH = 32;
          public const int RES_OPENID_LENGTH = 64;
          public const int RES_LOGTAG_LENGTH = 32;
          public const int RES_SCENE_STRING_SZIE = 32;
          /// <summary>
          /// VIP limits: 12 levels, 20 privileges and 20 presents.
          /// </summary>
          public const int RES_MAX_VIP_LEVEL_CNT = 12;
          public const int RES_MAX_VIP_PRIVILEGE_COUNT = 20;
          public const int RES_MAX_VIP_PRESENT_COUNT = 20;
          /// <summary>
          /// MAX_LOTTERY_AWARD_NUM and TAB_NAME_MAX_SIZE lack the RES_ prefix but sit in the same
          /// class and are read the same way as the rest.
          /// </summary>
          public const int MAX_LOTTERY_AWARD_NUM = 40;
          public const int TAB_NAME_MAX_SIZE = 32;
          /// <summary>
          /// The double-luck flag mirrors RES_NO and RES_YES with the same 0 and 1.
          /// </summary>
          public const int RES_DOUBLE_LUCK_VALUE_NO = 0;
          public const int RES_DOUBLE_LUCK_VALUE_YES = 1;
          /// <summary>
          /// Counts of 2 effects, 3 unlock conditions and 6 attribute stages.
          /// </summary>
          public const int MAX_EFFECT_NUM = 2;
          public const int MAX_UNLOCK_CONDITION_NUM = 3;
          public const int MAX_ATTR_STAGE_NUM = 6;
          /// <summary>
          /// For attributes the content size (90) is three times the name size (30); the prop
          /// description size (60) equals RES_EQUIP_DESCRIPTION.
          /// </summary>
          public const int RES_ATTR_NAME_LENGTH = 30;
          public const int RES_ATTR_CONTENT_LENGTH = 90;
          public const int RES_PROP_NAME_LENGTH = 30;
          public const int RES_PROP_DESCRIPTION = 60;
        
    }

    /// <summary>
    /// Shares its static method names with the MetaLib in ResKeywords, so code that imports both
    /// namespaces must qualify the class to pick one.
    /// </summary>
    public class MetaLib
    {
        /// <summary>
        /// Returns 1, the same as the ResKeywords version.
        /// </summary>
        public static int getVersion() {
            return 1;
        }
	
	    public static string getName() {
	        // Returns the namespace name as a literal, so renaming the namespace leaves this
	        // string unchanged.
	        return "ResTable";
	    }
	
	    public static string getMd5Sum() {
	        // Returns a fixed 32-character hex literal; nothing here computes it from the
	        // constants above.
	        return "b68fb3869364c234e5339d17358da17f";
	    }
	
	    public static string getTdrVersion()
	    {
		    // Returns fixed version text that differs from the one in ResKeywords, so each library
		    // reports its version on its own.
		    return "2.6.10, build at 20140619";
	    }


    }

}
