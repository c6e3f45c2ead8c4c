namespace Fenremex.App.UI
{
	/// <summary>
	/// Named only by using-aliases; nothing is read through it.
	/// </summary>
	public class Screen
	{
	}
}
