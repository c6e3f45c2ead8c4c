/*
 * String constants for [InjectComponent]; the graph matches each exactly against descendant
 * GameObject names, breadth-first, and takes the nearest one that holds the field's type.
 */
namespace Fenremex.Core.IOC {

	/// <summary>
	/// Names of child objects taken by [InjectComponent].
	/// </summary>
	public static class ComponentId {
		public const string QuestionContainer = "QuestionContainer";
		public const string ImageContainer = "ImageContainer";
		public const string AnswerContainer = "AnswerContainer";
		public const string PensContainer = "PensContainer";
		public const string ImageAnswerButton = "ImageAnswerButton";
		public const string MemoryQuestionManager = "MemoryQuestionManager";
	}
}
