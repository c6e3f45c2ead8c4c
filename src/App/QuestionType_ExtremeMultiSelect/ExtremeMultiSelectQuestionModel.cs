/*
 * Holds the bubble models, the lives (3 after ResetLives) and whether the question was answered
 * correctly. A wrong answer costs one life. A correct answer sets IsQuestionAnsweredCorrectly to
 * true once no correct bubble has frequency left. Otherwise PopAnIncorrectAnwer removes the
 * difference between the incorrect and correct frequency sums from random incorrect bubbles, one
 * unit at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect
{

public class ExtremeMultiSelectQuestionModel {

	public BubbleModel[] bubbles;

	public int Lives { get; private set; }
    public bool IsQuestionAnsweredCorrectly { get; private set; }
    private bool _isAllAnswered;

    public void ResetLives()
    {
		this.Lives = 3;
    }

    public List<BubbleModel> GetAnswersOfType(bool isCorrect){
		List<BubbleModel> answers = bubbles.Where(b => b.is_correct == isCorrect).ToList();
		return answers;
	}

    public int GetSumFrequencyAnswersOfType(bool isCorrect)
    {
        return GetAnswersOfType(isCorrect).Sum(b => b.frequency);
    }

    public int GetSumFrequencyRemainingAnswers()
    {
        return bubbles.Sum(b => b.frequency);
    }

	public bool IsAllAnswered(){
		for (int i = 0; i < bubbles.Length; i++) {
			BubbleModel b = bubbles[i];
			
			if (!b.IsAllAnswered()) return false;
		}
		return true;
	}

	public void UserAnswered(BubbleModel bubble){
		if (!bubbles.Any(b => b == bubble)) return;
		if (!bubble.is_correct) Lives--;
		else {
            IsQuestionAnsweredCorrectly = CheckIsQuestionAnsweredCorrectly();
            if (!IsQuestionAnsweredCorrectly) PopAnIncorrectAnwer();
		}
	}

    private void PopAnIncorrectAnwer()
    {
        int correctAmount = GetSumFrequencyAnswersOfType(true);
        int sumAmount = GetSumFrequencyAnswersOfType(false);
        List<BubbleModel> incorrectAnswers = GetAnswersOfType(false);
        // For example, correct frequencies summing to 2 and incorrect ones summing to 5 give 3
        // decrements; when the incorrect sum is not larger, the loop never runs.
        int targetRemoveAmount = sumAmount - correctAmount;

        while (targetRemoveAmount > 0)
        {
            BubbleModel newPoppedBubble = incorrectAnswers[Random.Range(0, incorrectAnswers.Count)]; ;
            // A bubble picked at frequency 0 is skipped without counting, so the loop keeps
            // drawing until enough decrements land.
            if (newPoppedBubble.frequency > 0)
            {
                newPoppedBubble.frequency--;
                targetRemoveAmount--;
            }
        }
    }

    private bool CheckIsQuestionAnsweredCorrectly()
    {
        return !bubbles.Any(b => b.is_correct && b.frequency > 0);
    }
}
}
