// Stand-in for Spine's BoundingBoxAttachment (named in src/Spine's AttachmentLoader only).
namespace Spine {
	public class BoundingBoxAttachment : Attachment {
	}
}
