using System;
using System.Linq;
using Fenremex.Core;
using Fenremex.Core.IOC;

namespace Fenremex.App.QuestionType_Open
{
    public class OpenQuestionModel
    {
        public OpenAnswerModel[] answers;

        public bool isAnswered { get; private set; }
        public bool isPreferredAnswered { get; private set; }

        public string preferred { get; private set; }



        public bool UserAnswered(string givenAnswer)
        {
            // The input is trimmed, then compared to every accepted answer with a current-culture,
            // case-ignoring comparison.
            ExtensionMethods.AnswerString fancyAnswer = givenAnswer.Trim();
            var isCorreect = answers.Any(a => fancyAnswer.Equals(a.answer, StringComparison.CurrentCultureIgnoreCase));

            // First throws InvalidOperationException when no answer is marked preferred.
            this.preferred = answers.Where(a => a.is_preferred).First().answer;

            // user preferred this time?
            this.isPreferredAnswered = isCorreect && fancyAnswer.Equals(this.preferred, StringComparison.CurrentCultureIgnoreCase);

            // we are done, now ready to be queried for
            this.isAnswered = true;

            return isCorreect;
        }
    }

    [Singleton]
    public class OpenQuestionModelBuilder
    {
        [Inject]
        public OpenQuestionModelBuilder()
        {

        }


        public OpenQuestionModel Build(SimpleJson.JsonObject data)
        {
            // Fills answers from the JSON; the graded state stays false until UserAnswered runs.
            OpenQuestionModel model = SimpleJson.SimpleJSON.DeserializeObject<OpenQuestionModel>(data);
            return model;
        }
    }
}
