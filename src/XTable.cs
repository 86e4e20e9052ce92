/// <summary>
/// Base of the table classes read through IGetTable / IGetTableEx.
/// </summary>
public class XTable
{
}
