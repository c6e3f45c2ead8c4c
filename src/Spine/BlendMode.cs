/*
 * Lists four blend modes: normal, additive, multiply and screen.
 */
namespace Spine {
    public enum BlendMode {
        normal, additive, multiply, screen
    }
}
