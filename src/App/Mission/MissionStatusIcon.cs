/*
 * Sets a mission's status sprite and visibility from its state, with three different rules for
 * when it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.UI;


namespace Fenremex.App.Mission
{
	public class MissionStatusIcon : MonoBehaviour
	{
		public Image self;
		public Sprite play;
		public Sprite locked;
		public Sprite completed;

	
		/// <summary>
		/// Chooses the locked, completed or play sprite. An empty state hides the icon, but nothing
		/// here shows it again.
		/// </summary>
		public void ApplyModel (MissionItemModel model)
		{
			if (model.is_locked)
				self.sprite = locked;
			else if (model.is_completed)
				self.sprite = completed;
			else
				self.sprite = play;
			
			if(string.IsNullOrEmpty(model.state)) {
				this.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Visible only when the mission is not locked, not in progress and has a state. It then
		/// shows the completed sprite, or the play sprite otherwise.
		/// </summary>
		public void ApplyModel_PlayAndCompleted (MissionItemModel model)
		{
			gameObject.SetActive (!(model.is_locked || model.is_in_progress || string.IsNullOrEmpty (model.state)));
			if(model.is_completed)
				self.sprite = completed;
			else
				self.sprite = play;
		}
		
		/// <summary>
		/// A not-started mission also ends up hidden, so only a completed mission shows the icon.
		/// </summary>
		public void ApplyModel_CompletedOnly (MissionItemModel model)
		{
			gameObject.SetActive (!(model.is_locked || model.is_in_progress || string.IsNullOrEmpty (model.state)));
			if(model.is_completed)
				self.sprite = completed;
			else
				gameObject.SetActive (false);
		}
	}
}
