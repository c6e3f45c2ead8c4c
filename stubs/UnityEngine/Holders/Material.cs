// Stand-in for UnityEngine's Material: shader, colour, textures and float properties kept as values.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) {
			this.shader = shader;
			color = Color.white;
		}

		public Material(Material source) {
			shader = source.shader;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			name = source.name;
		}

		public Shader shader { get; set; }
		/// <summary>
		/// A plain value for any shader; Unity binds it to the shader's colour property and logs an
		/// error when there is none.
		/// </summary>
		public Color color { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public Texture mainTexture {
			get {
				Texture value;
				return textures.TryGetValue("_MainTex", out value) ? value : null;
			}
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string name, float value) {
			floats[name] = value;
		}

		public void SetTexture(string name, Texture value) {
			textures[name] = value;
		}

		internal override Object CloneAsset() {
			return new Material(this);
		}
	}
}
