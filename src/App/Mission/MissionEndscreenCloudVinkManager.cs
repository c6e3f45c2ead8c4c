/*
 * First panel of the mission end screen. ApplyModel fills in the finished mission's title and
 * sprite. StartNextOne publishes the bus message that swaps the end screen to the XP panel. The
 * beam helpers either show the beam object or play its hide animation.
 */
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
	public class MissionEndscreenCloudVinkManager :MonoBehaviourV2
	{
		public		GameObject	Beams;

		[InjectComponent("beams")]
		private Animator			beamsAnimator;

		public		Text			MissionName;

		public	GameObject			MissionNameContainer;

		public		SpriteRenderer		MissionSpriteImage;


		protected List<GameObject>		MessageList;
		public bool ShowTestMessages;
		protected List<RichMessageScript.RichMessageData>	RichItemsData;



		public void DisableObject()
		{
			this.gameObject.SetActive (false);
		}

		public void ApplyModel(MissionItemModel model)
		{
			MissionName.text = model.level_title;
			// Uses the sprite already stored on the model; nothing here downloads it.
			MissionSpriteImage.sprite = model.image_url_sprite;
		}
	

		public void StartNextOne()
		{
			this.bus.Publish("model://current/mission-endscreen/show/xp");
		}

   		public	void		ShowCustomMessages()
		{
			MissionNameContainer.SetActive (true);
		}

		public	void Showbeams()
		{
			Beams.SetActive (true);
		}
		public	void Hidebeams()
		{
			beamsAnimator.Play ("BeamHide");
		}
	}
}
