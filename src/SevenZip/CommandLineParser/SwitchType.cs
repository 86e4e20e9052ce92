/*
 * Command-line switch kinds, implicitly numbered 0 to 4; Simple is the default.
 */
namespace SevenZip.CommandLineParser 
{ 
    #region Enumes
    public enum SwitchType
    {
        Simple,
        PostMinus,
        LimitedPostString,
        UnLimitedPostString,
        PostChar
    }
    #endregion
} 
