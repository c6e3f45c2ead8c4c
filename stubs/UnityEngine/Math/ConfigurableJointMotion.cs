// Stand-in for UnityEngine's ConfigurableJointMotion enum.
namespace UnityEngine {
	public enum ConfigurableJointMotion {
		Locked = 0,
		Limited = 1,
		Free = 2
	}
}
