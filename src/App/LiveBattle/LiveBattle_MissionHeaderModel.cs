/*
 * A data model carrying the text shown in the live battle mission header.
 */
namespace Fenremex.App.LiveBattle
{
	public class LiveBattle_MissionHeaderModel
	{
		public string header;
	}
}
