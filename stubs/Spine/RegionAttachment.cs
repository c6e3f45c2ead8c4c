// Stand-in for Spine's RegionAttachment (named in src/Spine's AttachmentLoader only).
namespace Spine {
	public class RegionAttachment : Attachment {
	}
}
