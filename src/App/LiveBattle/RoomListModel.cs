/*
 * Holds a list of rooms plus a dictionary keyed by id for lookup. TryAdd and TryDelete update both
 * together, while rooms put straight into the public list must be indexed with
 * InitializeDictionary.
 */
namespace Fenremex.App.LiveBattle
{
    using System.Collections.Generic;
    using Core.IOC;

    [Singleton]
    public class RoomListModel
    {
        public List<RoomItemModel> rooms = new List<RoomItemModel>();
        private Dictionary<string, RoomItemModel> roomsDict = new Dictionary<string, RoomItemModel>();

        [Inject]
        public RoomListModel()
        {
        }

        public void InitializeDictionary()
        {
            roomsDict.Clear();
            foreach (var room in rooms)
            {
                // With duplicate ids, the first room in the list is indexed; later ones stay in
                // the list but are not reachable by id.
                if (!roomsDict.ContainsKey(room.id))
                {
                    roomsDict.Add(room.id, room);
                }
            }
        }

        public void Clear()
        {
            rooms.Clear();
            roomsDict.Clear();
        }

        public bool TryDelete(string id)
        {
            if (!roomsDict.ContainsKey(id))
            {
                return false;
            }

            var room = roomsDict[id];
            rooms.Remove(room);
            roomsDict.Remove(id);

            return true;
        }

        public bool TryAdd(RoomItemModel room)
        {
            if (roomsDict.ContainsKey(room.id))
            {
                return false;
            }

            roomsDict.Add(room.id, room);
            // New rooms go to the front of the list.
            rooms.Insert(0, room);

            return true;
        }
    }
}
