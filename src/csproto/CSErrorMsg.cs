/*
 * Declares an empty message class with no fields or pack methods.
 */
namespace csproto
{
	public class CSErrorMsg
	{
	}
}
