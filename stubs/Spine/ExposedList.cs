// Stand-in for Spine's ExposedList<T> (named in src/Spine's interfaces only).
namespace Spine {
	public class ExposedList<T> {
	}
}
