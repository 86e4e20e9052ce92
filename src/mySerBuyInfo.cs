/// <summary>
/// Attribute kinds in three blocks of four: buy 0–3, level 4–7, fashion 8–11; each _Start/_End pair
/// marks a block's inclusive bounds.
/// </summary>
public enum ATTR_TYPE
{
    at_Buy_Start = 0,
    at_Sing_Buy = 0,
    at_Dance_Buy = 1,
    at_Sporty_Buy = 2,
    at_Temperament_Buy = 3,
    at_Buy_End = 3,

    at_Level_Start = 4,
    at_Sing_Level = 4,
    at_Dance_Level = 5,
    at_Sporty_Level = 6,
    at_Temperament_Level = 7,
    at_Level_End = 7,

    at_Fashion_Start = 8,
    at_Sing_Fashion = 8,
    at_Dance_Fashion = 9,
    at_Sporty_Fashion = 10,
    at_Temperament_Fashion = 11,
    at_Fashion_End = 11,
};



/// <summary>
/// Purchase duration choices, numbered from 1.
/// </summary>
public enum BuyTimeLimit
{
    Day7 = 1,
    Day30 = 2,
    Forever = 3,
}
