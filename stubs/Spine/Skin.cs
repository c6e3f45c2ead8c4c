// Stand-in for Spine's Skin (named in src/Spine's AttachmentLoader only).
namespace Spine {
	public class Skin {
	}
}
