/*
 * Shared enums for layout, chat channels, props, currency, grading and songs, with nested
 * namespaces for the Song and Prop members. Enums without explicit values number from 0 in
 * declaration order, so inserting a member in Alignment, Orientation, Sex, Direction or GameMode
 * shifts every later value.
 */
using System.Xml.Serialization;



namespace CommonEnum
{
    public enum Alignment
    {
        LeftTop,
        Center,
        RightBottom
    }

    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public enum Sex
    {
        Unknown,
        Male,
        Female,
    }

    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum GameMode
    {
        Sing,
        Note
    }

    /// <summary>
    /// Unknown is 0, so a default or unset ChannelType reads as Unknown; PropType and Currency
    /// follow the same rule.
    /// </summary>
    public enum ChannelType
    {
        Unknown = 0,

        System = 1,
        Loudspeaker = 2,
        Band = 3,
        Nearby = 4,
        PersonMessage = 5,
        Neighbour = 6,
    }
    public enum PropType
    {
        Unknown = 0,
        Item = 1,
        Equipment = 2,
        Furniture = 3,
        Emotion = 4,
    }
    public enum Currency
    {
        Unknown = 0,
        Gold = 1,
        Ticket = 2
    }

    /// <summary>
    /// The best grade has the lowest number: SSS is 0 and D is 6, so a smaller value means a better
    /// grade.
    /// </summary>
    public enum Evaluation
    {
        SSS = 0,
        SS = 1,
        S = 2,
        A = 3,
        B = 4,
        C = 5,
        D = 6,
    }

    namespace Song
    {
        /// <summary>
        /// None is 0 and the key modes run 1 to 4, so FiveKey is 3, not 5.
        /// </summary>
        public enum Mode
        {
            None = 0,
            ThreeKey = 1,
            FourKey = 2,
            FiveKey = 3,
            SevenKey = 4,
        }

        /// <summary>
        /// Numbered from 0, one below ResTable's song difficulty codes: Hard is 2 here and 0x3
        /// there.
        /// </summary>
        public enum Difficulty
        {
            Easy = 0,
            Normal = 1,
            Hard = 2,
        }
    }

    namespace Prop
    {
        public enum Sort
        {
            New = 0,
            Recommend = 1, // 推荐
            Clothing = 2,
            Embellishment = 3,
            Instrument = 4,
            Item = 5,
        }

        public enum SubSort
        {
            Fashion = 0, // 时装
            Noble = 1,   // 贵族
            OnSale = 2,  // 限时
            Couple = 3,  // 情侣
            VIP = 4,     // VIP
            Suit = 5,    // 套装
            Hairdo = 6,  // 发型
            Tops = 7,    // 上装
            Bottoms = 8,    // 下装
            Shoe = 9,    // 鞋袜
            Glove = 10,  // 手环
            DecorativeBack = 11,    // 装饰（背后）
            Facing = 12,            // 面饰（前面,帽/头盔）
            CircleLenses = 13,      // 美瞳
            Pendant = 14,           // 挂坠
            Tail = 15,              // 尾巴
            Cosmetology = 16,       // 美容(脸上的贴纸)
            LightEffect = 17,       // 光效(舞台道具类)
            Guitar = 18,            // 弹奏(乐器类)
            Keyboard = 19,          // 手控键盘
            Drum = 20,              // 架子鼓
            Bass = 21,              // 贝斯
        }

    }

}
