/*
 * Test user credentials and type, read from the test-users JSON.
 */
namespace Fenremex.TDD
{
    public class TestUserModel
    {
        public string user_type;
        public string user_id;
        public string access_token;
        public string refresh_token;
    }
}
