/*
 * Runs a bubble-popping multi-select question. ApplyModel builds the question model from JSON,
 * resets lives and counters, and shows the start screen. StartGame, which runs on the start-game
 * command, swaps in the question panel and turns spawning on. While the object is enabled, a
 * coroutine tries to spawn a bubble SPAWN_FREQUENCY times per second into a random free column.
 * Each column stays marked until the clear-occupier command frees it. Answer commands update the
 * model, play sounds and refresh the counters, and the result goes to the mission context once
 * every bubble is answered or lives reach zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.Mission;
using Fenremex.App.Builder;
using Fenremex.Core.ZeroQ;
using System;
using System.Linq.Expressions;
using Fenremex.App.Config;
using System.Security.Permissions;
using Fenremex.Core.Asset;
using Fenremex.Core.Network;
using Fenremex.App.Util;
using Fenremex.Core.i18n;
using Fenremex.Core.UX;
using Fenremex.App;
using Fenremex.Core;
using Fenremex.App.Helpers;
using Fenremex.App.Audio;
using Fenremex.App.UI;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Question;
using Fenremex.App.User;
using Fenremex.App.QuestionType_TrueFalse;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
public class BubblePopperQuestionManager: MonoBehaviourV2, Fenremex.App.Mission.IMissionScreen {

    public GameObject bubblePrefab;
	/// <summary>
	/// The spawner waits 1f / SPAWN_FREQUENCY seconds between attempts, so 4 gives one attempt
	/// every 0.25 s.
	/// </summary>
	public int SPAWN_FREQUENCY = 4;
    /// <summary>
    /// Each clip count is the upper bound of a random suffix from 1 to the count inclusive: 5 picks
    /// one of erupt-1 to erupt-5.
    /// </summary>
    private int eruptClipAmount = 5;
    private int goodPopClipAmount = 2;
    private int wrongPopClipAmount = 2;
    private int popClipAmount = 3;

    /// <summary>
    /// Number of spawn columns; Initialize uses it to size occupiedXUnits and the unit grid.
    /// </summary>
    public int maxUnit = 3;


	/// <summary>
	/// The spawner loop runs only while this is running, and OnDisable sets it to paused, which
	/// ends the coroutine.
	/// </summary>
	enum State {
		paused,
		running
    }

    State state;
    /// <summary>
    /// Checked on every spawner tick; it is false until StartGame, and each ApplyModel sets it back
    /// to false.
    /// </summary>
    bool spawning = false;

    [Inject]
    BubblePopperUnitManager bUnits;
    [Inject]
    ExtremeMultiSelectQuestionModelBuilder modelBuilder;

    [InjectComponent("livePanel")]
    private BubblePopperLivePanel livePanel;

    [InjectComponent("startscreen")]
    private BubblePopperStartScreenManager startScreen;

    [InjectComponent("question")] 
    private QuestionText questionPanel;

    [InjectComponent("amount")]
    private BubblePopperSplashAmount bubbleSplashAmount;

    [InjectComponent("foamHolder")]
    private Transform foamHolder;

    [InjectComponent("backgroundHolder")]
    private Transform backgroundHolder;

    [InjectComponent("spawnHolder")]
    private Transform bubbleSpawnHolder;

    [Inject]
    private QuestionTextBuilder questionTextBuilder;

    private QuestionType_Choice.ILayoutTweaker fontTweaker;

    List<Bubble> bubbleList;

    UnitVec2 maxUnits;
    /// <summary>
    /// One entry per column, holding the column index plus one while a bubble occupies it and 0
    /// once it is cleared.
    /// </summary>
    int[] occupiedXUnits;
    ExtremeMultiSelectQuestionModel model;

	Fenremex.App.Mission.MissionContext context;

	protected override void AfterAwake()
	{
		bubbleList = new List<Bubble>();
        fontTweaker = GetComponent<Fenremex.App.QuestionType_Choice.ILayoutTweaker>();
	}

	public void ApplyModel (object bareModel, Fenremex.App.Mission.MissionContext context){
        gameObject.SetActive (true);
        ExtremeMultiSelectQuestionModel extModel = modelBuilder.Build((JsonObject)bareModel);
        ContentModel question = questionTextBuilder.Build((JsonObject)bareModel);
        this.ApplyModel(extModel, question, context);
	}

	public void ApplyModel (ExtremeMultiSelectQuestionModel model, ContentModel question, Fenremex.App.Mission.MissionContext context){

		// Bubbles from the previous question are destroyed before the model is swapped, and the
		// list is replaced at the end.
		bubbleList.ForEach(b => b.DestroyBubble());
		this.model = model;
		this.context = context;

		questionPanel.ApplyModel(question);
		startScreen.ApplyModel(question);
		// Initialize reallocates occupiedXUnits, so every column starts free for the new question.
		Initialize();
		spawning = false;

        startScreen.gameObject.SetActive(true);
        questionPanel.gameObject.SetActive(false);

		model.ResetLives();
		livePanel.ResetLives();
		// The counter shows the summed frequency of the correct bubble models.
		bubbleSplashAmount.SetCorrectAmount(model.GetSumFrequencyAnswersOfType(true));

        bubbleList = new List<Bubble>();
    }

    [Subscribe("cmd://extreme-multiselect/start-game")]
    public void StartGame()
    {
        spawning = true;
        startScreen.gameObject.SetActive(false);
        questionPanel.gameObject.SetActive(true);
    }

	public void Initialize()
	{
		occupiedXUnits = new int[maxUnit];
		bUnits.Initialize(maxUnit);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		state = State.running;
		StartCoroutine (UpdateSpawner ());
		foamHolder.gameObject.SetActive(true);
		backgroundHolder.gameObject.SetActive(true);
        bubbleSpawnHolder.gameObject.SetActive(true);

		bus.Publish("cmd://music/play", "sfx://bubblepopper/bubblebath") ;
	}	

	protected override void OnDisable()
	{
		base.OnDisable();
		state = State.paused;
		foamHolder.gameObject.SetActive(false);
		backgroundHolder.gameObject.SetActive(false);
        bubbleSpawnHolder.gameObject.SetActive(false);
		
		bus.Publish("cmd://music/pause");
	}


	/// <summary>
	/// Each tick picks a column and skips it if occupied; otherwise it picks a random bubble model
	/// and spawns it only if is_active, so a tick can pass with no spawn.
	/// </summary>
	private IEnumerator UpdateSpawner () {
		if (model == null) yield return null;
		while (state == State.running) {
            if (spawning) {
                // A column is taken only when some occupiedXUnits entry equals its index plus one.
                // Cleared entries read as 0, so they never mark a column as taken.
                int randomUnit = UnityEngine.Random.Range(0, maxUnit);
                if (Array.Exists(occupiedXUnits, x => x == randomUnit + 1) == false)
                {
                    BubbleModel bubble = model.bubbles[UnityEngine.Random.Range(0, model.bubbles.Length)];
                    if (bubble.is_active) {
                        // Row -1 sits one unit below the canvas bottom: with a 900-high canvas and
                        // maxUnit 3 each unit is 300, so y = -450 - 300 = -750.
                        SpawnBubble(bubble, bUnits.UnitsToCanvas(new UnitVec2(randomUnit, -1)), randomUnit);
                        bubble.OnSpawn();
                        occupiedXUnits[randomUnit] = randomUnit + 1;
                    }
                }
            }
            yield return new WaitForSeconds (1f / SPAWN_FREQUENCY);
		}

	}

	/// <summary>
	/// The bubble is parented under the spawn holder with its scale and position reset, then placed
	/// by anchoredPosition; it also receives its column index along with its model.
	/// </summary>
	private void SpawnBubble(BubbleModel model , Vector2 position, int occupiedIndex) {
		GameObject bubbleObj = Instantiate<GameObject>(bubblePrefab);
		bubbleObj.transform.SetParent(bubbleSpawnHolder);
		bubbleObj.transform.localScale = Vector3.one;
        bubbleObj.transform.localPosition = Vector3.zero;

        RectTransform bubbleRectTransform = bubbleObj.GetComponent<RectTransform>();
        bubbleRectTransform.anchoredPosition = position;

		Bubble bubble = bubbleObj.GetComponent<Bubble>();
		bubble.ApplyModel(model, occupiedIndex);

        string sfx = "sfx://bubblepopper/erupt-" + UnityEngine.Random.Range(1, eruptClipAmount + 1);
        bus.Publish("cmd://audio-sfx/play", sfx);

        // Destroyed bubbles compare equal to null in Unity and are dropped here, so the layout
        // tweak runs over the content of the bubbles still present.
        bubbleList.RemoveAll(b => b == null);
        bubbleList.Add(bubble);
        fontTweaker.TweakLayout(bubbleList.Select<Bubble, QuestionType_Choice.IChoiceAnswerDelegate>(x => x.getContent()).ToList());
    }
    
    [Subscribe("cmd://extreme-multiselect/clear-occupier")]
    public void ClearOccupier(int index)
    {
        // Zeroes only this column's entry, which lets the spawner use it again; an index outside
        // 0..maxUnit-1 throws.
        Array.Clear(occupiedXUnits, index, 1);
    }

	[Subscribe("cmd://extreme-multiselect/answer")]
    public void UserAnswered(BubbleModel bubble)
    {
        // The model ignores bubbles that are not among its own, but the sounds below still play.
        model.UserAnswered(bubble);

        // A good or wrong clip plays first, and a generic pop clip plays for every answer.
        if (bubble.is_correct)
        {
            string sfx = "sfx://bubblepopper/pop-good-" + UnityEngine.Random.Range(1, goodPopClipAmount + 1);
            bus.Publish("cmd://audio-sfx/play", sfx);
        }
        else
        {
            string sfx = "sfx://bubblepopper/pop-wrong-" + UnityEngine.Random.Range(1, wrongPopClipAmount+1);
            bus.Publish("cmd://audio-sfx/play", sfx);
        }

        {
            string sfx = "sfx://bubblepopper/pop-" + UnityEngine.Random.Range(1, popClipAmount + 1);
            bus.Publish("cmd://audio-sfx/play", sfx);
        }

        // The question ends on whichever comes first, all bubbles answered or no lives left, and
        // reports whether it was answered correctly.
        if (model.IsAllAnswered() || model.Lives == 0)
        {
            context.AnswerAndNext(model.IsQuestionAnsweredCorrectly);
        }

        bubbleSplashAmount.SetCorrectAmount(model.GetSumFrequencyAnswersOfType(true));
        livePanel.SetLives(model.Lives);
    }

}
}
