/*
 * Updatable objects expose Update, and constraints add an integer Order.
 */
namespace Spine {
    public interface IUpdatable {
        void Update ();
    }

    public interface IConstraint : IUpdatable {
        int Order { get; }
    }
}
