/*
 * Carries the old and new level values that LevelUp displays.
 */
namespace Fenremex.App.LevelUp
{
    public class LevelUpModel
    {
        public int level;
        public int previous_level;
    }
}
