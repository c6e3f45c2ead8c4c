/*
 * Data for the mission end screen: the finished and suggested missions, the suggested type, and
 * progress totals.
 */
using UnityEngine;

namespace Fenremex.App.Mission
{
    public class MissionEndscreenModel 
    {
        public MissionItemModel current_mission;
        public MissionItemModel suggested_mission;
        public string suggested_mission_type;
        public MissionProgressState progress;
    }
}
