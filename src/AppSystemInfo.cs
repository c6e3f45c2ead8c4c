/*
 * Holds string constants for the live-battle mission header's time bar bus topics, together with
 * build-time values in SystemInfoGenerated that the project's post-build processing fills in.
 */
using UnityEngine;

namespace Fenremex
{
    public static class SignalsLiveBattleMissionHeader
    {
        // Apply Time Bar model
        public const string cmd_Timebar_Apply_Model = "cmd://live-battle/header/apply-model";
        public const string cmd_TimeBar_Time_Depleted = "cmd://livebattle/mission-header/timebar/countdown/time-depleted";
        public const string cmd_TimeBar_NextTimeout_Counts = "cmd://livebattle/mission-header/timebar/next-timeout-counts";
        public const string cmd_Timebar_Clear_Depleted = "cmd://livebattle/mission-header/timebar/countdown/clear-depleted";
    }

    public static class SystemInfoGenerated
    {
        //Generated with post-processing project/build
        public const string BundleVersion = "2.2.0";
        public const int BuildNumber = 643;
        public const string AppsFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY";
        public const string privateKey = "YOUR_PRIVATE_KEY";
    }

}
