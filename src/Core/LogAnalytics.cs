using System.Collections.Generic;
using System.Linq;

using Fenremex.Core.IOC;
using Fenremex.Core.Logging;

namespace Fenremex.Core {

	/// <summary>
	/// The analytics binding when no analytics service is linked in: events go to the log.
	/// </summary>
	[Singleton]
	public class LogAnalytics : IAnalytics {
		private readonly SmartLogger logger = SmartLogger.GetLogger<LogAnalytics>();

		public void LogEvent(Dictionary<string, string> data) {
			logger.Info("event {0}", string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value).ToArray()));
		}

		public void SetUserId(string userId) {
			logger.Info("user {0}", userId ?? "(none)");
		}
	}
}
