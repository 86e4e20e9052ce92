/// <summary>
/// Payment scenes handed to the platform's PayMoney. The numbers are the platform's; 1 and 2 are
/// assumed here, since no other file of the tree writes them.
/// </summary>
public static class CPlayerEnchant
{
    public enum EPaySecene
    {
        PAY_SECENE_BUY_DIAMOND = 1,
        PAY_SECENE_MONTH_VIP = 2,
    }
}
