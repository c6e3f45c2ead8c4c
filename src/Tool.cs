using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;

// Base class for drawing tools that paint onto a canvas
public abstract class Tool : MonoBehaviourV2 {
    /// <summary>
    /// The RawImage whose texture the tool paints on.
    /// </summary>
    public RawImage drawingCanvas;

    /// <summary>
    /// Virtual so subclasses can pin the colour, as the eraser does.
    /// </summary>
    public virtual Color curColor { get; set; }
}
