// Stand-in for Spine's AtlasPage (named in src/Spine's TextureLoader only).
namespace Spine {
	public class AtlasPage {
	}
}
