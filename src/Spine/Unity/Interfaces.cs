using UnityEngine;

using Spine;
using Event = Spine.Event;

namespace Spine.Unity {
	/// <summary>Represents a Spine component. A source of animation data and a skeleton that can be transformed and manipulated.</summary>
	public interface ISkeletonComponent {
		/// <summary>
		/// Implementers expose both the data asset and the live skeleton built from it.
		/// </summary>
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	/// <summary>Represents a Spine component that takes a skeleton and animation and animates it.</summary>
	public interface ISkeletonAnimation {
		/// <summary>
		/// Each event hands subscribers the animating component, so they need no direct reference
		/// to it.
		/// </summary>
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		/// <summary>
		/// LateUpdate is part of the interface, so it can be called through it, not only by Unity.
		/// </summary>
		void LateUpdate();
		Skeleton Skeleton { get; }
	}

	/// <summary>ISkeletonAnimation instances allow subscribers to notify when they're updated and apply them without the component having a direct reference to them.</summary>
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

	/// <summary>Interface of animation components that expose an AnimationState</summary>
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
