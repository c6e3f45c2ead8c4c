/*
 * Lists the sound effects of the three-way question game: theme, pickup, hit, moves, countdown,
 * and the win and lose endings.
 */
namespace Fenremex.App.ThreeWayQ
{
    public enum SfxType
    {
       	SfxMainTheme,
        SfxCoinPickup,
        SfxLaserBeamHit,
        SfxFall,
        SfxCountDown,
        SfxCountDownGo,
		SfxMoveDown,
		SfxMoveUp,
		SfxMoveRight,
		SfxMoveLeft,
		SfxOnWinEndLoop,
		SfxOnLose
    }
}
