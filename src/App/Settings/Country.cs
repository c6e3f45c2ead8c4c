/*
 * One row of the country list. ApplyModel colours the row from the skin according to its selection
 * state and sets its flag and tilt. For entries flagged use_Yuanti it shows a fixed image in place
 * of the name text. A tap publishes the row's model on the bus, and an animation message triggers
 * a squish. AfterAwake must have found the title image before ApplyModel runs, because ApplyModel
 * recolours it.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.i18n;
using System;

namespace Fenremex.App.Settings
{
	public class Country : MonoBehaviourV2
	{
		public SkinModel skin;
		public Image _background;
		public Image _image;
		public TextData _countryNameData;

		private Image _countryImage; // image of selected country color is changed;

		public Animator _animator;
		public GameObject Title;
		public Sprite spriteChinese;

		[InjectComponent("countryName")]
		Text _countryName;
		[InjectComponent("countryName")]
		TextImageLabelManager _titleManager;

		CountryModel model;

		protected override void AfterAwake()
		{
			// Takes the first Image on Title or its children, which can be Title's own image.
			_countryImage = Title.GetComponentInChildren<Image>();
		}

		public void ApplyModel(CountryModel model, Vector3 rotation)
		{
			this.model = model;

			// In a selected row the roles swap: the background takes the skin's text colour and
			// the text takes its pressed-text colour.
			if(model.selected)
			{ 
				_background.color =  skin.button_text;
				_countryName.color =  skin.button_down_text;
				_countryNameData.color = skin.button_down_text;

				_countryImage.color =  skin.button_down_text;
			}
			else {
				_background.color =  skin.button;
				_countryName.color =  skin.button_text; 
				_countryNameData.color = skin.button_text;

				_countryImage.color =  skin.button_text;
			}
			_image.sprite = model.flag;
			_image.rectTransform.rotation = Quaternion.Euler(rotation);

			if (!model.use_Yuanti) {
				_countryName.text = model.name;
			} else {
				_titleManager.ShowImageOnly (spriteChinese);
			}
			// always_enabled keeps a row visible even when enabled is false.
			gameObject.SetActive(model.enabled || model.always_enabled);
		}

		public void WhenClicked(){
			bus.Publish ("cmd://settings/country/tapped", model);
		}

		[Subscribe("anim://settings/country-squish")]
		public void WhenSquished()
		{
			_animator.SetTrigger("ListSquish");
		}

	}

	[Serializable]
	public class CountryModel 
	{
		public string country_code;
		public string header_title_firsttime;
		public string header_title;
		public string name;
		public Sprite flag;
		public bool selected;
		public bool enabled;
		public bool always_enabled;
		public bool use_Yuanti;
		public string cta_text_firsttime;
		public string cta_text;

		public FenremexLocale Locale { get; set; }
	}
}
