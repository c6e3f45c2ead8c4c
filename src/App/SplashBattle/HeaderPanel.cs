/*
 * One player's side of the splash battle header, the home or away player depending on
 * iamAwayPlayer. It shows the avatar, name and points, and records answers in five status slots
 * that a running index fills in order. ApplyModel_Avatar resets the index, ApplyModel records the
 * next answer, and ApplyModel_Winner updates points and, on the winning side only, plays the
 * winner animations.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.User;
using Fenremex.App.Mission;

namespace Fenremex.App.SplashBattle
{
	public class HeaderPanel : MonoBehaviourV2
	{
		public bool iamAwayPlayer;
		public Animator playerAnimator;
		
		public Image playerAvatar;

		[InjectComponent("playerName")]
		Text playerName;

		[InjectComponent("playerXP")]
		Text playerXP;
		
		[InjectComponent("answeredList")]
		Builder.ListBuilder listBuilder;

		private AnsweredStatus[] answers;
		private int index = 0; 


		override protected void AfterAwake()
		{
			if (iamAwayPlayer)
			{
				playerName.alignment = TextAnchor.MiddleRight;
				playerXP.alignment = TextAnchor.MiddleRight;
			}

			// There are exactly five slots; a sixth recorded answer before the next
			// ApplyModel_Avatar indexes past the array and throws.
			answers = new AnsweredStatus[5];
			for (int i=0; i<5; i++)
			{
				var item = listBuilder.Resolve<AnsweredStatus>(i);
				answers[i] = item;
			}

		}


		public void ApplyModel_Avatar(SplashBattleState model)
		{
			PlayerModel playerModel;
			playerModel = iamAwayPlayer ? model.awayPlayer : model.homePlayer;

			playerAvatar.sprite = playerModel.avatar_url_sprite;
			playerName.text = playerModel.name;
			playerXP.text = playerModel.xp;

			index = 0;
		}


		public void ApplyModel(SplashBattleState model, bool xpOnly = false)
		{
			SplashBattleProgressModel.Progress model_progress;
			model_progress = iamAwayPlayer ? model.awayProgress : model.homeProgress;

			// If this side has no progress yet, nothing changes, not even the points.
			if (model_progress == null)
				return;

			playerXP.text = model_progress.points.ToString();

			// With xpOnly, the points update without using a slot or advancing the index.
			if (xpOnly)
				return;

			answers[index].Answered(model_progress.is_correct);
			if (! model_progress.is_correct)
				playerAnimator.SetTrigger("Rong");

			index++;
		}


		public void ApplyModel_Winner(SplashBattleState model)
		{
			ApplyModel(model, true);

			// Returns unless this panel's side is the winner.
			if (iamAwayPlayer)
			{
				if (model.isHomeWinner)
					return;
			}
			else 
			{
				if (!model.isHomeWinner)
					return;
			}

			playerAnimator.SetTrigger("CallAttention");

			for (int i=0; i<answers.Length; i++)
			{
				var item = answers[i];
				item.ShowWinnerAnimation();
			}
		}


	}

}
