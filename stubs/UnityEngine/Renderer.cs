// Stand-in for the Unity engine's Renderer and MeshRenderer: on/off state and materials; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		bool mOwnMaterial;

		// As Unity: the first access gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (sharedMaterial == null) {
					sharedMaterial = new Material(Shader.Find("Standard"));
					sharedMaterial.name = "Default-Material";
				}
				if (!mOwnMaterial) {
					sharedMaterial = new Material(sharedMaterial);
					sharedMaterial.name += " (Instance)";
					mOwnMaterial = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				mOwnMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}
}
