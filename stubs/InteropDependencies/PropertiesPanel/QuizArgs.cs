// Stand-in for the host's quiz types (InteropDependencies.PropertiesPanel): the question types and the selected quiz as
// the editor hands it to the panel with UpdateUI.
using System.Collections.Generic;

namespace InteropDependencies.PropertiesPanel
{
    public enum QuestionType { MultipleChoice, FillInTheBlank, Poll, TrueFalse }

    public class QuizEventArgs
    {
        public long QuizID { get; set; }
        public string QuizName { get; set; }
        public bool QuizGraded { get; set; }
        public bool QuizResults { get; set; }
        public List<QuizQuestionArgs> Questions { get; set; } = new List<QuizQuestionArgs>();
    }

    public class QuizQuestionArgs
    {
        public QuestionType Type { get; set; }
        public string Text { get; set; }
        public List<string> Answers { get; set; } = new List<string>();
        /// <summary>Index of the correct answer; -1 when none is marked.</summary>
        public int CorrectAnswer { get; set; } = -1;
        /// <summary>The answer of a true/false question.</summary>
        public bool IsTrue { get; set; } = true;
        public bool DisplaysFeedback { get; set; }
        public bool IsCollapsed { get; set; }
        public QuizFeedbackArgs CorrectFeedback { get; set; } = new QuizFeedbackArgs();
        public QuizFeedbackArgs IncorrectFeedback { get; set; } = new QuizFeedbackArgs();
    }

    public class QuizFeedbackArgs
    {
        public string Text { get; set; }
        public FeedbackActionType Action { get; set; }
        public string Url { get; set; }
        public double JumpTime { get; set; }
        /// <summary>The marker to jump to; null when none is chosen.</summary>
        public string MarkerUuid { get; set; }
    }
}
