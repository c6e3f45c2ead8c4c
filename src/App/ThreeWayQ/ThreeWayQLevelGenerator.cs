/*
 * At Start, builds the track from a dot-separated encoding. Each "w" token spawns a TrackPrefab,
 * and the tokens are laid out end to end along z.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQLevelGenerator : MonoBehaviour
	{
		const string A_LEFT_SWIPE = "l", A_RIGHT_SWIPE = "r", A_RUN_FORWARD = "w";

		public GameObject TrackPrefab;

		public GameObject SideBeamPrefab;

		public string LevelEncoding = "w.w.w.w.R.w.w.w.L.w.w.w.w.R";

		void Start()
		{
			// The string is lowercased first, so an "R" in the encoding is compared as "r".
			string[] SplitLvlEncoding = LevelEncoding.ToLower().Split('.');
			Vector3 TrackPosition = Vector3.zero, LocalScale = Vector3.zero;

			for (int i = 0; i < SplitLvlEncoding.Length; i++)
			{
				// The z position advances by the lossy z scale of the last spawned track. Tokens
				// other than "w" spawn nothing but still advance z. With a track scale of 10, the
				// default encoding places tracks at 0, 10, 20 and 30, then skips to 50.
				TrackPosition.z += LocalScale.z;

				if (SplitLvlEncoding[i] == A_RUN_FORWARD)
				{
					GameObject track = Instantiate(TrackPrefab, TrackPosition, Quaternion.identity) as GameObject;
					LocalScale = track.transform.lossyScale;

				}
			}
		}
		void Update()
		{

		}
	}
}
