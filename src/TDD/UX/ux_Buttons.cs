/*
 * Test scene script that, in AfterAwake, applies the first two items of dataSet to two
 * ButtonWithOptionalIcon instances by matching index, then gives a LabelButton and an ActionButton
 * ButtonModels with only text set. dataSet must hold at least two items, or indexing the second
 * button fails.
 */
using Fenremex.App.UI;
using Fenremex.Core.IOC;

namespace Fenremex.TDD.UX
{
    public class ux_Buttons : MonoBehaviourV2
    {
        [InjectComponent("button1")]private ButtonWithOptionalIcon _button1;
        [InjectComponent("button2")]private ButtonWithOptionalIcon _button2;
        [InjectComponent("labelButton")]private LabelButton _labelButton;
        [InjectComponent("actionButton")]private ActionButton _actionButton;

        public ButtonWithOptionalIconModelSet dataSet;
        protected override void AfterAwake()
        {
            logger.Debug("---Start");

            var buttons = new [] { _button1, _button2 };

            for (var i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                button.ApplyModel(dataSet.buttonItems[i]);
            }

            _labelButton.ApplyModel(new ButtonModel()
            {
                text = "About Fenremex"
            });

            _actionButton.ApplyModel(new ButtonModel()
            {
                text = "Continue"
            });

        }
    }
}
