/*
 * One titled test case; its model reaches the navigator's callback unchanged.
 */
namespace Fenremex.TDD
{
    public class TestNode
    {
        public string title;
        public object model;
    }
}
