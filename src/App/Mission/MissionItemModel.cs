/*
 * A mission tree node whose state string drives its locked, in-progress and completed flags and a
 * lazily built progress bar model. Only an in-progress mission gets a real bar carrying
 * percent_completed_ratio; every other state uses ProgressBarModel.Null. Both UpdateModel
 * overloads drop the cached bar, so it is rebuilt on the next access.
 */
using System;
using Fenremex.App.UI;

namespace Fenremex.App.Mission
{
	[Serializable]
	public class MissionItemModel : TreeNode
	{
		public float percent_completed_ratio;
		public string state;
		public string description;
		public string level_title;

		private ProgressBarModel _progress;

		public MissionItemModel ()
		{
		}
	
		/// <summary>
		/// Shared empty instance. Its state is null, so all three state flags are false.
		/// </summary>
		public static MissionItemModel Null = new MissionItemModel ();
		public bool is_in_progress { get { return "in-progress".Equals (state); } }
		public bool is_locked { get { return "locked".Equals (state); } }
		public bool is_completed { get { return "completed".Equals (state); } }
	
		public ProgressBarModel progress { get { EnsureProgressModel (); return _progress; } }
	
		/// <summary>
		/// An existing cached bar only has its skin refreshed. A new ratio takes effect only after
		/// _progress has been cleared.
		/// </summary>
		private void EnsureProgressModel ()
		{
			if (_progress != null) {
				_progress.skin = skin;
				return;
			}
			if (is_in_progress)
				_progress = new ProgressBarModel (){ skin = skin, progress = percent_completed_ratio };
			else
				_progress = ProgressBarModel.Null;
		}

		public SkinModel skin {
			get {
				return _skin;
			}
			// For an in-progress mission, reading progress builds the bar if needed, and the new
			// skin is then copied onto it.
			set {
				_skin = value;
				if (is_in_progress)
					progress.skin = value;
			}
		}
		
		public class State
		{
			public const string not_started = "not-started";
			public const string in_progress = "in-progress";
			public const string locked = "locked";
			public const string completed = "completed";
		}
	
		public override void UpdateModel (TreeNode  source)
		{
			base.UpdateModel (source);
			var mission = source as MissionItemModel;
			if (mission == null)
				return;	
			percent_completed_ratio = mission.percent_completed_ratio;
			state = mission.state;
			description = mission.description;
			level_title = mission.level_title;
			_progress = null;
			_skin = null;
		}
	
		/// <summary>
		/// For example, (false, 0.4f) sets the state to in-progress, so the next progress read
		/// builds a bar at 0.4.
		/// </summary>
		public void UpdateModel (bool session_ended, float percent_completed_ratio)
		{
			this.percent_completed_ratio = percent_completed_ratio;
			state = session_ended ? State.completed : State.in_progress;
			_progress = null;
		}
	}
}
