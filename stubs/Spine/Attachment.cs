// Stand-in for Spine's Attachment, base of the attachment kinds.
namespace Spine {
	public abstract class Attachment {
	}
}
