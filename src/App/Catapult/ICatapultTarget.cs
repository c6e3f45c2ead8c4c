/*
 * Declares a catapult target that exposes green arrow positions, angles and parent transform, can
 * be coloured, and returns the correct target.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fenremex.App.Catapult {
    public interface ICatapultTarget {
        List<Vector3> greenArrowPosition {get;} 
        List<Vector3> greenArrowEulerAngle {get;}
        Transform greenArrowParentTransform {get;}
        void SetColor(Color32 clr);
        CatapultTarget GetCorrectTarget();
    }
}
