/*
 * Mission screen that shows the question text, then plays the question's video full screen and
 * afterwards answers the question as correct.
 */
using Fenremex.Core.IOC;
using Fenremex.App.Mission;
using System.Collections;
using System.Collections.Generic;
using Fenremex.App.Arcade;
using Fenremex.App.Question;
using SimpleJson;
using UnityEngine;

namespace Fenremex.App.QuestionType_Videoshow
{
	public class VideoShowQuestion : MonoBehaviourV2, IMissionScreen
	{
		MissionContext context;

		[InjectComponent("question")]QuestionText question;
		[Inject]Arcade.Builder.QuestionTextBuilder questionTextBuilder;

		public void ApplyModel(object data, MissionContext context)
		{
			this.context = context;
			JsonObject json = (JsonObject)data;

			var questionTextModel = questionTextBuilder.Build(json);

			question.ApplyModel(questionTextModel);
			// The video URL is read from the builder's lite object, so this line must come after
			// Build.
			StartCoroutine(PlayStreamingVideo(questionTextBuilder.lite.video_url));

		}

		IEnumerator PlayStreamingVideo(string video_url)
		{
			Handheld.PlayFullScreenMovie(video_url,Color.black,FullScreenMovieControlMode.Full,FullScreenMovieScalingMode.AspectFit);

			// Two frame ends pass after the player is started, and then the question is answered
			// as correct and the mission advances.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			context.AnswerAndNext (true);
		} 
			
	}
}
