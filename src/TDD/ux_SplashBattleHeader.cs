/*
 * Header test driven by progress models. The first model sets up a Child home player and a Parent
 * away player with local avatar sprites and shows their avatars. Each later model with progress
 * feeds the shared battle state and redraws the header.
 */
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;

namespace Fenremex.TDD
{
    public class ux_SplashBattleHeader : ComponentTester<SplashBattleProgressModel>
    {
        [Inject("avatarIcons")]
		private ImageItemList images;
		[InjectComponent("header")]
		private Fenremex.App.SplashBattle.SplashBattleHeader header;
		[Inject]
        private Fenremex.App.SplashBattle.SplashBattleState battleState;
		public string testCaseURL;

		public bool weHaveOpponentResults;

		protected override string TestCaseURL
        {
            get
            {
                return testCaseURL;
            }
        }

		private bool isApplied;
		private int index;
        void ApplyModel(SplashBattleProgressModel progressModel)
        {
			if (!isApplied) { // onee time
				var homePlayer = new Fenremex.App.SplashBattle.PlayerModel() {
					name = "Child",
					xp = "0",
					avatar_url = "local://avatar/kid.png"
				};
				battleState.SetHomePlayer(homePlayer);

				var awayPlayer = new  Fenremex.App.SplashBattle.PlayerModel() {
					name = "Parent",
					xp = "0",
					avatar_url = "local://avatar/parent.png"
				};
				battleState.SetAwayPlayer(awayPlayer);
				battleState.homePlayer.avatar_url_sprite = images.NameToSprite(battleState.homePlayer.avatar_url);
				battleState.awayPlayer.avatar_url_sprite = images.NameToSprite(battleState.awayPlayer.avatar_url);

				header.ApplyModel_Avatar(battleState);
				if (weHaveOpponentResults) {
					battleState.WeHaveOpponentResults();
				}

				isApplied = true;
				index = -1;
			}

			// Models with neither side set are skipped and do not advance the count.
			var isBothNull = progressModel.home == null && progressModel.away == null;
			if (!isBothNull) {
				index++;

				battleState.homeProgress.Update(progressModel.home);
				if (battleState.awayProgress != null) {
					battleState.awayProgress.Update(progressModel.away);
				}

				header.ApplyModel(battleState);
				// index starts at -1, so this runs on the fifth model with progress and only when
				// away progress exists. Home wins only with strictly more points; for example, a
				// 40 to 40 score passes false.
				if (index == 4 && battleState.awayProgress != null) {
					var homeWinner = battleState.homeProgress.points > battleState.awayProgress.points;
					battleState.UpdateWinner(homeWinner);
					header.ApplyModel_Winner(battleState);
				}
			}
        }
    }
}
