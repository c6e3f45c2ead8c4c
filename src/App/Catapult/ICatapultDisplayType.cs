/*
 * Declares a catapult display that exposes its targets and camera and is filled from a choice
 * question model.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fenremex.App.Catapult {
    public interface ICatapultDisplayType {
        List<ICatapultTarget> Targets { get; }
        Camera GetCamera();
        void ApplyModel(Fenremex.App.QuestionType_Choice.ChoiceQuestionModel model);
    }
}
