namespace Fenremex.Core.Network
{
	/// <summary>
	/// The body of a failed API request: {"error": {"type": ...}}.
	/// </summary>
	public class ErrorResponse
	{
		public ErrorDetail error;
	}
}
