// Stand-in for UnityEngine's ConfigurableJoint: limits and motions kept as values.
namespace UnityEngine {
	public class ConfigurableJoint : Joint {
		public SoftJointLimit linearLimit { get; set; }
		public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;
	}
}
