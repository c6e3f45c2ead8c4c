namespace Fenremex {

	/// <summary>
	/// Build and device facts of the running app.
	/// </summary>
	public interface IConfiguration {
		string Version { get; }
		int BuildNumber { get; }
		bool IsStaging { get; }
		string DeviceOS { get; }
		string DeviceType { get; }
		string DeviceId { get; }
		string DeviceId_b64 { get; }
		string UserAgent { get; }
		string RemoteLoggingUrl { get; }
	}
}
