// Stand-in for Spine's PathAttachment (named in src/Spine's AttachmentLoader only).
namespace Spine {
	public class PathAttachment : Attachment {
	}
}
