/*
 * Declares a test hook that resets the user from a test model.
 */
namespace Fenremex.TDD
{
	public interface IUserModuleMock
	{
		void ResetUser(TestUserModel userModel);
	}
}
