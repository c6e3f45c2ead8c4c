/*
 * Base mission API that posts answers to the server. OnMissionInProgressReceived has to run first:
 * it preprocesses the mission's questions, stores the answer_question action and its href, and
 * hands the response to any start callback. AnswerQuestion reuses that action, adds the question
 * id and answer time to its href and writes the answer parameters. On success it preprocesses any
 * returned questions before calling the caller's callback.
 */
using System;
using Fenremex.Core.Network;
using Fenremex.Core;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using UnityEngine;
using SimpleJson;

namespace Fenremex.App.Mission
{
	public abstract class MissionAPI : BaseAPIManager, IMissionAPI
	{
		protected ApiAction answerAction;
		protected Action<JsonObject> startMissionCallback;
		protected String answerActionHref;
		public MissionAPI( IApiService apiService, ScreenHUD screenHUD ) : base( screenHUD, apiService, null, null ) 
		{
			this.apiService = apiService;
			this.screenHUD = screenHUD;

		}

		public virtual void AnswerQuestion( 
						AnswerActionParameters answerActionParameters, Action<JsonObject> callback ) 
		{
			POSTRequest request = new POSTRequest ();
			request.transactionID = "MissionAPI_Transaction";
			request.action = answerAction;
			request.onSuccess = (jsonObj) => 
			{
				OnAnswerQuestionResponse( jsonObj );
				callback( jsonObj );
			};

			// For example, base href /answer with question q7 and 4250 ms gives
			// /answer?qid=q7&atms=4250. Building from the stored base href, not the action's
			// current href, stops query strings from piling up across answers.
			request.action.href 	= String.Format ("{0}?qid={1}&atms={2}", answerActionHref, 
								answerActionParameters.question_id, answerActionParameters.answer_time_in_ms);

			answerActionParameters.UpdateDictionaryWithParams ( request.action.parameters );

			POST ( request );
			// This ends the transaction AnswerState began as soon as POST is called, without
			// waiting for onSuccess.
			this.screenHUD.EndTransaction( "transaction://answer-question" );
		}

		protected virtual void OnMissionInProgressReceived( JsonObject res )
		{			
			lh.Debug ("OnMissionInProgressReceived");
			
			JsonArray questions = (JsonArray) res["questions"];
			for( int i = 0; i < questions.Count; ++i )
			{
				Preprocess.PreprocessQuestion((JsonObject) questions[i]);
			}
			
			answerAction	= SimpleJson.SimpleJSON.DeserializeObject <ApiAction>( (JsonObject) ( (JsonObject) res["actions"] )["answer_question"] );
			lh.Debug("Href: {0}", answerAction.href);
			
			answerActionHref = answerAction.href;
			if ( startMissionCallback != null )
			{
				startMissionCallback ( res );
			}
		}

		protected void OnAnswerQuestionResponse( JsonObject res ) 
		{
			lh.Debug("OnAnswerQuestionResponse");
			if( res.ContainsKey("questions") )
			{
				JsonArray questions = (JsonArray) res["questions"];
				for( int i = 0; i < questions.Count; ++i )
				{
					Preprocess.PreprocessQuestion((JsonObject) questions[i]);
				}
			}
		}
	}
}
