/// <summary>
/// State data a system hands to CFootprint, so the system can be restored on return.
/// </summary>
public interface ISysBaseData
{
}
