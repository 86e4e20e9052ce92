/// <summary>
/// Yes (0) or No (1), the button value carried by DBuyPropCallback.
/// </summary>
public enum EBuyPropDlgBtnType
{
    Yes = 0,
    No = 1,
}
