/*
 * Numeric codes for client-server messages: connection and device kinds, equipment item types and
 * level-up modes, activities, rewards and accessory kinds.
 */
using System.Xml.Serialization;


namespace csproto
{
    //------------------------------ 值类型定义 ---------
    public enum CS_CONNECT_TYPE{
        CS_CONNECT_TYPE_NEW = 1,
        CS_CONNECT_TYPE_RECONNECT = 2
        };

    /// <summary>
    /// IOS is 1 and ANDROID 2, the reverse order of ePlatformID, where ANDROID is 101 and IOS 102,
    /// so a cast between the two enums does not carry the platform across.
    /// </summary>
    public enum CS_DEVICE_TYPE
    {
        CS_DEVICE_TYPE_IOS = 1,
        CS_DEVICE_TYPE_ANDROID = 2
    };

    public enum CS_EQUIP_ITEM_TYPE
    {
        CS_EQUIP_TYPE_DURATIVE = 1,	/*消耗型*/
        CS_EQUIP_TYPE_PERMANENT = 2,	/*永久型*/
        CS_EQUIP_TYPE_GODEQUIP = 3,    /*神器*/
    };

    public enum CS_EQUIP_LEVEL_UP_MODE
    {
        CS_EQUIP_LEVEL_UP_BY_AVATAR = 0,
        CS_EQUIP_LEVEL_UP_BY_MONEY = 1,
    };

    public enum CS_ACTIVITY_TYPE
    {
        CS_ACT_DAILY_LOGIN_GIFT = 1,
        CS_ACT_GAME_EXTRA_BONUS = 2,
    }

    public enum CS_ACTIVITY_REWARD_TYPE
    {
        CS_ACT_REWARD_EQUIP = 1,
        CS_ACT_REWARD_PROP = 2,
        CS_ACT_REWARD_GOLD = 3,
        CS_ACT_REWARD_DIAMOND = 4,
        CS_ACT_REWARD_EXP = 5,
    }

    /// <summary>
    /// GIFTGOLD is 0, so a default accessory type reads as gold.
    /// </summary>
    public enum CS_ACCESSORY_TYPE
    {
        CS_ACCESSORY_TYPE_GIFTGOLD = 0,
        CS_ACCESSORY_TYPE_GIFTITEM = 1,
        CS_ACCESSORY_TYPE_GIFTPRESENT = 2,
        CS_ACCESSORY_TYPE_GIFTEQUIP = 3,
        CS_ACCESSORY_TYPE_GIFTENERGY = 4,
        CS_ACCESSORY_TYPE_LOVEPOINT = 5,
        CS_ACCESSORY_TYPE_GIFTPRESENTSCORE = 6,
        CS_ACCESSORY_TYPE_GIFTDIAMOND = 7,
    }
}
