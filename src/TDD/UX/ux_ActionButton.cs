/*
 * Test scene script that, in AfterAwake, gives a default and a primary ActionButton and a
 * LabelButton ButtonModels with only text set. Command, source, skin and clip name keep
 * ButtonModel's defaults, so a click publishes a command only if such a model counts as valid.
 */
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.TDD.UX
{
    public class ux_ActionButton : MonoBehaviourV2
    {
        [InjectComponent("actionButton_default")]
        private ActionButton _actionButtonDefault;
        [InjectComponent("actionButton_primary")]
        private ActionButton _actionButtonPrimary;
        [InjectComponent("label")]
        private LabelButton _labelButton;

        protected override void AfterAwake()
        {
            logger.Debug("---Start");

            _actionButtonDefault.ApplyModel(new ButtonModel
            {
                text = "Continue"
            });

            _actionButtonPrimary.ApplyModel(new ButtonModel
            {
                text = "Login"
            });

            _labelButton.ApplyModel(new ButtonModel
            {
                text = "About Fenremex"
            });

        }
    }
}
