/// <summary>
/// Sale ids (iSaleID) of the prop market table that the code buys by name. The number is assumed,
/// since the table is not in the tree.
/// </summary>
public enum EMartPropID
{
    EMART_PROPID_Laba = 1,
}
