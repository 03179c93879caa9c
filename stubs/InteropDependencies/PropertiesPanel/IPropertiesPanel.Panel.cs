// Stand-in for the host's IPropertiesPanel: the members the panel's own view model and its quiz questions call.
using System;
using InteropDependencies.Thumbnail;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Raised with the editor's state of the selection; the panel hands each group to its sections.</summary>
        event EventHandler<UpdateUIEventArgs> UpdateUI;
        /// <summary>A thumbnail the editor made (of a file, or of a marker's frame, then with its MediaId).</summary>
        event EventHandler<ThumbnailLoadedEventArgs> ParameterThumbnailLoaded;

        void ChangeQuizName(string name);
        void ChangeQuizGraded(bool graded);
        void ChangeQuizResults(bool results);
        /// <summary>Adds a multiple-choice question with one answer of the default text.</summary>
        void AddQuizQuestion();
        void PreviewQuiz();
        int GetMaxQuizNameLength();
        /// <summary>The most answers a question may have.</summary>
        int GetMaxQuizAnswers();
        int GetMaxQuestionTextLength();
        int GetMaxAnswersTextLength();
        string GetDefaultQuizAnswerText();
        bool IsQuizGraded();
        void DeleteQuizQuestion(int questionIndex);
        void SwapQuestionIndex(int questionIndex, int otherQuestionIndex);
        void ChangeQuestionIsCollapsed(int questionIndex, bool isCollapsed);
        /// <summary>A new type starts with one answer of the default text (none for true/false) and no correct answer.</summary>
        void ChangeQuestionType(int questionIndex, QuestionType questionType);
        void ChangeQuestionText(int questionIndex, string text);
        void ChangeQuestionDisplaysFeedback(int questionIndex, bool displaysFeedback);
        void ChangeQuestionFeedbackText(int questionIndex, bool correct, string text);
        void ChangeQuestionFeedbackAction(int questionIndex, bool correct, FeedbackActionType action);
        void ChangeQuestionFeedbackUrl(int questionIndex, bool correct, string url);
        void ChangeQuestionFeedbackJumpTime(int questionIndex, bool correct, double seconds);
        void ChangeQuestionFeedbackMarkerId(int questionIndex, bool correct, string markerUuid);
        /// <summary>The answer of a true/false question.</summary>
        void SetQuizCorrectAnswer(int questionIndex, bool isTrue);
        void SetQuizCorrectAnswer(int questionIndex, int answerIndex);
        /// <summary>An answer index one past the last answer adds an answer.</summary>
        void ChangeQuizAnswerText(int questionIndex, int answerIndex, string text);
        void RemoveQuizAnswer(int questionIndex, int answerIndex);
        void SwapQuizAnswerIndex(int questionIndex, int answerIndex, int otherAnswerIndex);
        void MoveQuizAnswerIndex(int questionIndex, int oldAnswerIndex, int newAnswerIndex);
    }
}
