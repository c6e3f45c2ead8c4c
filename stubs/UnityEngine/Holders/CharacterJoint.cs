// Stand-in for UnityEngine's CharacterJoint.
namespace UnityEngine {
	public class CharacterJoint : Joint {
	}
}
