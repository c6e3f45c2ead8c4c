/*
 * Integer grid coordinate used by BubblePopperUnitManager; toVector2 turns it into floats for
 * scaling.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{

public struct UnitVec2 {

    public int x;
    public int y;

    public UnitVec2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Vector2 toVector2()
    {
        return new Vector2(x, y);
    }
}

}
