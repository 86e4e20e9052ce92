/*
 * Supplies the shared integer vocabulary for client-server messages: message identifiers, fixed
 * limits for string and list fields, enumeration-like codes, and result codes. Everything is a
 * public const int on one class, with no methods and no state. Message identifiers come in blocks
 * of one thousand per feature area, each opening at x001: 10001 account, 11001 bag, 12001 stage,
 * 13001 friend, 14001 mail, 15001 task, 16001 chat, 50001 mart, 51001 media, 52001 homepage, 53001
 * gift, 54001 room, 55001 lottery. Result codes use six-digit blocks. C# compiles const values
 * into every assembly that reads them, so an edited number takes effect only after every consumer
 * is rebuilt.
 */
namespace csproto
{
	/// <summary>
	/// Groups appear in feature order rather than numeric order; the 51xxx media block comes before
	/// the 12xxx stage block. Search by name rather than by position. Two names can share a value
	/// while living in separate sets, so a value only means something together with the field or
	/// message it came from. The class has no instance members, so callers read every value as
	/// csprotoMacros.NAME.
	/// </summary>
	public class csprotoMacros {
		/// <summary>
		/// In this block each request is odd and its response is the next even number (51001/51002
		/// through 51007/51008). That parity does not hold across the file. In the room block 54222
		/// is a request, and in the homepage block 52008 is a request. Tell requests, responses and
		/// notifications apart by name, never by odd or even value.
		/// </summary>
		public const int CS_REQ_MEDIA_UPLOAD_INFO = 51001;
		public const int CS_RES_MEDIA_UPLOAD_INFO = 51002;
		public const int CS_REQ_MEDIA_DOWNLOAD_INFO = 51003;
		public const int CS_RES_MEDIA_DOWNLOAD_INFO = 51004;
		public const int CS_REQ_MEDIA_CHECK_COMPLETE = 51005;
		public const int CS_RES_MEDIA_CHECK_COMPLETE = 51006;
		public const int CS_REQ_MEDIA_DEL_FILE = 51007;
		public const int CS_RES_MEDIA_DEL_FILE = 51008;
		/// <summary>
		/// These are length limits for the media string fields. Nothing in this class enforces
		/// them; only the code that fills or sizes those fields can. The MD5 limit of 32 matches
		/// the 32 hexadecimal digits of a 128-bit MD5 digest.
		/// </summary>
		public const int CS_MEDIA_MAX_FILEID_LENGTH = 33;
		public const int CS_MEDIA_MAX_FILE_SHA_LENGTH = 64;
		public const int CS_MEDIA_MAX_FILE_MD5_LENGTH = 32;
		public const int CS_MEDIA_MAX_CHECK_KEY_LENGTH = 512;
		public const int CS_MEDIA_MAX_PATH_KEY_LENGTH = 64;
		public const int CS_MEDIA_MAX_SERVER_NAME_LENGTH = 32;
		public const int CS_MEDIA_MAX_FILE_URL_LENGTH = 64;
		public const int CS_MEDIA_MAX_FILE_NAME_LENGTH = 50;
		public const int CS_MEDIA_MAX_FILE_VKEY_LENGTH = 128;
		public const int CS_MEDIA_MAX_ERR_LENGTH = 64;
		/// <summary>
		/// This is a count of partners, not a string length. CS_DANCE_FRIEND_MAX and
		/// CS_MAX_FREE_DANCER_NUM also equal 2, but they are separate names, so changing one leaves
		/// the others at 2.
		/// </summary>
		public const int CS_MEDIA_MAX_DANCING_PARTNER_NUM = 2;
		public const int CS_MEDIA_MAX_FILE_TYPE_LENGHT = 10;
		/// <summary>
		/// Stage identifiers run from 12001 to 12027 and jump from 12004 to 12007. A range test
		/// such as 12001..12027 therefore also accepts numbers that carry no name here. The block
		/// ends with a notification, CS_NOTIFY_GAME_PUSH_DANCER.
		/// </summary>
		public const int CS_REQ_START_VOICE_STAGE = 12001;
		public const int CS_RES_START_VOICE_STAGE = 12002;
		public const int CS_REQ_FINISH_VOICE_STAGE = 12003;
		public const int CS_RES_FINISH_VOICE_STAGE = 12004;
		public const int CS_REQ_GET_SONG_HIGH_SCORE = 12007;
		public const int CS_RES_GET_SONG_HIGH_SCORE = 12008;
		public const int CS_REQ_START_RHYTHM_FLOOR = 12009;
		public const int CS_RES_START_RHYTHM_FLOOR = 12010;
		public const int CS_REQ_FINISH_RHYTHM_FLOOR = 12011;
		public const int CS_RES_FINISH_RHYTHM_FLOOR = 12012;
		public const int CS_REQ_GET_RHYTHM_FLOOR_INFO = 12013;
		public const int CS_RES_GET_RHYTHM_FLOOR_INFO = 12014;
		public const int CS_REQ_RHYTHM_FLOOR_RELIVE_INFO = 12015;
		public const int CS_RES_RHYTHM_FLOOR_RELIVE_INFO = 12016;
		public const int CS_REQ_RHYTHM_FLOOR_RELIVE = 12017;
		public const int CS_RES_RHYTHM_FLOOR_RELIVE = 12018;
		public const int CS_REQ_RHYTHM_FLOOR_PASS_INFO = 12019;
		public const int CS_RES_RHYTHM_FLOOR_PASS_INFO = 12020;
		public const int CS_REQ_RHYTHM_FLOOR_PASS = 12021;
		public const int CS_RES_RHYTHM_FLOOR_PASS = 12022;
		public const int CS_REQ_BATCHGET_SONG_HIGH_SCORE = 12023;
		public const int CS_RES_BATCHGET_SONG_HIGH_SCORE = 12024;
		public const int CS_REQ_GET_SONG_SING_COUNT = 12025;
		public const int CS_RES_GET_SONG_SING_COUNT = 12026;
		public const int CS_NOTIFY_GAME_PUSH_DANCER = 12027;
		/// <summary>
		/// Only the values 1 and 2 name a stage game type. A field left at its default int value of
		/// 0 matches neither.
		/// </summary>
		public const int CS_STAGE_GAME_VOICE = 1;
		public const int CS_STAGE_GAME_RHYTHM = 2;
		public const int CS_DANCE_FRIEND_MAX = 2;
		public const int CS_BATCH_SCORE_MAX = 100;
		/// <summary>
		/// The grades step down by exactly 1000, from SSS at 37000 to D at 31000. A higher grade
		/// always has the larger value, so comparing numbers ranks grades: CS_GAME_GRADE_S (35000)
		/// &gt; CS_GAME_GRADE_A (34000). Any new grade must keep that ordering for numeric
		/// comparisons to stay correct.
		/// </summary>
		public const int CS_GAME_GRADE_SSS = 37000;
		public const int CS_GAME_GRADE_SS = 36000;
		public const int CS_GAME_GRADE_S = 35000;
		public const int CS_GAME_GRADE_A = 34000;
		public const int CS_GAME_GRADE_B = 33000;
		public const int CS_GAME_GRADE_C = 32000;
		public const int CS_GAME_GRADE_D = 31000;
		/// <summary>
		/// CS_STAGE_NOTE_DATA_LEN is a buffer length, while CS_PUSH_DANCER_MAX and
		/// MAX_RHYTHM_FLOOR_NUM are counts. MAX_RHYTHM_FLOOR_NUM lacks the CS_ prefix, so a search
		/// for CS_ names will not find it.
		/// </summary>
		public const int CS_PUSH_DANCER_MAX = 5;
		public const int CS_STAGE_NOTE_DATA_LEN = 512;
		public const int MAX_RHYTHM_FLOOR_NUM = 500;
		/// <summary>
		/// Party identifiers fill 54001 to 54008, then numbering jumps to 54097 for the operate
		/// group. It continues to 54112 for server login, chat, notifications and logout. The NEW
		/// room identifiers start at 54201.
		/// </summary>
		public const int CS_REQ_ROOM_CREATE_PARTY = 54001;
		public const int CS_RES_ROOM_CREATE_PARTY = 54002;
		public const int CS_REQ_ROOM_GOTO_PARTY = 54003;
		public const int CS_RES_ROOM_GOTO_PARTY = 54004;
		public const int CS_REQ_ROOM_SEARCH_PARTY = 54005;
		public const int CS_RES_ROOM_SEARCH_PARTY = 54006;
		public const int CS_REQ_ROOM_GET_PARTYLIST = 54007;
		public const int CS_RES_ROOM_GET_PARTYLIST = 54008;
		public const int CS_REQ_ROOM_OPERATE = 54097;
		public const int CS_RES_ROOM_OPERATE = 54098;
		public const int CS_NOTIFY_ROOM_OPERATE_ASK = 54099;
		public const int CS_NOTIFY_ROOM_OPERATE_RESULT = 54100;
		public const int CS_REQ_ROOM_LOGIN_SVR = 54101;
		public const int CS_RES_ROOM_LOGIN_SVR = 54102;
		public const int CS_NOTIFY_ROOM_INFO = 54103;
		public const int CS_REQ_ROOM_PUBLIC_CHAT = 54104;
		public const int CS_RES_ROOM_PUBLIC_CHAT = 54105;
		public const int CS_NOTIFY_ROOM_PUBLIC_CHAT = 54106;
		public const int CS_NOTIFY_ROOM_LOGIN = 54107;
		public const int CS_NOTIFY_ROOM_LOGOUT = 54108;
		public const int CS_NOTIFY_ROOM_OPERATE = 54109;
		public const int CS_NOTIFY_ROOM_SEND_GIFT = 54110;
		public const int CS_REQ_ROOM_LOGOUT_SVR = 54111;
		public const int CS_RES_ROOM_LOGOUT_SVR = 54112;
		/// <summary>
		/// From here the request/response pairing shifts whenever a notification takes a slot.
		/// 54211/54212 is a pair and 54213 a notification, then 54215 starts the next request.
		/// Later 54219 is a request, 54220 its response, 54221 a notification, and 54222 the next
		/// request. Read the kind of message from the name.
		/// </summary>
		public const int CS_REQ_NEW_CREATE_ROOM = 54201;
		public const int CS_RES_NEW_CREATE_ROOM = 54202;
		public const int CS_REQ_NEW_JOIN_ROOM = 54203;
		public const int CS_RES_NEW_JOIN_ROOM = 54204;
		public const int CS_REQ_NEW_EXIT_ROOM = 54205;
		public const int CS_RES_NEW_EXIT_ROOM = 54206;
		public const int CS_REQ_NEW_CHG_ROOMNAME = 54207;
		public const int CS_RES_NEW_CHG_ROOMNAME = 54208;
		public const int CS_REQ_NEW_CHG_ROOMPW = 54209;
		public const int CS_RES_NEW_CHG_ROOMPW = 54210;
		public const int CS_REQ_SET_ROOM_GAMEINFO = 54211;
		public const int CS_RES_SET_ROOM_GAMEINFO = 54212;
		public const int CS_NOTIFY_ROOM_GAMEINFO = 54213;
		public const int CS_REQ_NEW_SEARCH_ROOM = 54215;
		public const int CS_RES_NEW_SEARCH_ROOM = 54216;
		public const int CS_REQ_NEW_LOCK_POSITION = 54217;
		public const int CS_RES_NEW_LOCK_POSITION = 54218;
		public const int CS_REQ_CHANGE_ROOM_READY_STATE = 54219;
		public const int CS_RES_CHANGE_ROOM_READY_STATE = 54220;
		public const int CS_NOTIFY_ROOM_READY_STATE = 54221;
		public const int CS_REQ_START_ROOMGAME = 54222;
		public const int CS_RES_START_ROOMGAME = 54223;
		public const int CS_NOTIFY_ROOMGAME_BEGIN = 54224;
		public const int CS_REQ_REPORT_GAMELOAD_FINISH = 54225;
		public const int CS_RES_REPORT_GAMELOAD_FINISH = 54226;
		public const int CS_NOTIFY_ROOMLOAD_FINISH = 54227;
		public const int CS_REQ_REPORT_ROOMGAME_SYNCINFO = 54228;
		public const int CS_RES_REPORT_ROOMGAME_SYNCINFO = 54229;
		public const int CS_NOTIFY_ROOMGAME_SYNCINFO = 54230;
		public const int CS_REQ_REPORT_ROOMGAME_END_SCORE = 54231;
		public const int CS_RES_REPORT_ROOMGAME_END_SCORE = 54232;
		public const int CS_NOTIFY_ROOMGAME_END_SCORE = 54233;
		public const int CS_REQ_NEW_KICK_HOME = 54234;
		public const int CS_RES_NEW_KICK_HOME = 54235;
		public const int CS_REQ_NEW_CHG_ROOMOWNER = 54236;
		public const int CS_RES_NEW_CHG_ROOMOWNER = 54237;
		/// <summary>
		/// The four CS_RES_NEW_NOTIFY_ names at 54240 to 54243 follow directly after the room-list
		/// response at 54239 and keep their names exactly as spelled. Anything dispatching on these
		/// values must list each one explicitly.
		/// </summary>
		public const int CS_REQ_NEW_GET_ROOMLIST = 54238;
		public const int CS_RES_NEW_GET_ROOMLIST = 54239;
		public const int CS_RES_NEW_NOTIFY_CHG_ROOMNAME = 54240;
		public const int CS_RES_NEW_NOTIFY_PLAYER_CHG = 54241;
		public const int CS_RES_NEW_NOTIFY_OWNER_CHG = 54242;
		public const int CS_RES_NEW_NOTIFY_POSITION_LOCK = 54243;
		public const int CS_REQ_ENTER_ROOM_HALL = 54244;
		public const int CS_RES_ENTER_ROOM_HALL = 54245;
		public const int CS_REQ_LEAVE_ROOM_HALL = 54246;
		public const int CS_RES_LEAVE_ROOM_HALL = 54247;
		public const int CS_REQ_GET_ROOM_HALL_PLAYERS = 54248;
		public const int CS_RES_GET_ROOM_HALL_PLAYERS = 54249;
		public const int CS_REQ_INVITE_PLAYER_JOINROOM = 54250;
		public const int CS_NOTIFY_PLAYER_BEINVITE = 54251;
		public const int CS_REQ_ACCEPT_PLAYER_INVITE = 54252;
		public const int CS_RES_ACCEPT_PLAYER_INVITE = 54253;
		public const int CS_REQ_CHANGE_BEINVITE_STATE = 54254;
		public const int CS_RES_CHANGE_BEINVITE_STATE = 54255;
		public const int CS_NOTIFY_ROOMGAME_RESTART = 54256;
		public const int CS_RES_NEW_NOTIFY_CHG_ROOMPW = 54257;
		public const int CS_REQ_NEW_ROOM_DATA = 54258;
		public const int CS_RES_NEW_ROOM_DATA = 54259;
		/// <summary>
		/// The pause/resume group ends at 54262 and the next group begins at 54266. Values between
		/// them carry no name here.
		/// </summary>
		public const int CS_REQ_PAUSE_OR_RESUME_ROOM_GAME = 54260;
		public const int CS_RES_PAUSE_OR_RESUME_ROOM_GAME = 54261;
		public const int CS_NOTIFY_PLAYER_PAUSE_OR_RESUME = 54262;
		public const int CS_REQ_CANCEL_AOTU_GAME_START = 54266;
		public const int CS_RES_CANCEL_AOTU_GAME_START = 54267;
		public const int CS_NOTIFY_CANCEL_AOTU_GAME_START = 54268;
		/// <summary>
		/// These are room and party limits. MAX_ROOM_POSITION_NUM is 4, one slot per seat that a
		/// CS_POSITION_TYPE_ value describes. MAX_ROOM_PASSWD_LEN (9) and MAX_ROOM_NAME_LEN (30)
		/// bound strings, while MAX_ROOM_LIST_NUMBER (48) and MAX_ROOM_INVITE_PLAYER_NUM (20) bound
		/// list sizes.
		/// </summary>
		public const int CHAT_MSG_LENGTH = 128;
		public const int MAX_PARTNER_NUM = 40;
		public const int PUBLIC_CHAT_MIN_TIME = 3;
		public const int MAX_PARTY_NUM_PAGE = 10;
		public const int MAX_HISTORY_NUM = 50;
		public const int MAX_ROOM_POSITION_NUM = 4;
		public const int MAX_ROOM_NAME_LEN = 30;
		public const int MAX_ROOM_PASSWD_LEN = 9;
		public const int MAX_ROOM_LIST_NUMBER = 48;
		public const int MAX_ROOM_INVITE_PLAYER_NUM = 20;
		public const int MAX_ROOM_SVR_URL = 128;
		/// <summary>
		/// The room game types, song levels and role types each start at 1. Zero is not a named
		/// member of any of these three sets, so an unset int field does not look like a valid
		/// choice.
		/// </summary>
		public const int CS_ROOM_GAME_JIGU = 1;
		public const int CS_ROOM_GAME_LIANWU = 2;
		public const int CS_ROOM_SONG_SIMPLE = 1;
		public const int CS_ROOM_SONG_NORMAL = 2;
		public const int CS_ROOM_SONG_HARD = 3;
		public const int E_ROLE_TYPE_OWNER = 1;
		public const int E_ROLE_TYPE_ADMIN = 2;
		public const int E_ROLE_TYPE_MEMBER = 3;
		/// <summary>
		/// MIN and MAX bracket the real states: 1 to 3 lie strictly between 0 and 4, so a check is
		/// MIN &lt; v &lt; MAX. The room and player state sets below start their real members at 0
		/// and only have MAX, so their check is 0 &lt;= v &lt; MAX. The value 3 is REJECT here but
		/// equals E_ROOM_STATE_MAX below, so the two sets are never interchangeable.
		/// </summary>
		public const int E_ACTION_STATE_MIN = 0;
		public const int E_ACTION_STATE_REQ = 1;
		public const int E_ACTION_STATE_ACCEPT = 2;
		public const int E_ACTION_STATE_REJECT = 3;
		public const int E_ACTION_STATE_MAX = 4;
		/// <summary>
		/// With WAITING at 0, a freshly defaulted int field reads as the waiting state.
		/// E_ROOM_STATE_MAX (3) is one past PLAYING and can size an array indexed by state.
		/// </summary>
		public const int E_ROOM_STATE_WAITING = 0;
		public const int E_ROOM_STATE_LOADING = 1;
		public const int E_ROOM_STATE_PLAYING = 2;
		public const int E_ROOM_STATE_MAX = 3;
		/// <summary>
		/// The player state set has WAIT at 0 and READY at 1, and E_ROOM_PLAYER_STATE_MAX (2)
		/// equals the number of states.
		/// </summary>
		public const int E_ROOM_PLAYER_STATE_WAIT = 0;
		public const int E_ROOM_PLAYER_STATE_READY = 1;
		public const int E_ROOM_PLAYER_STATE_MAX = 2;
		/// <summary>
		/// EMPTY is 0, so seat storage that is zero-initialised reads as all seats empty. LOCK (3)
		/// marks a seat with the same field that otherwise carries a gender value.
		/// </summary>
		public const int CS_POSITION_TYPE_EMPTY = 0;
		public const int CS_POSITION_TYPE_MALE = 1;
		public const int CS_POSITION_TYPE_FEMALE = 2;
		public const int CS_POSITION_TYPE_LOCK = 3;
		/// <summary>
		/// JOIN is 0 and the five leave reasons are 1 to 5, so any nonzero value is a kind of
		/// leaving. E_ROOM_PLAYER_CHG_MAX (6) is one past the last reason.
		/// </summary>
		public const int E_ROOM_PLAYER_CHG_JOIN = 0;
		public const int E_ROOM_PLAYER_CHG_LEAVE_KICK = 1;
		public const int E_ROOM_PLAYER_CHG_LEAVE_SYSTEM = 2;
		public const int E_ROOM_PLAYER_CHG_LEAVE_SELF = 3;
		public const int E_ROOM_PLAYER_CHG_LEAVE_PLAY_TIMEOUT = 4;
		public const int E_ROOM_PLAYER_CHG_LEAVE_LOAD_TIMEOUT = 5;
		public const int E_ROOM_PLAYER_CHG_MAX = 6;
		/// <summary>
		/// Gift identifiers run from 53001 to 53007. The gift error codes further down use the
		/// 560xxx range rather than a 53xxxx one.
		/// </summary>
		public const int CS_REQ_GET_PLAYER_GIFTS = 53001;
		public const int CS_RES_GET_PLAYER_GIFTS = 53002;
		public const int CS_REQ_GIVE_GIFTS = 53003;
		public const int CS_RES_GIVE_GIFTS = 53004;
		public const int CS_REQ_GET_PLAYER_GIFTS_LIST = 53005;
		public const int CS_RES_GET_PLAYER_GIFTS_LIST = 53006;
		public const int CS_REQ_GET_GIFTS_NOTICE = 53007;
		/// <summary>
		/// These are gift list limits and gift list types 1 and 2. GIFT_ERROR_CODE_COMMON is the
		/// only negative constant in the class, so it cannot collide with any of the positive
		/// result codes.
		/// </summary>
		public const int CS_MAX_GIFT_TYPE = 20;
		public const int CS_MAX_GIFT_LIST_NUM = 100;
		public const int CS_GIFT_LIST_TYPE_COMMON = 1;
		public const int CS_GIFT_LIST_TYPE_LUXURY = 2;
		public const int GIFT_ERROR_CODE_COMMON = -1;
		/// <summary>
		/// CS_META_REQUEST_MSG and CS_META_RESPONSE_MSG split messages into two kinds, 1 and 2. As
		/// a const, CS_PROTO_VERSION is baked into each consumer at build time, so two builds
		/// compiled against different values will carry different numbers.
		/// </summary>
		public const int CS_PROTO_VERSION = 8;
		public const int CS_META_REQUEST_MSG = 1;
		public const int CS_META_RESPONSE_MSG = 2;
		/// <summary>
		/// These are identity and profile string limits. ACCESS_TOKEN_LENGTH and CS_HEAD_URL_LEN
		/// have twins further down, CS_MAX_ACCESSTOKEN_LENGTH (256) and CS_MAX_HEAD_URL_LEN (512).
		/// Each twin is an independent constant, so they only stay equal if both are edited
		/// together.
		/// </summary>
		public const int CS_OPEN_ID_LEN = 64;
		public const int CS_ERROR_MSG_LEN = 32;
		public const int CS_NAME_MAX_LEN = 32;
		public const int CS_NICK_NAME_LEN = 40;
		public const int CS_HEAD_URL_LEN = 512;
		public const int ACCESS_TOKEN_LENGTH = 256;
		/// <summary>
		/// Bag identifiers run from 11001 to 11015 and mix notifications, requests and responses.
		/// The block opens with a notification at 11001, and some requests, such as
		/// CS_REQ_CLEAR_EXPIRE_EQUIP, have no response name following them.
		/// </summary>
		public const int CS_NOTIFY_BAG_EQUIP_UPDATE = 11001;
		public const int CS_REQ_UPDATE_WEAR_EQUIP = 11002;
		public const int CS_RES_UPDATE_WEAR_EQUIP = 11003;
		public const int CS_REQ_CLEAR_EXPIRE_EQUIP = 11004;
		public const int CS_NOTIFY_BAG_EQUIP_INFO = 11005;
		public const int CS_NOTIFY_BAG_ITEM_INFO = 11006;
		public const int CS_NOTIFY_BAG_PROP_UPDATE = 11007;
		public const int CS_NOTIFY_EQUIP_EXPIRE_LIST = 11008;
		public const int CS_REQ_DELETE_BAG_EQUIP = 11009;
		public const int CS_NOTIFY_BAG_EQUIP_DELETE = 11010;
		public const int CS_REQ_EQUIP_LEVEL_UP = 11011;
		public const int CS_RES_EQUIP_LEVEL_UP = 11012;
		public const int CS_REQ_EQUIP_STEP_UP = 11013;
		public const int CS_RES_EQUIP_STEP_UP = 11014;
		public const int CS_REQ_DELETE_BAG_PROP = 11015;
		/// <summary>
		/// These are bag capacity limits plus the material count for an upgrade.
		/// CS_EQUIP_LEVEL_UP_BY_AVATAR is 0, so a defaulted level-up mode field selects it. The
		/// equip types start at 1.
		/// </summary>
		public const int CS_BAG_ITEM_MAX = 200;
		public const int CS_WEAR_EQUIP_MAX = 20;
		public const int CS_BAG_EQUIP_MAX = 500;
		public const int CS_BAG_PROP_MAX = 100;
		public const int CS_EQUIP_MATERIAL_MAX = 6;
		public const int CS_EQUIP_LEVEL_UP_BY_AVATAR = 0;
		public const int CS_EQUIP_LEVEL_UP_BY_MONEY = 1;
		public const int CS_EQUIP_TYPE_DURATIVE = 1;
		public const int CS_EQUIP_TYPE_PERMANENT = 2;
		public const int CS_EQUIP_TYPE_GODEQUIP = 3;
		/// <summary>
		/// The first six auth kinds are the small values 0 to 5. The last three are 4097 to 4099,
		/// which are 0x1001 to 0x1003 in hexadecimal. Code that sizes a table by auth kind cannot
		/// index it directly with these values.
		/// </summary>
		public const int TSF4G_SEC_AUTH_NONE = 0;
		public const int TSF4G_SEC_AUTH_QQV1 = 1;
		public const int TSF4G_SEC_AUTH_QQV2 = 2;
		public const int TSF4G_SEC_AUTH_QQUNIFIED = 3;
		public const int TSF4G_SEC_AUTH_AP = 4;
		public const int TSF4G_SEC_AUTH_PT = 5;
		public const int TSF4G_SEC_AUTH_WX_O2_CODE = 4097;
		public const int TSF4G_SEC_AUTH_WX_O2_RTK = 4098;
		public const int TSF4G_SEC_AUTH_QQ_O2_ATK = 4099;
		/// <summary>
		/// These are upper bounds for the TSF4G buffers, all in the same unit as each other here.
		/// TSF4G_MAX_ENCRYPT_LEN and TSF4G_MAX_AUTH_LENGTH are both 1024, TSF4G_MAX_KEY_LENGTH is
		/// 128 and TSF4G_MAX_ID_LENGTH is 256.
		/// </summary>
		public const int TSF4G_MAX_ENCRYPT_LEN = 1024;
		public const int TSF4G_MAX_KEY_LENGTH = 128;
		public const int TSF4G_MAX_AUTH_LENGTH = 1024;
		public const int TSF4G_MAX_ID_LENGTH = 256;
		public const int TSF4G_DH_MAX_BN_SIZE = 64;
		/// <summary>
		/// The security kinds run 0 to 5 with NONE at 0, so a defaulted field selects none.
		/// </summary>
		public const int TSF4G_SEC_NONE = 0;
		public const int TSF4G_SEC_TEA = 1;
		public const int TSF4G_SEC_QQ = 2;
		public const int TSF4G_SEC_AES = 3;
		public const int TSF4G_SEC_AES2 = 4;
		public const int TSF4G_SEC_RSA = 5;
		/// <summary>
		/// The account kinds 4098 and 4099 equal the auth kinds TSF4G_SEC_AUTH_WX_O2_RTK and
		/// TSF4G_SEC_AUTH_QQ_O2_ATK numerically, but they are separate sets. Whether 4099 means an
		/// account kind or an auth kind depends on which field held it.
		/// </summary>
		public const int TSF4G_ACCOUNT_NONE = 0;
		public const int TSF4G_ACCOUNT_QQ_UIN = 1;
		public const int TSF4G_ACCOUNT_WX_OPENID = 4098;
		public const int TSF4G_ACCOUNT_QQ_OPENID = 4099;
		/// <summary>
		/// The ID kinds 0 to 3 name how an identifier is carried, with NONE at 0.
		/// </summary>
		public const int TSF4G_ID_NONE = 0;
		public const int TSF4G_ID_UINT32 = 1;
		public const int TSF4G_ID_UINT64 = 2;
		public const int TSF4G_ID_STRING = 3;
		/// <summary>
		/// Friend identifiers use two sub-ranges of the 13xxx block: 13001 to 13021, then 13101 to
		/// 13108. The numbering skips 13003 and 13004, so from 13005 on each request is odd.
		/// </summary>
		public const int CS_REQ_GET_FRIEND_GAMEINFO = 13001;
		public const int CS_RES_GET_FRIEND_GAMEINFO = 13002;
		public const int CS_REQ_GIVE_FRIEND_ENERGY = 13005;
		public const int CS_RES_GIVE_FRIEND_ENERGY = 13006;
		public const int CS_REQ_CHANGE_ACCEPT_PRESENT = 13007;
		public const int CS_RES_CHANGE_ACCEPT_PRESENT = 13008;
		public const int CS_REQ_GET_FRIEND_WEAREQUIP = 13009;
		public const int CS_RES_GET_FRIEND_WEAREQUIP = 13010;
		public const int CS_NOTIFY_LASTWEEK_FRIENDRANK = 13011;
		public const int CS_REQ_GET_GLOB_RANK = 13012;
		public const int CS_RES_GET_GLOB_RANK = 13013;
		public const int CS_REQ_GET_GLOB_RANK_NEW = 13014;
		public const int CS_RES_GET_GLOB_RANK_NEW = 13015;
		public const int CS_REQ_GET_FRIEND_SONGSCORE = 13016;
		public const int CS_RES_GET_FRIEND_SONGSCORE = 13017;
		public const int CS_REQ_GIVE_FRIEND_LOVEPOINT = 13018;
		public const int CS_RES_GIVE_FRIEND_LOVEPOINT = 13019;
		public const int CS_REQ_ASK_FRIEND_LOVEPOINT = 13020;
		public const int CS_RES_ASK_FRIEND_LOVEPOINT = 13021;
		public const int CS_REQ_GET_NEIGHBOR = 13101;
		public const int CS_RES_GET_NEIGHBOR = 13102;
		public const int CS_REQ_GET_NEIGHBOR_RANK = 13103;
		public const int CS_RES_GET_NEIGHBOR_RANK = 13104;
		public const int CS_REQ_DELETE_POSITION = 13105;
		public const int CS_RES_DELETE_POSITION = 13106;
		public const int CS_REQ_GET_CITY_RANK = 13107;
		public const int CS_RES_GET_CITY_RANK = 13108;
		/// <summary>
		/// These are friend, paging and ranking limits. Each EACHPAGE value is a page size and each
		/// MAX value a total bound. For example, CS_EACHPAGE_FRIEND_WEAREQUIP_NUM pages 10 entries
		/// at a time.
		/// </summary>
		public const int CS_MAX_APPFRIEND_NUM = 200;
		public const int CS_MAX_FREE_DANCER_NUM = 2;
		public const int CS_EACHPAGE_PLATFOR_FRIEND_NUM = 20;
		public const int CS_MAX_HEAD_URL_LEN = 512;
		public const int CS_MAX_ACCESSTOKEN_LENGTH = 256;
		public const int CS_EACHPAGE_FRIEND_WEAREQUIP_NUM = 10;
		public const int CS_MAX_RANK_RECORD_NUM = 100;
		public const int CS_RANK_TO_LOW = 1001;
		public const int MAX_LBS_CITY_LEN = 64;
		public const int MAX_LBS_NEIGHBOR_NUMBER = 100;
		public const int MAX_LBS_CITYER_NUMBER = 100;
		/// <summary>
		/// The four energy-giving results 1 to 4 follow the same order as CS_ERR_FRIEND_NOT_FRIEND
		/// to CS_ERR_FRIEND_SENDGIVEMAIL_FAIL, which are 130001 to 130004. For those four, the
		/// error code is 130000 plus the small code; for example, ALREADY_GIVED 3 becomes 130003.
		/// </summary>
		public const int CS_GIVED_ENERGY_NOT_FRIEND = 1;
		public const int CS_GIVED_ENERGY_NOT_ACCEPT = 2;
		public const int CS_GIVED_ENERGY_ALREADY_GIVED = 3;
		public const int CS_GIVED_ENERGY_SENDMAIL_FAIL = 4;
		/// <summary>
		/// There are two separate rank numberings. GLOBAL_RANK_ uses 0 to 4 with MAX 5, while
		/// CS_GLOBAL_RANK_ uses 1 to 8 with MIN 0. The sing rank is 0 in the first and 1 in the
		/// second, so copying a value from one set to the other without mapping selects the wrong
		/// rank.
		/// </summary>
		public const int GLOBAL_RANK_SING = 0;
		public const int GLOBAL_RANK_DANCE = 1;
		public const int GLOBAL_RANK_POPULAR = 2;
		public const int GLOBAL_RANK_LAST_WEEK_POPULAR = 3;
		public const int GLOBAL_RANK_WEALTH = 4;
		public const int GLOBAL_RANK_MAX = 5;
		public const int CS_GLOBAL_RANK_MIN = 0;
		public const int CS_GLOBAL_RANK_SING = 1;
		public const int CS_GLOBAL_RANK_DANCE = 2;
		public const int CS_GLOBAL_RANK_TOTAL_POPULAR = 3;
		public const int CS_GLOBAL_RANK_WEEK_POPULAR = 4;
		public const int CS_GLOBAL_RANK_MONTH_POPULAR = 5;
		public const int CS_GLOBAL_RANK_WEEK_NEWWORK = 6;
		public const int CS_GLOBAL_RANK_MONTH_SINGER = 7;
		public const int CS_GLOBAL_RANK_WEALTH = 8;
		/// <summary>
		/// These two values are far above the 0 to 8 range of the other CS_GLOBAL_RANK_ members. A
		/// check written as MIN &lt; v &lt;= CS_GLOBAL_RANK_WEALTH would reject them.
		/// </summary>
		public const int CS_GLOBAL_RANK_SINGLES = 1000000;
		public const int CS_GLOBAL_RANK_LEADING = 2000000;
		/// <summary>
		/// Mail identifiers run from 14001 to 14010. CS_REQ_BATGET_MAILACCESSORY at 14009 is
		/// followed by CS_RES_GET_MAIL_TIPS at 14010, whose name does not match the request before
		/// it.
		/// </summary>
		public const int CS_REQ_DELETE_MAIL = 14001;
		public const int CS_RES_DELETE_MAIL = 14002;
		public const int CS_REQ_GET_MAIL_LIST = 14003;
		public const int CS_RES_GET_MAIL_LIST = 14004;
		public const int CS_REQ_GET_NEWMAIL_NUM = 14005;
		public const int CS_RES_GET_NEWMAIL_NUM = 14006;
		public const int CS_REQ_GET_MAILACCESSORY = 14007;
		public const int CS_RES_GET_MAILACCESSORY = 14008;
		public const int CS_REQ_BATGET_MAILACCESSORY = 14009;
		public const int CS_RES_GET_MAIL_TIPS = 14010;
		/// <summary>
		/// These are mail list, page and content limits. CS_MAIL_CONTENT_MAX_LEN (1024) bounds a
		/// string, while CS_MAILLIST_MAX (200) and CS_MAIL_PAGE_MAX (99) bound counts.
		/// </summary>
		public const int CS_MAILLIST_MAX = 200;
		public const int CS_MAIL_PAGE_MAX = 99;
		public const int CS_ACCESSORY_EQUIP_MAX = 10;
		public const int CS_MAIL_CONTENT_MAX_LEN = 1024;
		/// <summary>
		/// The mail types run 0 to 8 with SYS at 0, so a defaulted type reads as a system mail. The
		/// value 7 is held by DB_MAIL_TYPE_GIFT_PRESCORE_LUXURY, which must be searched for under
		/// that exact name to find the seventh type.
		/// </summary>
		public const int CS_MAIL_TYPE_SYS = 0;
		public const int CS_MAIL_TYPE_FRIEND_ENERGY = 1;
		public const int CS_MAIL_TYPE_FRIEND_ASK = 2;
		public const int CS_MAIL_TYPE_GIFT_NORMAL = 3;
		public const int CS_MAIL_TYPE_GIFT_LUXURY = 4;
		public const int CS_MAIL_TYPE_LOVEPOINT = 5;
		public const int CS_MAIL_TYPE_GIFT_PRESCORE_NORMAL = 6;
		public const int DB_MAIL_TYPE_GIFT_PRESCORE_LUXURY = 7;
		public const int CS_MAIL_TYPE_MSG = 8;
		public const int CS_MAIL_SUBTYPE_COMMON = 1;
		public const int CS_MAIL_SUBTYPE_MSG_TEXT = 2;
		/// <summary>
		/// The accessory types run 0 to 7 with GIFTGOLD at 0, so a defaulted accessory field names
		/// gold.
		/// </summary>
		public const int CS_ACCESSORY_TYPE_GIFTGOLD = 0;
		public const int CS_ACCESSORY_TYPE_GIFTITEM = 1;
		public const int CS_ACCESSORY_TYPE_GIFTPRESENT = 2;
		public const int CS_ACCESSORY_TYPE_GIFTEQUIP = 3;
		public const int CS_ACCESSORY_TYPE_GIFTENERGY = 4;
		public const int CS_ACCESSORY_TYPE_LOVEPOINT = 5;
		public const int CS_ACCESSORY_TYPE_GIFTPRESENTSCORE = 6;
		public const int CS_ACCESSORY_TYPE_GIFTDIAMOND = 7;
		/// <summary>
		/// Account identifiers run from 10001 to 10074 but are not consecutive; for example, 10013
		/// is followed by 10015. Some notifications take single slots and some requests have no
		/// response name, so pairs cannot be found by adding one.
		/// </summary>
		public const int CS_REQ_HELLO = 10001;
		public const int CS_RES_HELLO = 10002;
		public const int CS_REQ_ACCOUNT_LOGIN = 10003;
		public const int CS_RES_ACCOUNT_LOGIN = 10004;
		public const int CS_REQ_ACCOUNT_REGISTER = 10005;
		public const int CS_RES_ACCOUNT_REGISTER = 10006;
		public const int CS_REQ_ACCOUNT_LOGOUT = 10007;
		public const int CS_RES_ACCOUNT_LOGOUT = 10008;
		public const int CS_NOTIFY_ACCOUNT_LOGOUT = 10009;
		public const int CS_REQ_GM_COMMAND = 10010;
		public const int CS_RES_GM_COMMAND = 10011;
		public const int CS_RES_ACCOUNT_PLATFORM_INFO = 10012;
		public const int CS_NOTIFY_LOGIN_FINISH = 10013;
		public const int CS_NOTIFY_GOLD_INFO = 10015;
		public const int CS_NOTIFY_DIAMOND_INFO = 10017;
		public const int CS_REQ_QUERY_DIAMOND = 10018;
		public const int CS_REQ_GET_ASYNVALUE = 10019;
		public const int CS_RES_GET_ASYNVALUE = 10020;
		public const int CS_NOTIFY_POPULARITY_INFO = 10022;
		public const int CS_NOTIFY_ATTR_VALUE = 10023;
		public const int CS_NOTIFY_LEVEL_UP = 10024;
		public const int CS_REQ_GET_PLATFORM_INFO = 10025;
		public const int CS_RES_GET_PLATFORM_INFO = 10026;
		public const int CS_REQ_TRANS_ANTI_HACKER_DATA = 10027;
		public const int CS_RES_TRANS_ANTI_HACKER_DATA = 10028;
		public const int CS_REQ_GET_WEAR_INFO = 10029;
		public const int CS_RES_GET_WEAR_INFO = 10030;
		public const int CS_NOTIFY_TOTAL_GAMESCORE = 10031;
		public const int CS_NOTIFY_CONT_LOGIN_DAYS = 10032;
		public const int CS_REQ_CONT_LOGIN_AWARD = 10033;
		public const int CS_RES_CONT_LOGIN_AWARD = 10034;
		public const int CS_NOTIFY_VIP_LEVEL_CHANGE = 10040;
		public const int CS_REQ_NEWBIE_TEACH_CHOOSE = 10045;
		public const int CS_RES_NEWBIE_TEACH_CHOOSE = 10046;
		public const int CS_NOTIFY_SIGNIN_AWARD_INFO = 10047;
		public const int CS_REQ_WRITE_DEBUG_LOG = 10048;
		public const int CS_REQ_GET_ACCOUNT_OPENID = 10049;
		public const int CS_RES_GET_ACCOUNT_OPENID = 10050;
		public const int CS_NOTIFY_RELATION_AWARD = 10051;
		public const int CS_NOTIFY_SEC_LIMIT_INFO = 10052;
		public const int CS_NOTIFY_ABILITYATTR = 10053;
		public const int CS_REQ_REPORT_SNS_FLOW = 10054;
		public const int CS_REQ_SKILL_ATTR_DATA = 10055;
		public const int CS_RES_SKILL_ATTR_DATA = 10056;
		public const int CS_REQ_COURSE_INFO = 10057;
		public const int CS_RES_COURSE_INFO = 10058;
		public const int CS_REQ_LEARN_COURSE = 10059;
		public const int CS_RES_LEARN_COURSE = 10060;
		public const int CS_REQ_REFRESH_COURSE = 10061;
		public const int CS_RES_REFRESH_COURSE = 10062;
		public const int CS_REQ_ADVANCED_ATTR = 10063;
		public const int CS_RES_ADVANCED_ATTR = 10064;
		public const int CS_REQ_ADD_LEARN_TIME = 10065;
		public const int CS_RES_ADD_LEARN_TIME = 10066;
		public const int CS_REQ_GET_RECHARGE_REWARDS = 10067;
		public const int CS_RES_GET_RECHARGE_REWARDS = 10068;
		public const int CS_NOTIFY_FIRST_RECHARGE_INFO = 10069;
		public const int CS_NOTIFY_ATTR_ADVANCED = 10070;
		public const int CS_NOTIFY_MONTH_REBATE_INFO = 10071;
		public const int CS_REQ_GET_MONTH_REBATE = 10072;
		public const int CS_RES_GET_MONTH_REBATE = 10073;
		public const int CS_NOTIFY_ACTIVITY_REWARDS = 10074;
		/// <summary>
		/// The account types 1 to 5 leave 0 unnamed.
		/// </summary>
		public const int CS_ACC_TYPE_WX_AND = 1;
		public const int CS_ACC_TYPE_WX_IOS = 2;
		public const int CS_ACC_TYPE_QQ_AND = 3;
		public const int CS_ACC_TYPE_QQ_IOS = 4;
		public const int CS_ACC_TYPE_GUEST = 5;
		/// <summary>
		/// These two values are page sizes for platform player lists and wear info lists.
		/// </summary>
		public const int CS_EACHPAGE_PLATFORM_PLAYER_NUM = 100;
		public const int CS_EACHPAGE_WEARINFO_PLAYER_NUM = 20;
		/// <summary>
		/// The account error values 1 and 2 and the register error values 1 to 3 overlap
		/// numerically. The wider codes CS_ERR_ACCOUNT_DATA_NOT_EXIST to
		/// CS_ERR_REGISTER_AVATAR_INVALID (100001 to 100005) carry the same meanings in separate
		/// values.
		/// </summary>
		public const int CS_ERR_ACCOUNT_NOT_EXIST = 1;
		public const int CS_ERR_ACCOUNT_UNKNOWN = 2;
		public const int CS_ERR_REGISTER_DBFAILED = 1;
		public const int CS_ERR_REGISTER_GENDER = 2;
		public const int CS_ERR_REGISTER_AVATAR = 3;
		/// <summary>
		/// The logout reasons 0 to 21 line up with CS_ERR_LOGOUT_NORMAL to
		/// CS_ERR_LOGOUT_KICIED_BY_BAN at a fixed offset: error = 100007 + reason. For example,
		/// CS_LOGOUT_GM_KICK 13 becomes 100020. SYSTEM_ERROR breaks the pattern, since 100 pairs
		/// with 100100 rather than 100107, so any conversion must treat it separately.
		/// </summary>
		public const int CS_LOGOUT_NORMAL = 0;
		public const int CS_LOGOUT_INVALID_ACCTYPE = 1;
		public const int CS_LOGOUT_GET_ONLINE_FAILED = 2;
		public const int CS_LOGOUT_CREATE_ONLINE_FAILED = 3;
		public const int CS_LOGOUT_MODIFY_ONLINE_FAILED = 4;
		public const int CS_LOGOUT_DB_RESPONSE_ERROR = 5;
		public const int CS_LOGOUT_LOAD_DATA_FAILED = 6;
		public const int CS_LOGOUT_CREATE_ACCOUNT_FAILED = 7;
		public const int CS_LOGOUT_DB_TIMEOUT = 8;
		public const int CS_LOGOUT_REGISTER_TIMEOUT = 9;
		public const int CS_LOGOUT_REPEAT_LOGIN = 10;
		public const int CS_LOGOUT_KICKED_BY_OTHER = 11;
		public const int CS_LOGOUT_KICK_OTHER_FAILED = 12;
		public const int CS_LOGOUT_GM_KICK = 13;
		public const int CS_LOGOUT_HEART_BEAT = 14;
		public const int CS_LOGOUT_STATUS_TIMEOUT = 15;
		public const int CS_LOGOUT_PLATFORM_ACCESS_FAILED = 16;
		public const int CS_LOGOUT_REPEAT_LOGIN_KICK = 17;
		public const int CS_LOGOUT_SERVER_STOP = 18;
		public const int CS_LOGOUT_GET_OPENID_MAPPING_FAILED = 19;
		public const int CS_LOGOUT_CREATE_OPENID_MAPPING_FAILED = 20;
		public const int CS_LOGOUT_KICIED_BY_BAN = 21;
		public const int CS_LOGOUT_SYSTEM_ERROR = 100;
		/// <summary>
		/// These two are string lengths for the logout description and the GM command text.
		/// </summary>
		public const int CS_LOGOUT_DESC_LEN = 256;
		public const int CS_GM_COMMAND_LEN = 256;
		/// <summary>
		/// The ability attributes run 0 to 3, and CS_ABILITY_ATTR_MAX (4) equals their count. That
		/// makes it usable as an array length with each attribute as an index. The upgrade results
		/// put SUCCESS at 0.
		/// </summary>
		public const int CS_ABILITYATTR_SINGING = 0;
		public const int CS_ABILITYATTR_DANCE = 1;
		public const int CS_ABILITYATTR_DYNAMIC = 2;
		public const int CS_ABILITYATTR_TEMPERAMENT = 3;
		public const int CS_ABILITY_ATTR_MAX = 4;
		public const int CS_UPGRADE_ABILITY_SUCCESS = 0;
		public const int CS_UPGRADE_ABILITY_NOTENOUGH_GOLD = 1;
		public const int CS_UPGRADE_ABILITY_ISMAX = 2;
		/// <summary>
		/// The attribute kinds for gold, diamond, exp, charged diamond and love points run 1 to 5.
		/// </summary>
		public const int CS_ATTR_TYPE_GOLD = 1;
		public const int CS_ATTR_TYPE_DIAMOND = 2;
		public const int CS_ATTR_TYPE_EXP = 3;
		public const int CS_ATTR_TYPE_TOTAL_CHARGE_DIAMOND = 4;
		public const int CS_ATTR_TYPE_LOVEPOINT = 5;
		/// <summary>
		/// These are length limits for client and device description strings, plus the payment
		/// token and pf strings.
		/// </summary>
		public const int CS_MAX_CLIENTVERSION_LEN = 64;
		public const int CS_MAX_HARDWARE_LEN = 64;
		public const int CS_MAX_CPUINFO_LEN = 64;
		public const int CS_MAX_GLRENDER_LEN = 64;
		public const int CS_MAX_GLVERSION_LEN = 64;
		public const int CS_MAX_OS_VERSION_LEN = 64;
		public const int CS_MAX_PAYTOKEN_LENGTH = 128;
		public const int CS_MAX_PF_LENGTH = 128;
		/// <summary>
		/// These are small per-feature count limits and string lengths. CS_MONTHREBATEID_LEN and
		/// CS_ACTIVITY_NAME_LEN are lengths; the _MAX and _NUM names are counts.
		/// </summary>
		public const int CS_LEVELUP_EQUIP_MAX = 3;
		public const int CS_LOGIN_AWARD_TYPE_SELVEN = 1;
		public const int CS_LOGIN_AWARD_TYPE_FORTEEN = 2;
		public const int CS_DEBUG_LOG_LEN = 1024;
		public const int CS_DEBUG_LOGTAG_LEN = 32;
		public const int CS_MAX_DEBUG_LOG_NUM = 20;
		public const int CS_LOTTERY_LUCKVALUE_NUM_MAX = 6;
		public const int CS_SKILLATTR_NUM_MAX = 10;
		public const int CS_COURSE_NUM_MAX = 6;
		public const int CS_ADD_ATTRVALUE_MAX = 4;
		public const int CS_MONTHREBATEID_LEN = 32;
		public const int CS_MONTHREBATE_MAX = 2;
		public const int CS_ACTIVITY_REWARD_MAX = 5;
		public const int CS_ACTIVITY_NAME_LEN = 64;
		public const int CS_MAX_NEWBIE_PANEL_COUNT = 50;
		/// <summary>
		/// 32768 is 32 × 1024, the upper bound for the anti-hacker payload carried by the
		/// 10027/10028 messages.
		/// </summary>
		public const int MAX_TRANS_ANTI_HACKER_DATA_LEN = 32768;
		/// <summary>
		/// The operator types and network types each run 1 to 4 and both end with a WIFI member at
		/// 4. They are still separate sets, so each must be read from its own field.
		/// </summary>
		public const int CS_OPERATORS_TYPE_YD = 1;
		public const int CS_OPERATORS_TYPE_LT = 2;
		public const int CS_OPERATORS_TYPE_DX = 3;
		public const int CS_OPERATORS_TYPE_WIFI = 4;
		public const int CS_NETWORK_TYPE_2G = 1;
		public const int CS_NETWORK_TYPE_3G = 2;
		public const int CS_NETWORK_TYPE_4G = 3;
		public const int CS_NETWORK_TYPE_WIFI = 4;
		public const int CS_DEVICE_TYPE_IOS = 1;
		public const int CS_DEVICE_TYPE_ANDROID = 2;
		public const int CS_CONNECT_TYPE_NEW = 1;
		public const int CS_CONNECT_TYPE_RECONNECT = 2;
		/// <summary>
		/// The share types, the activity reward types (1 to 5) and the two activity kinds each
		/// start at 1.
		/// </summary>
		public const int CS_SNSTYPE_SHOWOFF = 1;
		public const int CS_SNSTYPE_INVITE = 2;
		public const int CS_SNSTYPE_SHARE = 3;
		public const int CS_ACT_REWARD_EQUIP = 1;
		public const int CS_ACT_REWARD_PROP = 2;
		public const int CS_ACT_REWARD_GOLD = 3;
		public const int CS_ACT_REWARD_DIAMOND = 4;
		public const int CS_ACT_REWARD_EXP = 5;
		public const int CS_ACT_DAILY_LOGIN_GIFT = 1;
		public const int CS_ACT_GAME_EXTRA_BONUS = 2;
		/// <summary>
		/// The limit kinds 1 to 5 lie between MIN 0 and MAX 6. By name they pair with
		/// CS_ERR_SING_MODE_LIMITED to CS_ERR_ROOM_MODE_LIMITED (100033 to 100037), but in a
		/// different order: SING 2 ↔ 100033 while NO_INCOME 1 ↔ 100036. No single offset maps one
		/// set onto the other.
		/// </summary>
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_MIN = 0;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_NO_INCOME = 1;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_SING = 2;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_DANCE = 3;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_ROOM = 4;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_RANK = 5;
		public const int CS_NOTIFY_SEC_LIMIT_INFO_TYPE_MAX = 6;
		/// <summary>
		/// The four ability-attribute notification kinds run 0 to 3 with WEALTH at 0.
		/// </summary>
		public const int CS_NOTIFY_ABILITYATTR_TYPE_WEALTH = 0;
		public const int CS_NOTIFY_ABILITYATTR_TYPE_STARLIGHT = 1;
		public const int CS_NOTIFY_ABILITYATTR_TYPE_OFFLINE_STARLIGHT = 2;
		public const int CS_NOTIFY_ABILITYATTR_TYPE_OFFLINE_POPULARITY = 3;
		/// <summary>
		/// Mart identifiers run 50001 to 50008, with each request odd and its response the next
		/// number.
		/// </summary>
		public const int CS_REQ_MART_BUY_EQUIP = 50001;
		public const int CS_RES_MART_BUY_EQUIP = 50002;
		public const int CS_REQ_MART_BUY_MONEY = 50003;
		public const int CS_RES_MART_BUY_MONEY = 50004;
		public const int CS_REQ_MART_RECHARGE_EQUIP = 50005;
		public const int CS_RES_MART_RECHARGE_EQUIP = 50006;
		public const int CS_REQ_MART_BUY_PROPS = 50007;
		public const int CS_RES_MART_BUY_PROPS = 50008;
		/// <summary>
		/// CS_MART_MAX_BUY_COUNT bounds how many items one purchase may carry. The price types 1 to
		/// 3 and the money types 1 to 2 leave 0 unnamed.
		/// </summary>
		public const int CS_MART_MAX_BUY_COUNT = 15;
		public const int CS_MART_PRICE_TYPE_7DAY = 1;
		public const int CS_MART_PRICE_TYPE_30DAY = 2;
		public const int CS_MART_PRICE_TYPE_PERMANENT = 3;
		public const int CS_MART_MONEY_TYPE_GOLD = 1;
		public const int CS_MART_MONEY_TYPE_DIAMOND = 2;
		/// <summary>
		/// Homepage identifiers run from 52001 to 52059. The numbering jumps from 52006 to 52008,
		/// so from there on each request is even (52008/52009). Near the end, 52058 is a
		/// notification named CS_RES_NOTIFY_STRANGER_LIST and 52059 is a request with no response
		/// name after it.
		/// </summary>
		public const int CS_REQ_HOME_PAGE = 52001;
		public const int CS_RES_HOME_PAGE = 52002;
		public const int CS_REQ_HOMEPAGE_SONG_LIST = 52003;
		public const int CS_RES_HOMEPAGE_SONG_LIST = 52004;
		public const int CS_REQ_HOMEPAGE_SONG_DETAIL = 52005;
		public const int CS_RES_HOMEPAGE_SONG_DETAIL = 52006;
		public const int CS_REQ_HOMEPAGE_COLLECT_SONG = 52008;
		public const int CS_RES_HOMEPAGE_COLLECT_SONG = 52009;
		public const int CS_REQ_HOMEPAGE_DELETE_SONG = 52010;
		public const int CS_RES_HOMEPAGE_DELETE_SONG = 52011;
		public const int CS_REQ_HOMEPAGE_GET_SONG_COMMENT = 52012;
		public const int CS_RES_HOMEPAGE_GET_SONG_COMMENT = 52013;
		public const int CS_REQ_HOMEPAGE_WRITE_SONG_COMMENT = 52014;
		public const int CS_RES_HOMEPAGE_WRITE_SONG_COMMENT = 52015;
		public const int CS_REQ_HOMEPAGE_FOLLOW_PLAYER = 52016;
		public const int CS_RES_HOMEPAGE_FOLLOW_PLAYER = 52017;
		public const int CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER = 52018;
		public const int CS_RES_HOMEPAGE_UNFOLLOW_PLAYER = 52019;
		public const int CS_REQ_HOMEPAGE_GET_FOLLOWING_LIST = 52020;
		public const int CS_RES_HOMEPAGE_GET_FOLLOWING_LIST = 52021;
		public const int CS_REQ_HOMEPAGE_GET_FOLLOWERS_LIST = 52022;
		public const int CS_RES_HOMEPAGE_GET_FOLLOWERS_LIST = 52023;
		public const int CS_REQ_HOMEPAGE_GET_FOLLOW_PLAYER_DETAIL = 52024;
		public const int CS_RES_HOMEPAGE_GET_FOLLOW_PLAYER_DETAIL = 52025;
		public const int CS_REQ_HOMEPAGE_GET_FOLLOWING_DETAIL = 52026;
		public const int CS_RES_HOMEPAGE_GET_FOLLOWING_DETAIL = 52027;
		public const int CS_REQ_HOMEPAGE_GET_FOLLOWERS_DETAIL = 52028;
		public const int CS_RES_HOMEPAGE_GET_FOLLOWERS_DETAIL = 52029;
		public const int CS_REQ_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT = 52030;
		public const int CS_RES_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT = 52031;
		public const int CS_REQ_HOMEPAGE_SET_LEADING_SONG = 52032;
		public const int CS_RES_HOMEPAGE_SET_LEADING_SONG = 52033;
		public const int CS_REQ_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT = 52034;
		public const int CS_RES_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT = 52035;
		public const int CS_REQ_HOMEPAGE_DEL_LEADING_SONG = 52036;
		public const int CS_RES_HOMEPAGE_DEL_LEADING_SONG = 52037;
		public const int CS_REQ_HOMEPAGE_LIKE_SONG = 52038;
		public const int CS_RES_HOMEPAGE_LIKE_SONG = 52039;
		public const int CS_REQ_GET_LEADING_SONG = 52040;
		public const int CS_RES_GET_LEADING_SONG = 52041;
		public const int CS_REQ_GET_STRANGER_INFO = 52042;
		public const int CS_RES_GET_STRANGER_INFO = 52043;
		public const int CS_REQ_DELETE_SONG_COMMENT = 52044;
		public const int CS_RES_DELETE_SONG_COMMENT = 52045;
		public const int CS_REQ_SONG_LIKE_RANK = 52046;
		public const int CS_RES_SONG_LIKE_RANK = 52047;
		public const int CS_REQ_SHARE_SONG = 52048;
		public const int CS_RES_SHARE_SONG = 52049;
		public const int CS_REQ_HOMEPAGE_DISLIKE_SONG = 52050;
		public const int CS_RES_HOMEPAGE_DISLIKE_SONG = 52051;
		public const int CS_REQ_GIFT_VALUE_RANK = 52052;
		public const int CS_RES_GIFT_VALUE_RANK = 52053;
		public const int CS_REQ_SONG_SIMPLE_INFO_LIST = 52054;
		public const int CS_RES_SONG_SIMPLE_INFO_LIST = 52055;
		public const int CS_REQ_UPDATE_SELF_INTRODUCTION = 52056;
		public const int CS_RES_UPDATE_SELF_INTRODUCTION = 52057;
		public const int CS_RES_NOTIFY_STRANGER_LIST = 52058;
		public const int CS_REQ_GET_FOLLOWER_NOTICE = 52059;
		/// <summary>
		/// These are homepage list and string limits. CS_HOMEPAGE_MAX_FILEID_LENGTH (33) equals
		/// CS_MEDIA_MAX_FILEID_LENGTH but is a separate constant. Page sizes such as
		/// CS_HOMEPAGE_MAX_GET_FOLLOWINFO_NUM_EACHPAGE (20) sit next to the total bounds (100
		/// followers, 100 following).
		/// </summary>
		public const int CS_HOMEPAGE_MAX_SONG_NUM = 50;
		public const int CS_HOMEPAGE_MAX_LEADING_SONG_NUM = 50;
		public const int CS_HOMEPAGE_MAX_FILEID_LENGTH = 33;
		public const int CS_HOMEPAGE_MAX_COMMENT_LENGTH = 82;
		public const int CS_HOMEPAGE_MAX_COMMENT_NUM = 100;
		public const int CS_HOMEPAGE_MAX_FOLLOWING_NUM = 100;
		public const int CS_HOMEPAGE_MAX_FOLLOWERS_NUM = 100;
		public const int CS_HOMEPAGE_MAX_GET_FOLLOWINFO_NUM_EACHPAGE = 20;
		public const int CS_HOMEPAGE_MAX_LEADING_SONG_NUM_EACHPAGE = 200;
		public const int CS_HOMEPAGE_MAX_STRANGER_SNAPINFO_NUM = 20;
		public const int CS_HOMEPAGE_MAX_LIKE_RANK_NUM = 20;
		public const int CS_HOMEPAGE_MAX_GIFTGIVER_RANK_NUM = 50;
		/// <summary>
		/// Each homepage selector set starts at 1. Its values are only meaningful in the request
		/// field that names that set.
		/// </summary>
		public const int CS_HOMEPAGE_SONG_INFO_TYPE_SELF = 1;
		public const int CS_HOMEPAGE_SONG_INFO_TYPE_COLLECT = 2;
		public const int CS_HOMEPAGE_FOLLOWER_LIST_TYPE_FOLLOW = 1;
		public const int CS_HOMEPAGE_FOLLOWER_LIST_TYPE_UNFOLLOW = 2;
		public const int CS_HOMEPAGE_LEADINGSONG_TYPE_FRIEND = 1;
		public const int CS_HOMEPAGE_LEADINGSONG_TYPE_FOLLOWING = 2;
		public const int CS_HOMEPAGE_LEADINGSONG_TYPE_STRANGER = 3;
		public const int CS_HOMEPAGE_DEL_SONG_COMMENT_MY_SONG = 1;
		public const int CS_HOMEPAGE_DEL_SONG_COMMENT_MY_COMMENT = 2;
		public const int CS_MAX_SONG_SIMPLE_NUM = 100;
		public const int CS_MAX_SELF_INTRODUCTION_STRING_LEN = 160;
		/// <summary>
		/// Task identifiers run from 15001 to 15014 without gaps, each request odd and paired with
		/// the next number.
		/// </summary>
		public const int CS_REQ_GET_TASK_DATA = 15001;
		public const int CS_RES_GET_TASK_DATA = 15002;
		public const int CS_REQ_REFRESH_AWARD_TASK = 15003;
		public const int CS_RES_REFRESH_AWARD_TASK = 15004;
		public const int CS_REQ_DRAW_TASK_AWARD = 15005;
		public const int CS_RES_DRAW_TASK_AWARD = 15006;
		public const int CS_REQ_TRIGGER_TASK_EVENT = 15007;
		public const int CS_RES_TRIGGER_TASK_EVENT = 15008;
		public const int CS_REQ_OPEN_NEW_TASK = 15009;
		public const int CS_RES_OPEN_NEW_TASK = 15010;
		public const int CS_REQ_INSTANT_FINISH_TASK = 15011;
		public const int CS_RES_INSTANT_FINISH_TASK = 15012;
		public const int CS_REQ_GET_SINGLE_TASK_DATA = 15013;
		public const int CS_RES_GET_SINGLE_TASK_DATA = 15014;
		/// <summary>
		/// These are per-player task caps. The caps on tasks held (3 daily, 1 award) differ from
		/// the caps on tasks finished per day (3 daily, 10 award). CS_MAX_TARGET_PER_TASK (2)
		/// bounds the targets inside one task.
		/// </summary>
		public const int CS_MAX_DAILY_TASK_CNT_PER_PLAYER = 3;
		public const int CS_MAX_AWARD_TASK_CNT_PER_PLAYER = 1;
		public const int CS_MAX_MAIN_TASK_CNT_PER_PLAYER = 200;
		public const int CS_MAX_SKILLATTR_TASK_CNT_PER_PLAYER = 9;
		public const int CS_MAX_TARGET_PER_TASK = 2;
		public const int CS_MAX_FINISH_DAILY_TASK_PER_DAY = 3;
		public const int CS_MAX_FINISH_AWARD_TASK_PER_DAY = 10;
		/// <summary>
		/// The award flags run 0 to 4 with INVALID at 0, so a task whose flag was never set reads
		/// as invalid rather than as any claimable state.
		/// </summary>
		public const int CS_TASK_AWARD_FLAG_INVALID = 0;
		public const int CS_TASK_AWARD_FLAG_INIT = 1;
		public const int CS_TASK_AWARD_FLAG_UNABLE = 2;
		public const int CS_TASK_AWARD_FLAG_ABLE = 3;
		public const int CS_TASK_AWARD_FLAG_ALREADY = 4;
		/// <summary>
		/// The task events run 1 to 43 between MIN 0 and MAX 44. A table indexed directly by event
		/// type needs 44 slots, with slot 0 for MIN. A new event belongs before MAX, and MAX has to
		/// grow with it.
		/// </summary>
		public const int CS_TASK_EVENT_TYPE_MIN = 0;
		public const int CS_TASK_EVENT_START_SING = 1;
		public const int CS_TASK_EVENT_FINISH_SING = 2;
		public const int CS_TASK_EVENT_START_RHYTHM = 3;
		public const int CS_TASK_EVENT_FINISH_RHYTHM = 4;
		public const int CS_TASK_EVENT_TEACHER_TURN_AROUND = 5;
		public const int CS_TASK_EVENT_FINISH_UPLOAD_SONG = 6;
		public const int CS_TASK_EVENT_BUY_AVATAR = 7;
		public const int CS_TASK_EVENT_RECHARGE_AVATAR = 8;
		public const int CS_TASK_EVENT_GIVE_FRIEND_GIFT = 9;
		public const int CS_TASK_EVENT_GIVE_FRIEND_ENERGY = 10;
		public const int CS_TASK_EVENT_UPDATE_CHARM_POINT = 11;
		public const int CS_TASK_EVENT_UPDATE_POPULAR_POINT = 12;
		public const int CS_TASK_EVENT_INC_POPULAR = 13;
		public const int CS_TASK_EVENT_OPEN_CHOOSE_SONG_UI = 14;
		public const int CS_TASK_EVENT_UPDATE_LEVEL = 15;
		public const int CS_TASK_EVENT_UPDATE_STAR_LIGHT = 16;
		public const int CS_TASK_EVENT_INC_STAR_LIGHT = 17;
		public const int CS_TASK_EVENT_FINISH_NEWBIE = 18;
		public const int CS_TASK_EVENT_FOLLOW = 19;
		public const int CS_TASK_EVENT_VIEW_SONG = 20;
		public const int CS_TASK_EVENT_LIKE_SONG = 21;
		public const int CS_TASK_EVENT_FINISH_TASK = 22;
		public const int CS_TASK_EVENT_GIVE_LOVEPOINT = 23;
		public const int CS_TASK_EVENT_CREATE_ROOM = 24;
		public const int CS_TASK_EVENT_JOIN_ROOM = 25;
		public const int CS_TASK_EVENT_INVITE_ROOM = 26;
		public const int CS_TASK_EVENT_ROOM_START_DANCE = 27;
		public const int CS_TASK_EVENT_ROOM_FINISH_DANCE = 28;
		public const int CS_TASK_EVENT_VIEW_PLAYER_HOMEPAGE = 29;
		public const int CS_TASK_EVENT_REFRESH_AWARD_TASK = 30;
		public const int CS_TASK_EVENT_UPDATE_BEFOLLOW = 31;
		public const int CS_TASK_EVENT_STRANGE_USE_CHG = 32;
		public const int CS_TASK_EVENT_SHARE_ROOM_ACCOUNT = 33;
		public const int CS_TASK_EVENT_SHARE_SONG = 34;
		public const int CS_TASK_EVENT_ADD_WEALTH = 35;
		public const int CS_TASK_EVENT_UPDATE_TOTAL_BELIKE = 36;
		public const int CS_TASK_EVENT_ACCEPT_TASK = 37;
		public const int CS_TASK_EVENT_GODEQUIP_UPGRADE_LEVEL = 38;
		public const int CS_TASK_EVENT_GODEQUIP_UPGRADE_STEP = 39;
		public const int CS_TASK_EVENT_LOTTERY = 40;
		public const int CS_TASK_EVENT_GET_GODEQUIP = 41;
		public const int CS_TASK_EVENT_ROOM_RANK = 42;
		public const int CS_TASK_EVENT_SKILLATTR_UPDATE_LEVEL = 43;
		public const int CS_TASK_EVENT_TYPE_MAX = 44;
		/// <summary>
		/// The result codes start here. Most use a prefix echoing their message block, for example
		/// 100xxx for account (10xxx), 540xxx for room (54xxx) and 550xxx for lottery (55xxx). Gift
		/// results sit at 560xxx although gift messages are 53xxx, and course results sit at
		/// 161xxx. The two shared money shortages use 990001 and 990002.
		/// </summary>
		public const int CS_ERR_DIAMOND_NOT_ENOUGH = 990001;
		public const int CS_ERR_GOLD_NOT_ENOUGH = 990002;
		public const int CS_ERR_ACCOUNT_DATA_NOT_EXIST = 100001;
		public const int CS_ERR_ACCOUNT_SYS_ERROR = 100002;
		public const int CS_ERR_REGISTER_DB_ERROR = 100003;
		public const int CS_ERR_REGISTER_GENDER_INVALID = 100004;
		public const int CS_ERR_REGISTER_AVATAR_INVALID = 100005;
		public const int CS_ERR_ACCOUNT_IS_BANNED = 100006;
		public const int CS_ERR_LOGOUT_NORMAL = 100007;
		public const int CS_ERR_LOGOUT_INVALID_ACCTYPE = 100008;
		public const int CS_ERR_LOGOUT_GET_ONLINE_FAILED = 100009;
		public const int CS_ERR_LOGOUT_CREATE_ONLINE_FAILED = 100010;
		public const int CS_ERR_LOGOUT_MODIFY_ONLINE_FAILED = 100011;
		public const int CS_ERR_LOGOUT_DB_RESPONSE_ERROR = 100012;
		public const int CS_ERR_LOGOUT_LOAD_DATA_FAILED = 100013;
		public const int CS_ERR_LOGOUT_CREATE_ACCOUNT_FAILED = 100014;
		public const int CS_ERR_LOGOUT_DB_TIMEOUT = 100015;
		public const int CS_ERR_LOGOUT_REGISTER_TIMEOUT = 100016;
		public const int CS_ERR_LOGOUT_REPEAT_LOGIN = 100017;
		public const int CS_ERR_LOGOUT_KICKED_BY_OTHER = 100018;
		public const int CS_ERR_LOGOUT_KICK_OTHER_FAILED = 100019;
		public const int CS_ERR_LOGOUT_GM_KICK = 100020;
		public const int CS_ERR_LOGOUT_HEART_BEAT = 100021;
		public const int CS_ERR_LOGOUT_STATUS_TIMEOUT = 100022;
		public const int CS_ERR_LOGOUT_PLATFORM_ACCESS_FAILED = 100023;
		public const int CS_ERR_LOGOUT_REPEAT_LOGIN_KICK = 100024;
		public const int CS_ERR_LOGOUT_SERVER_STOP = 100025;
		public const int CS_ERR_LOGOUT_GET_OPENID_MAPPING_FAILED = 100026;
		public const int CS_ERR_LOGOUT_CREATE_OPENID_MAPPING_FAILED = 100027;
		public const int CS_ERR_LOGOUT_KICIED_BY_BAN = 100028;
		public const int CS_ERR_NOTIFY_NEWBIE_TYPE_ERROR = 100029;
		public const int CS_ERR_NOTIFY_NEWBIE_ALREADY = 100030;
		public const int CS_ERR_LOGOUT_PAYTOKEN_EXPIRE = 100031;
		public const int CS_ERR_LOGOUT_REGISTER_FULL = 100032;
		public const int CS_ERR_SING_MODE_LIMITED = 100033;
		public const int CS_ERR_DANCE_MODE_LIMITED = 100034;
		public const int CS_ERR_RANK_MODE_LIMITED = 100035;
		public const int CS_ERR_INCOME_MODE_LIMITED = 100036;
		public const int CS_ERR_ROOM_MODE_LIMITED = 100037;
		public const int CS_ERR_NOTIFY_NEWBIE_GIVE_AWARD_FAIL = 100038;
		/// <summary>
		/// Account results continue in a 1001xx sub-range for system error, login award and month
		/// rebate outcomes. CS_ERR_LOGIN_AWARD_SUCC is a success outcome carried in this error
		/// numbering.
		/// </summary>
		public const int CS_ERR_LOGOUT_SYSTEM_ERROR = 100100;
		public const int CS_ERR_LOGIN_AWARD_SUCC = 100101;
		public const int CS_ERR_LOGIN_AWARD_ERROR = 100102;
		public const int CS_ERR_MONTHREBATE_NOT_BUY = 100103;
		public const int CS_ERR_MONTHREBATE_IS_EXPIRE = 100104;
		public const int CS_ERR_MONTHREBATE_HAS_GET = 100105;
		/// <summary>
		/// Equipment results split into 1100xx for wearing and 1101xx for level and step upgrades.
		/// </summary>
		public const int CS_ERR_WEAR_EQUIP_REQ_INVALID = 110001;
		public const int CS_ERR_WEAR_EQUIP_PART_MASK = 110002;
		public const int CS_ERR_WEAR_EQUIP_NOT_IN_BAG = 110003;
		public const int CS_ERR_WEAR_EQUIP_NOT_EXIST = 110004;
		public const int CS_ERR_WEAR_EQUIP_GENDER_NOT_MATCH = 110005;
		public const int CS_ERR_WEAR_EQUIP_NEED_VIP_LEVEL = 110006;
		public const int CS_ERR_EQUIP_UPGRADE_NOT_IN_BAG = 110101;
		public const int CS_ERR_EQUIP_UPGRADE_NOT_GODEQUIP = 110102;
		public const int CS_ERR_EQUIP_UPGRADE_MATERIAL_NOTEXIST = 110103;
		public const int CS_ERR_EQUIP_UPGRADE_MATERIAL_EXPIRE = 110104;
		public const int CS_ERR_EQUIP_UPGRADE_NOTENOUGH_MONEY = 110105;
		public const int CS_ERR_EQUIP_UPGRADE_LEVEL_MAX = 110106;
		public const int CS_ERR_EQUIP_UPGRADE_STEP_MAX = 110107;
		public const int CS_ERR_EQUIP_UPGRADE_REQ_INVALID = 110108;
		public const int CS_ERR_EQUIP_UPGRADE_PAY_FAILED = 110109;
		public const int CS_ERR_EQUIP_UPGRADE_STEPEQUIP_NOTFIND = 110110;
		public const int CS_ERR_EQUIP_UPGRADE_REMOVE_EQUIP_ERROR = 110111;
		public const int CS_ERR_EQUIP_UPGRADE_STORE_EQUIP_ERROR = 110112;
		public const int CS_ERR_EQUIP_UPGRADE_NOTENOUGH_LEVEL = 110113;
		/// <summary>
		/// The friend results 130001 to 130006 cover giving energy and asking for points.
		/// </summary>
		public const int CS_ERR_FRIEND_NOT_FRIEND = 130001;
		public const int CS_ERR_FRIEND_NOT_ACCEPT = 130002;
		public const int CS_ERR_FRIEND_ALREADY_GIVED = 130003;
		public const int CS_ERR_FRIEND_SENDGIVEMAIL_FAIL = 130004;
		public const int CS_ERR_FRIEND_SENDASKMAIL_FAIL = 130005;
		public const int CS_ERR_FRIEND_ALREADY_ASK = 130006;
		/// <summary>
		/// The task results run without gaps from 150001 to 150023.
		/// </summary>
		public const int CS_ERR_AWARD_TASK_FINISH_COUNT_LIMIT = 150001;
		public const int CS_ERR_REFRESH_TASK_MONEY_NOT_ENOUGH = 150002;
		public const int CS_ERR_INVALID_TASK_PARAM = 150003;
		public const int CS_ERR_DRAW_TASK_AWARD_UNABLE = 150004;
		public const int CS_ERR_DRAW_TASK_AWARD_ALREADY = 150005;
		public const int CS_ERR_DRAW_TASK_AWARD_UPDATE = 150006;
		public const int CS_ERR_TRIGGER_TASK_EVENT_INVALID = 150007;
		public const int CS_ERR_CANNOT_GET_AWWARD_4_TASK = 150008;
		public const int CS_ERR_REFRESH_AWARD_TASK_FAIL = 150009;
		public const int CS_ERR_REFRESH_AWARD_FIND_GOLD_CFG = 150010;
		public const int CS_ERR_REFRESH_AWARD_FLAG_MISSMATCH = 150011;
		public const int CS_ERR_DAILY_TASK_UNOPENED = 150012;
		public const int CS_ERR_AWARD_TASK_UNOPENED = 150013;
		public const int CS_ERR_MAIN_TASK_UNOPENED = 150014;
		public const int CS_ERR_OPEN_NEW_TASK_STAT = 150015;
		public const int CS_ERR_OPEN_NEW_TASK_UPDATE = 150016;
		public const int CS_ERR_INSTANT_FINISH_TASK_STAT = 150017;
		public const int CS_ERR_INSTANT_FINISH_TASK_UPDATE = 150018;
		public const int CS_ERR_INSTANT_FINISH_TASK_DISABLE = 150019;
		public const int CS_ERR_INSTANT_FINISH_TASK_COST = 150020;
		public const int CS_ERR_INSTANT_FINISH_TASK_PAY = 150021;
		public const int CS_ERR_INSTANT_FINISH_TASK_PACK = 150022;
		public const int CS_ERR_INSTANT_FINISH_TASK_UNPACK = 150023;
		/// <summary>
		/// The mart puts success at 0 and numbers its failures from 500001, so any nonzero value is
		/// a failure.
		/// </summary>
		public const int CS_MART_BUY_SUCCESS = 0;
		public const int CS_ERR_MART_BUY_UNKNOWN = 500001;
		public const int CS_ERR_MART_DIAMOND_NOTENOUGH = 500002;
		public const int CS_ERR_MART_GOLD_NOTENOUGH = 500003;
		public const int CS_ERR_MART_SALEID_INVALID = 500004;
		public const int CS_ERR_MART_NOT_ON_SALE = 500005;
		public const int CS_ERR_MART_EQUIP_REPEAT = 500006;
		public const int CS_ERR_MART_REQ_INVALID = 500007;
		public const int CS_ERR_MART_PERMANENT_EQUIP = 500008;
		public const int CS_ERR_MART_PRICE_INVALID = 500009;
		public const int CS_ERR_MART_GOLD_LIMIT = 500010;
		public const int CS_ERR_MART_ENERGY_LIMIT = 500011;
		public const int CS_ERR_MART_EQUIP_NOT_EXIST = 500012;
		public const int CS_ERR_MART_GENDER_NOT_MATCH = 500013;
		public const int CS_ERR_MART_BAG_FULL = 500014;
		public const int CS_ERR_MART_CHARGE_NOT_IN_BAG = 500015;
		public const int CS_ERR_MART_NEED_VIP_LEVLEL = 500016;
		public const int CS_ERR_MART_LOVEPOINT_NOTENOUGH = 500017;
		public const int CS_ERR_MART_MONEY_TYPE_ERROR = 500018;
		public const int CS_ERR_MART_MONEY_COUNT_ERROR = 500019;
		public const int CS_ERR_MART_EQUIP_DURTIME_OVERFLOW = 500020;
		public const int CS_ERR_MART_BAG_LEFT_SPACE = 500021;
		public const int CS_ERR_MART_EQUIP_STACK_LIMIT = 500022;
		/// <summary>
		/// The homepage has a catch-all at 529999, the top of its 52xxxx range, and success at 0.
		/// Specific failures count up from 520001.
		/// </summary>
		public const int CS_ERR_HOMEPAGE_COMMON = 529999;
		public const int CS_ERR_HOMEPAGE_NO_ERROR = 0;
		public const int CS_ERR_HOMEPAGE_COLLECT_SONG_FULL = 520001;
		public const int CS_ERR_HOMEPAGE_UPLOAD_SONG_FULL = 520002;
		public const int CS_ERR_HOMEPAGE_FOLLOWING_LIST_FULL = 520003;
		public const int CS_ERR_HOMEPAGE_IN_FOLLOWING_LIST = 520004;
		public const int CS_ERR_HOMEPAGE_NOT_IN_FOLLOWING_LIST = 520005;
		public const int CS_ERR_HOMEPAGE_IN_LEADING_SONG = 520006;
		public const int CS_ERR_HOMEPAGE_NOT_IN_LEADING_SONG = 520007;
		public const int CS_ERR_HOMEPAGE_EXPAND_FULL = 520008;
		public const int CS_ERR_HOMEPAGE_PAY_FAIL = 520009;
		public const int CS_ERR_HOMEPAGE_LIKE_SONG_IS_MINE = 520010;
		public const int CS_ERR_HOMEPAGE_LIKE_OVERTIME = 520011;
		public const int CS_ERR_HOMEPAGE_CANT_DEL_COMMENT = 520012;
		public const int CS_ERR_LIKESONG_GOLD_NOT_ENOUGH = 520013;
		public const int CS_ERR_LIKESONG_DIAMOND_NOT_ENOUGH = 520014;
		public const int CS_ERR_LIKESONG_UNKNOWN_TYPE = 520015;
		public const int CS_ERR_LIKESONG_PAY_FAIL = 520016;
		public const int CS_ERR_HOMEPAGE_DISLIKE_SONG_IS_MINE = 520017;
		public const int CS_ERR_HOMEPAGE_DISLIKE_OVERTIME = 520018;
		public const int CS_ERR_HOMEPAGE_DISLIKE_UNKNOWN = 520019;
		public const int CS_ERR_HOMEPAGE_DISLIKE_GOLD = 520019;
		public const int CS_ERR_HOMEPAGE_ITEM_NOT_ENOUGH = 520020;
		public const int CS_ERR_HOMEPAGE_REMOVE_ITEM_ERROR = 520021;
		/// <summary>
		/// The room results run without gaps from 540001 to 540024.
		/// </summary>
		public const int CS_ERR_ROOM_HAD_ROOM = 540001;
		public const int CS_ERR_ROOM_NO_FREE = 540002;
		public const int CS_ERR_ROOM_IS_FULL = 540003;
		public const int CS_ERR_ROOM_IS_CLOSE = 540004;
		public const int CS_ERR_ROOM_NO_RIGHT = 540005;
		public const int CS_ERR_ROOM_SETINFO_NOTOWNER = 540006;
		public const int CS_ERR_ROOM_SETINFO_NOROOM = 540007;
		public const int CS_ERR_ROOM_NOT_OPEN = 540008;
		public const int CS_ERR_ROOM_ERROR_PARA = 540009;
		public const int CS_ERR_ROOM_CANNOT_CLOSE = 540010;
		public const int CS_ERR_ROOM_KICK_SELF = 540011;
		public const int CS_ERR_ROOM_CHG_OWNER = 540012;
		public const int CS_ERR_ROOM_DENNY_JOIN = 540013;
		public const int CS_ERR_ROOM_PASSWD_ERR = 540014;
		public const int CS_ERR_ROOM_STATE_PARA_ERR = 540015;
		public const int CS_ERR_ROOM_ROOM_DATA_ERR = 540016;
		public const int CS_ERR_ROOM_MEMBER_NOT_ALLREADY = 540017;
		public const int CS_ERR_ROOM_SONG_ERR = 540018;
		public const int CS_ERR_ROOM_READY_EXIT = 540019;
		public const int CS_ERR_ROOM_PLAY_EXIT = 540020;
		public const int CS_ERR_ROOM_NAME_DIRTY = 540021;
		public const int CS_ERR_ROOM_NO_PLAYING = 540022;
		public const int CS_ERR_ROOM_NO_IDLE = 540023;
		public const int CS_ERR_ROOM_NOT_IN_ROOM = 540024;
		/// <summary>
		/// The lottery, gift and stage results each count up from x0001 within their own prefix:
		/// 550xxx, 560xxx and 120xxx.
		/// </summary>
		public const int CS_ERR_LOTTERY_RESID_INVALID = 550001;
		public const int CS_ERR_LOTTERY_COSUMEITEM_NOT_ENOUGH = 550002;
		public const int CS_ERR_LOTTERY_BAGFREESLOT_NOT_ENOUGH = 550003;
		public const int CS_ERR_LOTTERY_RES_INVALID = 550004;
		public const int CS_ERR_LOTTERY_COSUMEITEM_FAIL = 550005;
		public const int CS_ERR_LOTTERY_OFFSALE = 550006;
		public const int CS_ERR_LOTTERY_DAILY_LIMIT = 550007;
		public const int CS_ERR_GIFT_RESID_INVALID = 560001;
		public const int CS_ERR_GIFT_GIVE_MYSELF = 560002;
		public const int CS_ERR_GIFT_INFO_INVALID = 560003;
		public const int CS_ERR_GIFT_GOLD_NOT_ENOUGH = 560004;
		public const int CS_ERR_GIFT_SYSTEM_ERROR = 560005;
		public const int CS_ERR_GIFT_ITEM_NOT_ENOUGH = 560006;
		public const int CS_ERR_GIFT_REMOVE_ITEM_ERROR = 560007;
		public const int CS_ERR_STAGE_INVALID_PARAM = 120001;
		public const int CS_ERR_STAGE_GOLD_NOT_ENOUGH = 120002;
		public const int CS_ERR_STAGE_NOT_IN_GAME = 120003;
		public const int CS_ERR_STAGE_ENERGY_NOT_ENOUGH = 120004;
		public const int CS_ERR_STAGE_INVALID_FLOOR = 120005;
		public const int CS_ERR_STAGE_GET_HIGH_SCORE_FAILED = 120006;
		public const int CS_ERR_STAGE_NPC_DANCER_ERROR = 120007;
		public const int CS_ERR_STAGE_COST_TIME_ERROR = 120008;
		public const int CS_ERR_STAGE_LOVEPOINT_NOT_ENOUGH = 120009;
		public const int CS_ERR_STAGE_PLAYER_LEVEL_LIMIT = 120010;
		/// <summary>
		/// The chat results count from 160001, and the MSG_ results below continue in the same
		/// 160xxx range.
		/// </summary>
		public const int CS_ERR_CHAT_INVALID_CHAT_TYPE = 160001;
		public const int CS_ERR_CHAT_CACHE_NEARBY_FULL = 160002;
		public const int CS_ERR_CHAT_CACHE_PAY_FULL = 160003;
		public const int CS_ERR_CHAT_ALL_CHANNEL_FULL = 160004;
		public const int CS_ERR_CHAT_PLAYER_NOT_IN_ANY_CHANNEL = 160005;
		public const int CS_ERR_CHAT_PLAYER_CHAT_TOO_FREQ = 160006;
		public const int CS_ERR_CHAT_PLAYER_CHAT_STATE_ERROR = 160007;
		public const int CS_ERR_CHAT_NOT_ENOUGH_DIAMOND = 160008;
		public const int CS_ERR_CHAT_PAY_CHAT_PACK_FAIL = 160009;
		public const int CS_ERR_CHAT_PAY_CHAT_UNPACK_FAIL = 160010;
		public const int CS_ERR_CHAT_PAY_CHAT_PAY_FAIL = 160011;
		public const int CS_ERR_CHAT_PLAYER_ALREADY_IN_CHANNEL = 160012;
		public const int CS_ERR_CHAT_TSS_SEND_CHECK_FAILED = 160013;
		public const int CS_ERR_CHAT_TSS_CHECK_EVIL = 160014;
		public const int CS_ERR_CHAT_PAY_CHAT_PAY_REQ_FAIL = 160015;
		public const int CS_ERR_CHAT_SEND_CHECK_CHAT_FAIL = 160016;
		public const int CS_ERR_CHAT_ITEM_NOT_ENOUGH = 160017;
		public const int CS_ERR_CHAT_DEC_ITEM_FAIL = 160018;
		public const int CS_ERR_MSG_NOT_FRIEND = 160017;
		public const int CS_ERR_MSG_INVALID_ELEMENT_CNT = 160018;
		public const int CS_ERR_MSG_SYSTEM_MAINTENANCE = 160019;
		public const int CS_ERR_MSG_TEXT_TOO_LONG = 160020;
		public const int CS_ERR_MSG_INVALID_ELEMENT_TYPE = 160021;
		public const int CS_ERR_MSG_TOO_FAST = 160022;
		public const int CS_ERR_CHAT_BROADCAST_CACHE_FULL = 160023;
		/// <summary>
		/// The attribute and course results use 1610xx, a separate hundred within the 16xxxx area.
		/// </summary>
		public const int CS_ERR_ATTR_NOT_OPEN = 161001;
		public const int CS_ERR_COURSE_INDEX = 161002;
		public const int CS_ERR_MAX_LEARN_TIMES = 161003;
		public const int CS_ERR_COURSE_CONFIG = 161004;
		public const int CS_ERR_LEARN_GLOD_NOT_ENOUGH = 161005;
		/// <summary>
		/// Lottery identifiers run from 55001 to 55005. The notification at 55003 takes a slot, so
		/// the daily lottery request at 55004 is even. CS_MAX_LOTTERY_COUNT and
		/// CS_DAILYLOTTERY_NUM_MAX bound counts.
		/// </summary>
		public const int CS_REQ_LOTTERY = 55001;
		public const int CS_RES_LOTTERY = 55002;
		public const int CS_NOTIFY_SINGLE_LUCKVALUE = 55003;
		public const int CS_REQ_GET_DAILYLOTTERY = 55004;
		public const int CS_RES_GET_DAILYLOTTERY = 55005;
		public const int CS_MAX_LOTTERY_COUNT = 10;
		public const int CS_DAILYLOTTERY_NUM_MAX = 30;
		/// <summary>
		/// Chat identifiers run from 16001 to 16009. The send and push messages come in message/ACK
		/// pairs (16004/16005 and 16006/16007) rather than as REQ/RES pairs.
		/// </summary>
		public const int CS_REQ_CHAT = 16001;
		public const int CS_RES_CHAT = 16002;
		public const int CS_NOTIFY_RECEIVE_CHAT_MSG = 16003;
		public const int CS_CLIENT_SEND_MSG = 16004;
		public const int CS_CLIENT_SEND_MSG_ACK = 16005;
		public const int CS_PUSH_MSG_TO_CLIENT = 16006;
		public const int CS_PUSH_MSG_TO_CLIENT_ACK = 16007;
		public const int CS_REQ_GET_OFFLINE_MSG = 16008;
		public const int CS_RES_GET_OFFLINE_MSG = 16009;
		/// <summary>
		/// The four frequency limits follow the same order as chat types 1 to 4: whisper, room,
		/// nearby, pay. Nearby is the only one set to 30; the others are 1.
		/// </summary>
		public const int CS_CHAT_WHISPER_FREQ_LIMIT = 1;
		public const int CS_CHAT_ROOM_FREQ_LIMIT = 1;
		public const int CS_CHAT_NEARBY_FREQ_LIMIT = 30;
		public const int CS_CHAT_PAY_FREQ_LIMIT = 1;
		/// <summary>
		/// Two separate message families have their own sizes: chat content is limited to 128,
		/// while message text is 256 and its buffer 512. CS_MSG_MAX_ELEMENT_NUM bounds the elements
		/// in one message.
		/// </summary>
		public const int CS_MAX_CHAT_MSG_CONTENT_LEN = 128;
		public const int CS_MAX_NOTIFY_CHAT_MSG_COUNT = 4;
		public const int CS_MSG_MAX_TEXT_LENGTH = 256;
		public const int CS_MSG_MAX_BUFF_LENGTH = 512;
		public const int CS_MSG_MAX_ELEMENT_NUM = 4;
		public const int CS_MSG_MAX_NUM = 4;
		/// <summary>
		/// The chat types 1 to 4 lie strictly between MIN 0 and MAX 5, so a check is MIN &lt; v
		/// &lt; MAX.
		/// </summary>
		public const int CS_CHAT_TYPE_MIN = 0;
		public const int CS_CHAT_TYPE_WHISPER = 1;
		public const int CS_CHAT_TYPE_ROOM = 2;
		public const int CS_CHAT_TYPE_NEARBY = 3;
		public const int CS_CHAT_TYPE_PAY = 4;
		public const int CS_CHAT_TYPE_MAX = 5;
		/// <summary>
		/// The element types 1 to 3 and the online/offline markers 1 and 2 leave 0 unnamed.
		/// </summary>
		public const int CS_ET_TEXT = 1;
		public const int CS_ET_FACE = 2;
		public const int CS_ET_CUSTOM = 3;
		public const int CS_ONLINE_MSG = 1;
		public const int CS_OFFLINE_MSG = 2;
		/// <summary>
		/// The message types follow the same bracketing as the chat types: real members 1 to 4,
		/// with MIN 0 and MAX 5 on either side.
		/// </summary>
		public const int CS_MSG_TYPE_OF_MIN = 0;
		public const int CS_MSG_TYPE_OF_GIFT_NOTIFY = 1;
		public const int CS_MSG_TYPE_OF_COMM_NOTIFY = 2;
		public const int CS_MSG_TYPE_OF_REMARK_NOTIFY = 3;
		public const int CS_MSG_TYPE_OF_C2C = 4;
		public const int CS_MSG_TYPE_OF_MAX = 5;
	}
}
