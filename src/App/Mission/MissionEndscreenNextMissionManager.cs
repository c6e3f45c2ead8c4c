/*
 * Next-mission panel of the end screen. ApplyModel(object, MissionContext) only stores the context
 * and the suggested mission. Each time the panel is enabled, OnEnable passes that stored mission
 * to ApplyModel(MissionItemModel), which resolves its skin and sprite, wires the button to a
 * locked or unlocked tap command and starts the animation. Tapping an unlocked mission pauses the
 * victory music, removes the animation and advances the context.
 */
using Fenremex.App.UI;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
    public class MissionEndscreenNextMissionManager : MonoBehaviourV2, IMissionScreen
    {
        

        // private

        [InjectComponent("animation")]
		private	NextMissionScreenAnimation		nextMissionAnimation;
		[InjectComponent("nextMissionButton")]
		private MissionItem			nextMissionButton;
		[InjectComponent("headerTitle")]
		private Text				headerTitle;
		[InjectComponent("message")]
		private Text				message;

		[Inject("ContentNavigation")]
		private	IImageDownloader		imageDownloader;

		[Inject]
		private	SkinSetData 			skinData;
        [Inject]
		private Babel				babel;
		
		private	MissionContext context;
		private	MissionItemModel model;



		protected override void AfterAwake ()
		{
			message.alignment = TextAnchor.MiddleCenter;
			message.text = this.babel.GetText ("New mission unlocked");
			headerTitle.alignment = TextAnchor.MiddleCenter;
			headerTitle.text = this.babel.GetText("Mission Completed");
		 
		}

		public void DisableObject()
		{
			this.gameObject.SetActive(false);
            this.nextMissionAnimation.gameObject.SetActive (false);
		}

		protected override void OnEnable

		()
		{
			base.OnEnable ();
			// The field is a MissionItemModel, so this calls the other overload; that overload
			// returns at once while no mission has been stored.
			ApplyModel (model);
	
		}


        public	void ApplyModel(object model, MissionContext context)
		{
			MissionEndscreenModel m = (MissionEndscreenModel)model;
		
			this.context = context;
			this.model = m.suggested_mission;
		}


		public void ApplyModel (MissionItemModel model)
		{

			if (model == null)
				return;
			
			// Writes the resolved skin and sprite back into the model object itself.
			model.skin = skinData.NameToSkin (model.skin_code);

			model.image_url_sprite = imageDownloader.GetImage (model.image_url);

			// A locked mission publishes a different command, which this class does not subscribe
			// to.
			if(model.is_locked)
				nextMissionButton.ApplyModelListItem (model, "cmd://mission-item/locked-suggested/tapped");
			else
				nextMissionButton.ApplyModelListItem (model, "cmd://mission-playlist/suggested-mission/tapped");

			this.nextMissionAnimation.gameObject.SetActive (true);
            this.nextMissionAnimation.ShowAnimation ();
		}

		// if the nest one is unlocked
		[Subscribe("cmd://mission-playlist/suggested-mission/tapped")]
		public void WhenSuggestedMissionTapped(MissionItemModel model)
		{
			this.bus.Publish("cmd://music/pause", new AudioPauseModel (){pausedClipName =   "sfx://mission/end-victory", 
				willStartFromZero = true});
			
			this.nextMissionAnimation.DestroyAnimation ();
            // context is set only by ApplyModel(object, MissionContext), which must have run
            // before a tap.
            context.Next ();
		}

	}
}
