/*
 * Enumerates position, spacing and rotation modes for path constraints.
 */
namespace Spine {
    public enum PositionMode {
        Fixed, Percent
    }

    public enum SpacingMode {
        Length, Fixed, Percent
    }

    public enum RotateMode {
        Tangent, Chain, ChainScale
    }
}
