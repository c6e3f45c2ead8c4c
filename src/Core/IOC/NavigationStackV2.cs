using System;
using System.Collections.Generic;

using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// The app's one stack of screens. A depth counts down from the top: 0 is the top, -1 the
	/// screen beneath it. Back, from a call or a back or close button, is handled by whichever
	/// workflow took ownership last.
	/// </summary>
	[Singleton]
	public class NavigationStackV2 {
		private readonly List<ScreenBuilder> screens = new List<ScreenBuilder>();
		private Action whenBack;

		[Inject]
		public NavigationStackV2(Bus bus) {
			bus.Register(this);
		}

		public int Count {
			get { return screens.Count; }
		}

		public ScreenBuilder Push(ScreenBuilder screen) {
			screens.Add(screen);
			return screen;
		}

		/// <summary>
		/// Removes the screen at that depth and returns it; its screen object is left as it is.
		/// </summary>
		public ScreenBuilder Pop(int depth) {
			int index = screens.Count - 1 + depth;
			ScreenBuilder screen = screens[index];
			screens.RemoveAt(index);
			return screen;
		}

		/// <summary>
		/// The screen at that depth, or null when the stack is not that deep.
		/// </summary>
		public ScreenBuilder Peek(int depth) {
			int index = screens.Count - 1 + depth;
			if (index < 0 || index >= screens.Count) return null;
			return screens[index];
		}

		/// <summary>
		/// Keeps only the top screen, which becomes the new root, and destroys the screens of the
		/// entries below it.
		/// </summary>
		public void DestroyExceptRoot() {
			if (screens.Count == 0) return;
			ScreenBuilder root = screens[screens.Count - 1];
			foreach (ScreenBuilder screen in screens) {
				if (screen != root) screen.DestroyScreen();
			}
			screens.Clear();
			screens.Add(root);
		}

		/// <summary>
		/// Empties the stack without touching the screens.
		/// </summary>
		public NavigationStackV2 Clear() {
			screens.Clear();
			return this;
		}

		/// <summary>
		/// From now on WhenBack calls this owner's back handler.
		/// </summary>
		public void TakeOwnership(object owner, Action whenBack) {
			this.whenBack = whenBack;
		}

		[Subscribe("cmd://navigation/back")]
		public void WhenBack() {
			if (whenBack != null) whenBack();
		}

		[Subscribe("cmd://navigation/close")]
		public void WhenClose() {
			WhenBack();
		}
	}
}
