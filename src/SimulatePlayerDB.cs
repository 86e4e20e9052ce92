/*
 * Supplies fake player records: a list of named players, each with a set sex and a random level
 * and score, is built once, and GetRandomPlayer returns a random entry. Start and GetRandomPlayer
 * both call Init, and the static isInit flag lets only the first of those calls build the list. So
 * GetRandomPlayer works even if no instance of the component has started. The list is static,
 * shared by every instance, and kept for the rest of the process.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimulatePlayerDB : MonoBehaviour
{
    /// <summary>
    /// Static, so the guard is shared by all component instances and survives scene loads.
    /// </summary>
    static bool isInit = false;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Logic

    /// <summary>
    /// Plain data holder for one simulated player. Init sets Name and Sex; Level and Score come
    /// from the field initializers.
    /// </summary>
    public class Player
    {
        protected string name;
        protected CommonEnum.Sex sex;
        /// <summary>
        /// Unity's integer Random.Range excludes its maximum, so level falls in 0..98 and is drawn
        /// anew for each Player constructed.
        /// </summary>
        protected int level = Random.Range(0, 99);
        /// <summary>
        /// Likewise score falls in 0..99999998, drawn per instance.
        /// </summary>
        protected int score = Random.Range(0, 99999999);

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public CommonEnum.Sex Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }
    }
    #endregion

    #region Static
    /// <summary>
    /// Null until the first Init call; after that it holds the 34 entries added in Init, in
    /// insertion order.
    /// </summary>
    protected static List<Player> players = null;

    private static void Init()
    {
        if (isInit)
        {
            return;
        }

        // The flag is set before the list is filled, so any later call to Init returns at once.
        isInit = true;

        players = new List<Player>();

        // The player variable is reassigned to a new instance before each Add, so the list holds
        // distinct objects and editing one entry does not change another.
        Player player = new Player();
        player.Name = "卫宫 切嗣";
        player.Sex = CommonEnum.Sex.Male;
        players.Add(player);

        player = new Player();
        player.Name = "爱丽丝菲尔";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "久宇 舞弥";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "伊莉雅斯菲尔";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "远坂 时臣";
        player.Sex = CommonEnum.Sex.Male;
        players.Add(player);

        player = new Player();
        player.Name = "远坂 葵";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        // Setting Sex before Name gives the same result as the opposite order used elsewhere,
        // since the two setters are independent.
        player = new Player();
        player.Sex = CommonEnum.Sex.Female;
        player.Name = "远坂 凛";
        players.Add(player);

        player = new Player();
        player.Sex = CommonEnum.Sex.Male;
        player.Name = "言峰 绮礼";
        players.Add(player);

        player = new Player();
        player.Sex = CommonEnum.Sex.Male;
        player.Name = "言峰 璃正";
        players.Add(player);

        player = new Player();
        player.Sex = CommonEnum.Sex.Male;
        player.Name = "吉尔伽美什";
        players.Add(player);

        player = new Player();
        player.Name = "秋山 澪";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "中野 梓";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "平泽 唯";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "真锅 和";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "田井中 律";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "琴吹 紬";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "博丽 灵梦";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        // Names are stored verbatim, spaces included, so code comparing against these strings must
        // match that whitespace exactly.
        player.Name = " 雾雨 魔理沙";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "琪露诺";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "红美铃";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "帕秋莉・诺蕾姬";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "十六夜 咲夜";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "蕾米莉亚・斯卡雷特 ";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "芙兰朵露・斯卡雷特";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "橙";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "爱丽丝・玛格特罗依德";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "蕾蒂";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "莉莉怀特";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "露娜萨・普莉兹姆利巴";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "梅露兰・普莉兹姆利巴";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "莉莉卡・普莉兹姆利巴";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "西行寺 幽幽子";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "八云 蓝";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);

        player = new Player();
        player.Name = "八云 紫";
        player.Sex = CommonEnum.Sex.Female;
        players.Add(player);
    }

    /// <summary>
    /// Init runs first so the list exists. The integer Random.Range(0, Count) never returns Count,
    /// so with 34 entries the index is 0..33 and always valid.
    /// </summary>
    public static Player GetRandomPlayer()
    {
        Init();
        return players[Random.Range(0, players.Count)];
    }
    #endregion
}
