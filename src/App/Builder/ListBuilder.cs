namespace Fenremex.App.Builder {

	/// <summary>
	/// The list builder as code in Fenremex.App names it (Builder.ListBuilder).
	/// </summary>
	public class ListBuilder : Fenremex.Core.IOC.Builder.ListBuilder {
	}
}
