/*
 * Plain data for the battle end screen. BattleEndScreen fills it from the battle state and counts
 * balloon_amount down as balloons are thrown.
 */
using UnityEngine;

namespace Fenremex.App.Battle
{
    public class BattleEndscreenModel
    {
        public string win_avatar_url;
        public string lose_avatar_url;
        
		public Sprite winAvatar;
		public Sprite loseAvatar;
		public int balloon_amount;
		public bool is_home_winner;
        public string username;
    }
}
