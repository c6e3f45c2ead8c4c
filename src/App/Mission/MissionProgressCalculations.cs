/*
 * Scores one answer on a straight line from maxPoints for an instant answer down to minPoints at
 * maxAnswerTime or later.
 */
using Fenremex.Core.Logging;
using System;
using UnityEngine;

namespace Fenremex.App.Mission
{
    public class MissionProgressCalculations
    {
        static SmartLogger logger = SmartLogger.GetLogger<MissionProgressCalculations>();

	/// <summary>
	/// The remaining-time fraction is rounded to two places, and the bonus with Math.Round's
	/// default round-half-to-even rule. With 100 and 20 points and a 10000 ms limit, a 2500 ms
	/// answer gives 0.75 × 80 = 60, so 80 points. A zero maxAnswerTime always yields maxPoints.
	/// </summary>
	public static int PointsPerQuestion(AnswerActionParameters ansParams, int maxPoints, int minPoints, float maxAnswerTime)
        {
            float answerTime = ansParams.answer_time_in_ms;
            if (maxAnswerTime == 0)
            {
                return maxPoints;
            }
            if (answerTime > maxAnswerTime)
            {
                logger.Debug("Too high answer time for question ({0} ms), resetting time to {1} for score calculator", new object[]
                    {
                        answerTime.ToString(),
                        maxAnswerTime.ToString()
                    });
                answerTime = maxAnswerTime;
            }
            int dif = maxPoints - minPoints;
            double per = Math.Round((double)((maxAnswerTime - answerTime) / maxAnswerTime), 2);
            int bonus = (int)Math.Round(dif * per);
            return minPoints + bonus;
        }
    }
}
