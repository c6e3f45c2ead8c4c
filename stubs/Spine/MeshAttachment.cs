// Stand-in for Spine's MeshAttachment (named in src/Spine's AttachmentLoader only).
namespace Spine {
	public class MeshAttachment : Attachment {
	}
}
