/*
 * The type field of a failed API response's error object.
 */
namespace Fenremex.Core.Network
{
	public class ErrorDetail
	{
		public string type;
	}
}
