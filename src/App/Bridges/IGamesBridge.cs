/*
 * Defines the calls that start and disable the catapult and lane-chooser games.
 */
namespace Fenremex.App.Bridges
{
    public interface IGamesBridge
    {
        void PlayCatapult(CatapultQuestionTuple tuple);
        void DisableCatapult();
        void PlayLaneChooser();
        void DisableLaneChooser();
    }
}
