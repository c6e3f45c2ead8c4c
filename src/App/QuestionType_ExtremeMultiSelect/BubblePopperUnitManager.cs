/*
 * Maps integer grid units to canvas coordinates centred on the origin, and back. Initialize must
 * run first, because it records a maxUnit by maxUnit grid and the canvas half-extents. For
 * example, with a 1200-wide canvas and maxUnit 3 each unit is 400, so unit x 1 maps to 400 - 600 =
 * -200. CanvasToUnits reverses this, since (-200 + 600) / 1200 * 3 = 1, and it rounds to the
 * nearest unit.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
[Singleton]
public class BubblePopperUnitManager {

    [Inject("mainCanvas")]
    private Canvas canvas;
    
    public Vector2 canvasMin;
    public Vector2 canvasMax;

    public UnitVec2 maxUnits;

    public int maxUnit;

    [Inject]
    public BubblePopperUnitManager(Bus bus)
    {
        bus.Register(this);
    }

    public void Initialize (int maxUnit) {
        maxUnits = new UnitVec2(maxUnit, maxUnit);
        this.maxUnit = maxUnit;
        canvasMin = new Vector2(-canvas.GetComponent<RectTransform>().rect.width * 0.5f, -canvas.GetComponent<RectTransform>().rect.height * 0.5f);
        canvasMax = new Vector2( canvas.GetComponent<RectTransform>().rect.width * 0.5f,  canvas.GetComponent<RectTransform>().rect.height * 0.5f);
	}

	public Vector2 UnitsToCanvas(UnitVec2 units){
        float maxXDistance = canvasMax.x + Mathf.Abs(canvasMin.x);
        float maxYDistance = canvasMax.y + Mathf.Abs(canvasMin.y);

        float xUnitValue = maxXDistance / maxUnits.x;
        float yUnitValue = maxYDistance / maxUnits.y;

        Vector2 unitValue = new Vector2(xUnitValue, yUnitValue);

        return Vector2.Scale(unitValue, units.toVector2()) + canvasMin;
	}

	public UnitVec2 CanvasToUnits(Vector2 position){
        float maxXDistance = canvasMax.x + Mathf.Abs(canvasMin.x);
        float maxYDistance = canvasMax.y + Mathf.Abs(canvasMin.y);

        float xUnitValue = (position.x - canvasMin.x) / maxXDistance * maxUnit;
        float yUnitValue = (position.y - canvasMin.y) / maxYDistance * maxUnit;

        return new UnitVec2(Mathf.RoundToInt(xUnitValue), Mathf.RoundToInt(yUnitValue));
    }
}

}
