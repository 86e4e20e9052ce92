/// <summary>
/// "Flag" value of the platform's login and share callbacks. 0 is success; the other number is
/// assumed, since no other file of the tree writes it.
/// </summary>
public enum ECallBackFlag
{
    eFlag_Succ = 0,
    eFlag_QQ_NotInstall = 1,
}
