// Stand-in for Spine's Event (an animation event; nothing of it is read).
namespace Spine {
	public class Event {
	}
}
