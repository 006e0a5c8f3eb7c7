/*
 * Declares an empty SOUtil class in the Ferr namespace.
 */
namespace Ferr
{
	public class SOUtil
	{
	}
}
