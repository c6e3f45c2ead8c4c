/*
 * Holds a colour-string parser and the live battle mission header component. The parser accepts
 * either comma-separated channel values or a Color property name. The header binds its close
 * button to the leave-modal command and shows the text from its model.
 */
using System;
using System.Globalization;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.User;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Screen = Fenremex.App.UI.Screen;

namespace Fenremex.App.LiveBattle
{
	public static class ColorExtension
	{
		public static Color Parse(string colorStr)
		{
			if(colorStr.Contains(","))
			{
				return ParseColorWithCommas(colorStr);
			}

			return ParseColorLiterals(colorStr);
		}

		private static Color ParseColorWithCommas(string colorStr)
		{
			string[] split = colorStr.Split(new char[] { ',' });
			Color color = Color.clear;
			
			for (int i = 0; i < split.Length; i++)
			{
				// Values fill r, g, b, a in order through the Color indexer. Missing channels keep
				// Color.clear's 0, so "1, 0.5, 0" has alpha 0. Invariant culture means '.' is the
				// decimal separator.
				color[i] = float.Parse(split[i].Trim(), CultureInfo.InvariantCulture);
			}

			return color;
		}

		private static Color ParseColorLiterals(string colorStr)
		{
			// Lower-cases the name and reads the matching static property, so "Red" gives
			// Color.red; an unknown name gives a null PropertyInfo and the call throws.
			return (Color)typeof(Color).GetProperty(colorStr.ToLower()).GetValue(null, null);
		}
	}

	public class LiveBattle_MissionHeader : MonoBehaviourV2
	{

		[InjectComponent("closeButton")]
		CommandButton closeButton;

		[InjectComponent("header")]
		Text headerText;


		override protected void AfterAwake()
		{
			closeButton.command = "cmd://live-battle/leave-modal/open";
		}

		public void ApplyModel(LiveBattle_MissionHeaderModel model)
		{
			headerText.text = model.header;
		}
	}
}
