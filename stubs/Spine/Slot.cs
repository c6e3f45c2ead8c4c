// Stand-in for Spine's Slot (named in src/Spine's mesh generator interfaces only).
namespace Spine {
	public class Slot {
	}
}
