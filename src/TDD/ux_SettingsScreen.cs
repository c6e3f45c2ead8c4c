/*
 * Test driver for the settings screen. One second after enable, it triggers the screen's
 * CountryPickerEnter animation and publishes the settings enter command, which makes the screen
 * scroll to its last country.
 */
using System.Collections;
using Fenremex.App;
using Fenremex.App.Intro;
using Fenremex.App.Settings;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.TDD
{
	public class ux_SettingsScreen : MonoBehaviourV2
	{
		[InjectComponent("screen")]
		SettingsScreen settings;

		protected override void OnEnable()
		{
			StartCoroutine(EmulateCountryPickerEnter());
		}

		private IEnumerator EmulateCountryPickerEnter()
		{
			yield return new WaitForSeconds(1.0f);

			Animator anim = settings.gameObject.GetComponent<Animator>();
			anim.SetTrigger("CountryPickerEnter");
			bus.Publish("cmd://settings/enter");
		}
	}
}
