using System.Collections.Generic;

namespace Fenremex.Core {

	public interface IAnalytics {

		void LogEvent(Dictionary<string, string> data);

		/// <summary>
		/// A null id means no user is logged in.
		/// </summary>
		void SetUserId(string userId);
	}
}
