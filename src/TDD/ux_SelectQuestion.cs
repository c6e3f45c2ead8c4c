/*
 * Test scene component that holds an injected BasicTextAnswerQuestionScreen and a sprite; its
 * awake hook does nothing.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using Fenremex.App;
using Fenremex.App.Context;
using Fenremex.Core;
using Fenremex.App.Arcade;
using Fenremex.App.Mission;
using Fenremex.Core.i18n;
using Fenremex.Core;
using Fenremex.App.Login;
using Fenremex.App.QuestionType_Basic;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.TDD {
    public class ux_SelectQuestion : MonoBehaviourV2
    {
        [InjectComponent("SelectQuestion")]
        private BasicTextAnswerQuestionScreen selectQuestion;

        public Sprite image;

        protected override void AfterAwake ()
        {
        }
    }
}
