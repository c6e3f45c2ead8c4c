/*
 * Coin panel of the mission end screen. ApplyModel stores the bonus list and coin total. Activate
 * shows the panel, counts the total up from zero and builds one hidden message per bonus.
 * ShowCustomMessages then passes one ShowMessage callback per bonus to the timeline, and each
 * callback reveals its message and adds its coins to the counter. Activate must run before
 * ShowCustomMessages, because the callbacks and messages are created there. StartNextOne publishes
 * the message that moves the end screen to the next-mission panel.
 */
using System;
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
	public class MissionEndscreenCoinsManager :MonoBehaviourV2
	{
		public delegate void ShowCustomMessagesCallback();

		private	List<Action>		MessageCallback = new List<Action>();

		public float MessagesAnimationLenght = 2f;

		[InjectComponent("beams")]
		private Animator			beamsAnimator;
		public		GameObject		Beams;
		public	GameObject			Message;


		public	GameObject			RichMessageContainer;
		public	GameObject			RichMessageHook;
		protected List<GameObject>	MessageList;
		public bool ShowTestMessages;
		protected List<RichMessageScript.RichMessageData>	RichItemsData;

		private	int			Score;

		private	List<BonusModel>	BonusList;
		private	UpdateScoreAnimatedHelper	TextScoreAnimated;

		private int msg_index;
		private int shownScore;

		[Inject]
		private ITimelineManager timeline;



		public void Activate()
		{
			this.gameObject.SetActive (true);
			 
			TextScoreAnimated =  this.GetComponent<UpdateScoreAnimatedHelper> ();
			// Score must already be set by ApplyModel; otherwise the counter runs from 0 to 0.
			TextScoreAnimated.UpdateScore (0, Score);

			InstantiateCustomMessages ();
		}

		public void ApplyModel(MissionProgressState model)
		{
			BonusList = model.bonusses;
			Score = model.coins;
		}

		public void DisableObject()
		{
			this.gameObject.SetActive (false);
		}

		public void ShowCustomMessages()
		{
			// Resets the index and running total before queuing, because every ShowMessage reads
			// and advances both; e.g. a Score of 10 starts the first bonus count at 10.
			msg_index = 0;
			shownScore = Score;

		    if (MessageCallback.Count > 0)
			    this.timeline.Add (MessageCallback.ToArray(), 1, 200);
		}

		/// <summary>
		/// Each call reveals one message and counts from the running total up by that bonus; Score
		/// itself is never raised, so with bonuses of 5 and 3 the counter runs 10 to 15, then 15 to
		/// 18.
		/// </summary>
		private void ShowMessage()
		{
			MessageList[msg_index].SetActive( true );
			TextScoreAnimated.UpdateScore(shownScore, shownScore+BonusList[msg_index].coins);
			shownScore += BonusList[msg_index].coins;
			msg_index++;
		}

		protected void InstantiateCustomMessages()
		{
			if (MessageList != null)
			{
				foreach (GameObject go in MessageList)
				{
					// Detaching first takes the old message out of the container at once, since
					// Destroy only removes it at the end of the frame.
					go.transform.SetParent (null);
					GameObject.Destroy (go);
				}
			}

			MessageList = new List<GameObject>();
			MessageCallback.Clear ();

			// With no bonuses both lists stay empty, so ShowCustomMessages queues nothing.
			if (BonusList == null) {
				return;
			}


			for (int i = 0; i < BonusList.Count; i++)
			{
				BonusModel model = BonusList[i];

				GameObject Hook = Instantiate( RichMessageHook );


				Hook.transform.SetParent ( RichMessageContainer.transform, false );

				RichMessageScript script = Hook.GetComponent<RichMessageScript> ();

				// set data

				script.SetData ("+"+model.coins);

				// make it invisible

				Hook.SetActive(false);

				MessageList.Add(Hook);

				MessageCallback.Add (ShowMessage);

			}
		}

		public void StartNextOne()
		{
			this.bus.Publish("model://current/mission-endscreen/show/next-mission");
		}

		public	void Showbeams()
		{
			Beams.SetActive (true);
		}
		public	void Hidebeams()
		{
			beamsAnimator.Play ("BeamHide");
		}
	}
}
