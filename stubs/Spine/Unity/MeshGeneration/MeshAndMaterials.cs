// Stand-in for Spine.Unity's MeshAndMaterials (named in src/Spine's mesh generator interfaces only).
namespace Spine.Unity.MeshGeneration {
	public class MeshAndMaterials {
	}
}
