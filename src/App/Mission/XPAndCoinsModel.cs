/*
 * Plain data holder for a user's coin and XP totals, their formatted strings, the XP level and
 * progress towards the next level.
 */
using Fenremex.App.User;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Storage;

namespace Fenremex.App.Mission
{
  public class XPAndCoinsModel
  {
    public int total_coins;
    public string formatted_total_coins;

    public int total_xp;
    public string formatted_total_xp;

    public int xp_level;
    public float percentage_ratio_to_next_level;
    public float percentage_to_next_level;
    public int xp_to_next_level;
  }
}
