/*
 * A timeline applies animation between two times to a skeleton, collecting events and blending by
 * alpha; PropertyId identifies what it affects. TimelineType numbers the kinds from zero.
 */
namespace Spine {
    public interface Timeline {
        void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, bool setupPose, bool mixingOut);
        int PropertyId { get; }
    }

    internal enum TimelineType {
        Rotate = 0, Translate, Scale, Shear,
        Attachment, Color, Deform,
        Event, DrawOrder,
        IkConstraint, TransformConstraint,
        PathConstraintPosition, PathConstraintSpacing, PathConstraintMix
    }
}
