// Stand-in for UnityEngine's Shader: a named handle; Find gives one of that name.
namespace UnityEngine {
	public sealed class Shader : Object {
		public static Shader Find(string name) {
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}
