/*
 * Builds the palette of color swatches from a fixed list of hex strings, one button per entry in
 * list order. It also keeps track of which swatch is highlighted. Selection is driven only by the
 * color-select bus message, so a real click and InitializeDefaultColor go through the same path.
 */
using System.Linq;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fenremex.Core.IOC.Builder;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class ColorCarouselPanel : MonoBehaviourV2 {
		[InjectComponent("colorList")]
		ListBuilder _listBuilder;

		ColorButton selected;

		private string[] colorHexStrings = {
			"0xff4d4dff",	// red
			"0xff6d4bff",
			"0xff8d4aff",
			"0xfec447ff",	// yellow warm
			"0xfefc43ff",	// yellow
			"0xfefc43ff",	// yellow
			"0x7bfa56ff",	// green
			"0x77ecabff",	// green sea green
			"0x73ddffff",	// blue sky
			"0x66b8ffff",	// blue
			"0x5993ffff",	// blue denim
			"0xac94fcff",	// indigo
			"0xff96f9ff",	// pink
			"0xff72a3ff",	// hot pink
			"0xf5dec3ff",
			"0xe6c387ff",
			"0x915e1fff",
			"0x4f320dff",
			"0x8f806dff",
			"0xbab0a4ff",
			"0xd8d3cdff" 
		};

		protected override void AfterAwake() {
			// Ensure makes the list hold one button for each hex string before the loop resolves
			// them by index.
			_listBuilder.Ensure (colorHexStrings.Length);
			
			for (int i = 0; i < colorHexStrings.Length; i++) {
				Color color = ColorConverter.HexToColor (colorHexStrings [i]);

				ColorButton btn = _listBuilder.Resolve<ColorButton> (i);
				btn.ApplyModel (color);
			}
		}

		public void InitializeDefaultColor() {
			// Simulates a click on the first swatch, so both the highlight and the game's current
			// color get set through the bus.
			_listBuilder.Resolve<ColorButton> (0).WhenClicked ();
		}

		#region Subscribers

		[Subscribe("cmd://coloring-picture-question/color-select")]
		public void OnColorSelected (ColorButton button) {
			// The old swatch is unselected before the new one is selected, so clicking the
			// highlighted swatch again leaves it highlighted.
			if (selected != null) {
				selected.Unselect ();
			}

			button.Select ();
			selected = button;
		}

		#endregion

	}
}
