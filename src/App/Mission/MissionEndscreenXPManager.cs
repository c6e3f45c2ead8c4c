/*
 * XP panel of the end screen. ApplyModel keeps the session points and shows the level, Activate
 * counts the points up from zero, and StartNextOne publishes the message that moves to the coin
 * panel.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
	public class MissionEndscreenXPManager :MonoBehaviourV2
	{
		public		Text				CurrentLevelNumber;
		public		Text					NextLevelNumber;
		[InjectComponent("beams")]
		private	Animator		beamsAnimator;
		public	GameObject		Beams;

		private int session_points;

	 

		public UpdateScoreAnimatedHelper	TextXPAnimated;

		public void ApplyModel(MissionProgressState progress)
		{
			// Kept until Activate, which animates it.
			this.session_points = progress.points;
			this.CurrentLevelNumber.text = progress.formatted_xp_level;
		}

		public void Activate()
		{
			this.gameObject.SetActive (true);

		 

			TextXPAnimated.UpdateScore (0, this.session_points);


		}

		public void DisableObject()
		{
			this.gameObject.SetActive (false);
		}

		public void StartNextOne()
		{
			this.bus.Publish("model://current/mission-endscreen/show/coin");
		}

		public	void Showbeams()
		{
			// Both beam helpers skip their work when the object or animator is null.
			if (this.Beams != null)
				Beams.SetActive (true);
		}
		public	void Hidebeams()
		{
			if(this.beamsAnimator != null)	
				beamsAnimator.Play ("BeamHide");
		}


		public void Checklevelup()
		{
			
		}
	
	}
}
