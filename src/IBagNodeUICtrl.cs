/// <summary>
/// Marks the bag's item tiles.
/// </summary>
public interface IBagNodeUICtrl
{
}
