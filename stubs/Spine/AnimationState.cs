// Stand-in for Spine's AnimationState: nothing is animated; SetAnimation answers a TrackEntry at once.
namespace Spine {
	public class AnimationState {
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			return new TrackEntry();
		}

		public void ClearTracks () {
		}
	}
}
