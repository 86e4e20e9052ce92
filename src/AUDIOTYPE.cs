/// <summary>
/// Audio operation codes in two numeric ranges, 3000 to 3003 and 4001 to 4004.
/// </summary>
public enum AUDIOTYPE
{
    AudioType_SavePercent = 3000,
    AudioType_Earphone = 3001,
    AudioType_DetalTime = 3002,
    AudioType_SoundSingal = 3003,
    AudioType_GetStatus = 4001,
    AudioType_GetStreamLen = 4002,
    AudioType_Position = 4003,
    AudioType_GetEnginePlayTime = 4004,
}
