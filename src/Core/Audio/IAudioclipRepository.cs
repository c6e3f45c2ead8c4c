namespace Fenremex.Core.Audio {

	/// <summary>
	/// Binding point for the audio clips of the app; nothing is read through it yet.
	/// </summary>
	public interface IAudioclipRepository {
	}
}
