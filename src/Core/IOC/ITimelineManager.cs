using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// One shared timeline of deferred actions, counted in frames. Add places an action the given
	/// number of frames from now; Append places it that many frames after the end of the
	/// timeline; Delay moves the end further out; a string offset counts from the end.
	/// </summary>
	public interface ITimelineManager {
		void Add(Action action, int frames);
		void Add(Action[] actions, int frames, int intervalFrames);
		void Add(Action action, string offsetFromEnd);
		void Append(Action action, int frames);
		void Delay(int frames);
	}
}
