/*
 * Settings screen for picking a country. While the screen is enabled, the manager is registered on
 * the bus so taps and saves reach it. The header and OK button are redrawn for each tapped
 * country. The back button is hidden on the first run, and the enter command scrolls to the last
 * country after a timeline delay.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.i18n;
using Fenremex.Core;

namespace Fenremex.App.Settings
{
	public class SettingsScreen : MonoBehaviourV2
	{

		[Inject]
		SettingsScreenManager manager;
		[InjectComponent("headerTitle")]
		Text headerTitle;
		[InjectComponent("countryPicker")]
		CountryPicker countryPicker;
		[InjectComponent("okButton")]
		ActionButton okButton;
		[InjectComponent("okButton")]
		TextImageActionButton okTextImageButton;
		[InjectComponent("backButton")]
		CommandButton backButton;
		public Image headerImageChinese;
		public Sprite chineseImageOk;

		[Inject]
		ITimelineManager timeline;
		[Inject("mainCanvas")]
		Canvas mainCanvas;

		public ScrollRect scrollRect;

		public RectTransform contentPanel;
		public SmoothScrollerManager smoothScroller;


		protected override void OnEnable()
		{
			base.OnEnable();

			bus.Register(manager);

			backButton.gameObject.SetActive(!manager.IsFirstTime);

			// Draws the header and button for the manager's current country before any tap
			// arrives.
			WhenLocaleChanged(manager.SelectedCountry);

			smoothScroller.InitVars (scrollRect, contentPanel, mainCanvas);
		}

		[Subscribe("cmd://settings/enter")]
		public void OnSettingsEnter(){
			Country[] listCountry = countryPicker.countries;
			// An empty country list would throw here.
			RectTransform lastCountry = listCountry[listCountry.Length-1].gameObject.GetComponent<RectTransform>();

			timeline.Add(()=>{
				smoothScroller.SetNewTargetRectTransform (lastCountry);
			},10);
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			bus.UnRegister(manager);
		}

		[Subscribe("cmd://settings/country/tapped")]
		public void WhenLocaleChanged(CountryModel model){
			// On the first run, the first-time texts are used for both the header and the button.
			headerTitle.text = (manager.IsFirstTime) ? model.header_title_firsttime : model.header_title;

			okButton.ApplyModel (new ButtonModel{
				command = "cmd://settings/save", 
				text = manager.IsFirstTime ? model.cta_text_firsttime : model.cta_text
			});

			// use_Yuanti entries show images in place of the header text and the button label.
			if (model.use_Yuanti) {
				headerTitle.enabled = false;
				headerImageChinese.enabled = true;
				okTextImageButton.SetStateActiveImageOnly (chineseImageOk);
			} else {
				headerTitle.enabled = true;
				headerImageChinese.enabled = false;
				okTextImageButton.SetStateActiveTextOnly ();
			}
		}
	}
}
