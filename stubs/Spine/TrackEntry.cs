// Stand-in for Spine's TrackEntry (returned by SetAnimation; nothing of it is read).
namespace Spine {
	public class TrackEntry {
	}
}
