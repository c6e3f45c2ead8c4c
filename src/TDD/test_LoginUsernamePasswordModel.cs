/*
 * Credentials pair that ux_Oauth2_UsernamePassword passes to its login call.
 */
namespace Fenremex.TDD
{
    public class test_LoginUsernamePasswordModel
    {
        public string username;
        public string password;
    }
}
