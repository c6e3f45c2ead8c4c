// Stand-in for Spine's Skeleton: holds the flip flag; nothing is drawn.
namespace Spine {
	public class Skeleton {
		public bool FlipX { get; set; }
	}
}
