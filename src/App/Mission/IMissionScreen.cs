/*
 * Declares a mission screen that takes an untyped model together with its mission context.
 */
using System;

namespace Fenremex.App.Mission
{
    public interface IMissionScreen
    {
        void ApplyModel(System.Object model, MissionContext context);
    }
}
