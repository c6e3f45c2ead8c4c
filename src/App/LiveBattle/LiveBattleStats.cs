/*
 * Analytics event payloads. Each subclass passes a fixed event name to the base constructor and
 * fills its own public fields. AsDictionary then turns the object into string pairs for the
 * analytics log-event command. The pairs come from reflection over the runtime type's public
 * fields, so each field's C# name becomes its key and its ToString() its value, and the inherited
 * event_name is included. The "type" entry is added last from the constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenremex.App.LiveBattle
{
    public class LogStatModel
    {
        /// <summary>
        /// Added under the key "type" by AsDictionary. As a const it is static, so reflecting on a
        /// subclass does not return it, and the explicit Add supplies it.
        /// </summary>
        public const string type = "unnammed-stat";
        public readonly string event_name;

        public LogStatModel(string eventName)
        {
            event_name = eventName;
        }

        public Dictionary<string, string> AsDictionary()
        {
            // Adding or renaming a public field in a subclass changes the keys sent. For example,
            // LiveBattleStatLobbySeen(3) yields event_name=live-battle-lobby-seen,
            // number_of_rooms=3 and type=unnammed-stat.
            Dictionary<string, string> result = GetType()
                .GetFields()
                .Where(x => x.IsPublic)
                .ToDictionary(x => x.Name, x => x.GetValue(this).ToString());

            result.Add("type", type);

            return result;
        }

        private string DictionaryAsString(Dictionary<string, string> dictionary)
        {
            // Writes one key=value line per entry, each ending in the platform newline; an empty
            // dictionary gives an empty string.
            string result = string.Empty;

            foreach (var item in dictionary) {
                result += string.Format("{0}={1}{2}", item.Key, item.Value, Environment.NewLine);
            }

            return result;
        }

    }

    public class LiveBattleStatNextRoundSeen : LogStatModel
    {
        /// <summary>
        /// Has no extra fields, so its dictionary holds only event_name and type.
        /// </summary>
        public LiveBattleStatNextRoundSeen() : base("live-battle-next-round-seen") {}
    }

    public class LiveBattleStatEndScreenSeen : LogStatModel
    {
        public string subject_code;
        public int number_of_players;
        public int total_coins;
        public int leaderboard_ranking;

        public LiveBattleStatEndScreenSeen(string subjectCode, int numberOfPlayers, int totalCoins,
            int leaderboardRanking) : base("live-battle-endscreen-seen")
        {
            subject_code = subjectCode;
            number_of_players = numberOfPlayers;
            total_coins = totalCoins;
            leaderboard_ranking = leaderboardRanking;
        }
    }

    public class LiveBattleStatJoinClicked : LogStatModel
    {
        public string subject_code;
        public int number_of_players;
        public int total_coins;

        public LiveBattleStatJoinClicked(string subjectCode, int numberOfPlayers,
            int totalCoins) : base("live-battle-join-clicked")
        {
            subject_code = subjectCode;
            number_of_players = numberOfPlayers;
            total_coins = totalCoins;
        }
    }

    public class LiveBattleStatLobbySeen : LogStatModel
    {
        public int number_of_rooms;

        public LiveBattleStatLobbySeen(int numberOfRooms) : base("live-battle-lobby-seen")
        {
            number_of_rooms = numberOfRooms;
        }
    }

    public class LiveBattleStatStopClicked : LogStatModel
    {
        public string subject_code;
        public int number_of_players;
        public int leaderboard_ranking;

        public LiveBattleStatStopClicked(string subjectCode, int numberOfPlayers,
            int leaderboardRanking) : base("live-battle-stop-clicked")
        {
            subject_code = subjectCode;
            number_of_players = numberOfPlayers;
            leaderboard_ranking = leaderboardRanking;
        }
    }

    public class LiveBattleStatTileClicked : LogStatModel
    {
        public LiveBattleStatTileClicked() : base("live-battle-tile-clicked") {}
    }
}
