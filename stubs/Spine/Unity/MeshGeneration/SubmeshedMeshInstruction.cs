// Stand-in for Spine.Unity's SubmeshedMeshInstruction (named in src/Spine's mesh generator interfaces only).
namespace Spine.Unity.MeshGeneration {
	public class SubmeshedMeshInstruction {
	}
}
