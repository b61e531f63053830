// Stand-in for the Unity engine's Material and Shader: named texture slots with their offsets; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		public static Shader Find(string name) {
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object {
		Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

		/// <summary>
		/// The shader is ignored and not kept, whereas Unity's material keeps it as its shader.
		/// </summary>
		public Material(Shader shader) {
		}

		public Material(Material source) {
			name = source.name;
			mTextures = new Dictionary<string, Texture>(source.mTextures);
			mOffsets = new Dictionary<string, Vector2>(source.mOffsets);
		}

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Texture GetTexture(string name) {
			Texture t;
			return mTextures.TryGetValue(name, out t) ? t : null;
		}

		public void SetTexture(string name, Texture value) {
			mTextures[name] = value;
		}

		public Vector2 GetTextureOffset(string name) {
			Vector2 v;
			return mOffsets.TryGetValue(name, out v) ? v : new Vector2(0f, 0f);
		}

		public void SetTextureOffset(string name, Vector2 value) {
			mOffsets[name] = value;
		}
	}
}
