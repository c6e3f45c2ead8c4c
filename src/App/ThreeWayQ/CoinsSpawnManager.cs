/*
 * At Awake, creates a row of coin holders under this object, 5 units apart along z. Each holder
 * gets its own speed plus the shared override flag and speed scale.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class CoinsSpawnManager : MonoBehaviour
    {
        public bool UserOverride = false;
        public GameObject CoinHolderPrefab;
        public int NumberOfCoins = 10;
        public float SpeedScale = 1.0f;

        public void Awake()
        {
            var pos = gameObject.transform.position;
            float speed = 1.0f;

            for (int i = 0; i < NumberOfCoins; i++)
            {
                GameObject model = Instantiate(CoinHolderPrefab, pos, Quaternion.identity) as GameObject;
                // The clone is activated here, so coins appear active even if the prefab asset is
                // inactive.
                model.gameObject.SetActive(true);
                model.transform.parent = gameObject.transform;
                model.GetComponent<ThreeWayQCoinManager>().SetProperties(UserOverride, speed, SpeedScale);
                pos.z += 5.0f;
                // Speed falls by 0.1 per coin, giving 1.0, 0.9, 0.8 and so on, and goes back to
                // 1.0 once it drops below zero.
                speed -= 0.1f;
                speed = speed < 0.0f ? 1.0f: speed;
            }


        }

    }

}
