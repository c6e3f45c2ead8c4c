namespace Fenremex.Core.i18n {

	/// <summary>
	/// Server endpoints and client credentials of the app.
	/// </summary>
	public interface ILocaleConfiguration {
		string URL_LOGIN { get; }
		string URL_API { get; }
		string URL_WSS { get; }
		string URL_TEST_DATA { get; }
		string CLIENT_ID { get; }
		string CLIENT_SECRET { get; }
		string PUSH_CHANNEL { get; }
		string USER_FILE_EXTENSION { get; }
	}
}
