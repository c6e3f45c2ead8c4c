using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using JetBrains.Annotations;
using Lk;

namespace Fenremex.App.Mission
{
	public class MissionStartScreen : MonoBehaviourV2
	{
		[Inject]
		Babel babel;
		
		[InjectComponent ("headerTitle")]
		Text headerTitle;
		[InjectComponent ("missionTitle")]
		Text missionTitle;
		[InjectComponent ("description")]
		Text description;
		[InjectComponent ("startButton")]
		ActionButton startButton;
		/// <summary>
		/// The same named child is resolved as a second component type, so the button's
		/// interactable flag can be set together with the ActionButton's enabled flag.
		/// </summary>
		[InjectComponent("startButton")]
		GenericButton startButtonBase;
		[InjectComponent ("progressBar")]
		ProgressBar progressBar;
		[InjectComponent ("statusIcon")]
		MissionStatusIcon statusIcon;
		
		public Image background;
		public Image missionIcon;
		public Image lockedMissionIcon;
		
		[Subscribe ("model://current/mission")]
		public void WhenModelChanged (MissionItemModel model)
		{
			headerTitle.alignment = TextAnchor.MiddleCenter;
			headerTitle.text = model.title ;
			background.color = model.skin.panel;
			missionIcon.gameObject.SetActive(!model.is_locked);
			missionIcon.sprite = model.image_url_sprite;
			lockedMissionIcon.gameObject.SetActive(model.is_locked);
			lockedMissionIcon.sprite = model.image_url_sprite;
			missionTitle.text = model.level_title;
			missionTitle.alignment = TextAnchor.UpperCenter;
			description.text = model.description;
			description.alignment = TextAnchor.UpperCenter;
			
			// The progress bar is always applied first and then hidden whenever the status icon
			// ended up active, which happens only for completed missions.
			progressBar.ApplyModel_AlwaysVisible (model.progress);
			statusIcon.ApplyModel_CompletedOnly (model);
			
			// Show progressbar if no icon (statusIcon) is to show
			if(statusIcon.isActiveAndEnabled){
				progressBar.gameObject.SetActive(false);
			} else {
				progressBar.gameObject.SetActive(true);
			}
			// disable button on lock
			startButton.enabled = startButtonBase.interactable = !model.is_locked;
			
			startButton.ApplyModel (new ButtonModel { command = "cmd://mission/start", text = GetStartText (model) , skin = model.skin });
		}
		
		[Subscribe("cmd://mission/start")]
		public void StartButtonPressedAudio(){
			bus.Publish("cmd://audio-sfx/play", (object)"sfx://mission/start-mission");
		}
		
		/// <summary>
		/// Locked takes priority over completed, and completed over in progress. A not-started or
		/// empty state keeps the "Play mission" text.
		/// </summary>
		string GetStartText (MissionItemModel model)
		{
			string startText = babel.GetText ("Play mission");
			if (model.is_locked)
				startText = babel.GetText ("Ok");
			else if (model.is_completed)
				startText = babel.GetText ("Redo mission");
			else if (model.is_in_progress)
				startText = babel.GetText ("Continue mission");
			return startText;
		}
	}
}
