/*
 * A coloured aim marker that can destroy itself.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class CatapultAimSphere : MonoBehaviour
  {
    public Color startColor;
    public Color endColor;

    public void Cleanup()
    {
      Destroy(this.gameObject);
    }

    public void SetColorByIndex(float index, int amount)
    {
      // This is float division: index 2 of amount 4 gives t = 0.5, halfway between the colours.
      // Lerp clamps t to 0..1.
      GetComponent<Renderer>().material.color =  Color.Lerp(startColor, endColor, index /amount);
    }

  }
}
