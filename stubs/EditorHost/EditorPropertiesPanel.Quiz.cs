// Plain stand-in of the editor's quiz: name, grading, results and questions with their answers and feedback. It
// changes the quiz as the panel asks (a change to the value it already holds changes nothing) and then sends the panel
// its state again.
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public class EditorQuizFeedback
    {
        public string Text { get; set; } = string.Empty;
        public FeedbackActionType Action { get; set; }
        public string Url { get; set; } = string.Empty;
        public double JumpTime { get; set; }
        public string MarkerUuid { get; set; }
    }

    public class EditorQuizQuestion
    {
        public QuestionType Type { get; set; }
        public string Text { get; set; } = string.Empty;
        public List<string> Answers { get; } = new List<string>();
        /// <summary>Index of the correct answer; -1 when none is marked.</summary>
        public int CorrectAnswer { get; set; } = -1;
        /// <summary>The correct answer of a true/false question.</summary>
        public bool IsTrue { get; set; } = true;
        public bool DisplaysFeedback { get; set; }
        public bool IsCollapsed { get; set; }
        public EditorQuizFeedback CorrectFeedback { get; } = new EditorQuizFeedback();
        public EditorQuizFeedback IncorrectFeedback { get; } = new EditorQuizFeedback();
    }

    public partial class EditorPropertiesPanel
    {
        public const int MaxQuizNameLength = 100;
        public const int MaxQuizAnswers = 6;
        public const int MaxQuestionTextLength = 500;
        public const int MaxAnswerTextLength = 200;
        public const string DefaultQuizAnswerText = "Answer";

        public long QuizID { get; set; } = 1;
        public string QuizName { get; set; } = "Quiz";
        public bool QuizGraded { get; set; } = true;
        public bool QuizResults { get; set; } = true;
        public List<EditorQuizQuestion> Questions { get; } = new List<EditorQuizQuestion>();
        public int QuizPreviews { get; private set; }

        private static string Clip(string text, int max) => text == null || text.Length <= max ? text : text.Substring(0, max);
        private EditorQuizFeedback Feedback(int questionIndex, bool correct) =>
            correct ? Questions[questionIndex].CorrectFeedback : Questions[questionIndex].IncorrectFeedback;

        /// <summary>Sets a value of the quiz; when it changed, the panel is sent the quiz again.</summary>
        private void ChangeQuiz<T>(T current, T value, System.Action<T> set)
        {
            if (!EqualityComparer<T>.Default.Equals(current, value))
            {
                Change(() => set(value));
            }
        }

        public int GetMaxQuizNameLength() => MaxQuizNameLength;
        public int GetMaxQuizAnswers() => MaxQuizAnswers;
        public int GetMaxQuestionTextLength() => MaxQuestionTextLength;
        public int GetMaxAnswersTextLength() => MaxAnswerTextLength;
        public string GetDefaultQuizAnswerText() => DefaultQuizAnswerText;
        public bool IsQuizGraded() => QuizGraded;

        public void ChangeQuizName(string name) => ChangeQuiz(QuizName, Clip(name, MaxQuizNameLength), v => QuizName = v);
        public void ChangeQuizGraded(bool graded) => ChangeQuiz(QuizGraded, graded, v => QuizGraded = v);
        public void ChangeQuizResults(bool results) => ChangeQuiz(QuizResults, results, v => QuizResults = v);
        public void PreviewQuiz() => QuizPreviews++;

        public void AddQuizQuestion()
        {
            Questions.Add(new EditorQuizQuestion { Answers = { DefaultQuizAnswerText } });
            RefreshPanel();
        }

        public void DeleteQuizQuestion(int questionIndex)
        {
            Questions.RemoveAt(questionIndex);
            RefreshPanel();
        }

        public void SwapQuestionIndex(int questionIndex, int otherQuestionIndex)
        {
            (Questions[questionIndex], Questions[otherQuestionIndex]) = (Questions[otherQuestionIndex], Questions[questionIndex]);
            RefreshPanel();
        }

        public void ChangeQuestionIsCollapsed(int questionIndex, bool isCollapsed) =>
            ChangeQuiz(Questions[questionIndex].IsCollapsed, isCollapsed, v => Questions[questionIndex].IsCollapsed = v);

        /// <summary>A new type starts with one default answer (none for true/false) and no correct answer.</summary>
        public void ChangeQuestionType(int questionIndex, QuestionType questionType) =>
            ChangeQuiz(Questions[questionIndex].Type, questionType, v =>
            {
                var question = Questions[questionIndex];
                question.Type = v;
                question.Answers.Clear();
                if (v != QuestionType.TrueFalse)
                {
                    question.Answers.Add(DefaultQuizAnswerText);
                }
                question.CorrectAnswer = -1;
            });

        public void ChangeQuestionText(int questionIndex, string text) =>
            ChangeQuiz(Questions[questionIndex].Text, Clip(text, MaxQuestionTextLength), v => Questions[questionIndex].Text = v);
        public void ChangeQuestionDisplaysFeedback(int questionIndex, bool displaysFeedback) =>
            ChangeQuiz(Questions[questionIndex].DisplaysFeedback, displaysFeedback, v => Questions[questionIndex].DisplaysFeedback = v);
        public void ChangeQuestionFeedbackText(int questionIndex, bool correct, string text) =>
            ChangeQuiz(Feedback(questionIndex, correct).Text, text, v => Feedback(questionIndex, correct).Text = v);
        public void ChangeQuestionFeedbackAction(int questionIndex, bool correct, FeedbackActionType action) =>
            ChangeQuiz(Feedback(questionIndex, correct).Action, action, v => Feedback(questionIndex, correct).Action = v);
        public void ChangeQuestionFeedbackUrl(int questionIndex, bool correct, string url) =>
            ChangeQuiz(Feedback(questionIndex, correct).Url, url, v => Feedback(questionIndex, correct).Url = v);
        public void ChangeQuestionFeedbackJumpTime(int questionIndex, bool correct, double seconds) =>
            ChangeQuiz(Feedback(questionIndex, correct).JumpTime, seconds, v => Feedback(questionIndex, correct).JumpTime = v);
        public void ChangeQuestionFeedbackMarkerId(int questionIndex, bool correct, string markerUuid) =>
            ChangeQuiz(Feedback(questionIndex, correct).MarkerUuid, markerUuid, v => Feedback(questionIndex, correct).MarkerUuid = v);
        public void SetQuizCorrectAnswer(int questionIndex, bool isTrue) =>
            ChangeQuiz(Questions[questionIndex].IsTrue, isTrue, v => Questions[questionIndex].IsTrue = v);
        public void SetQuizCorrectAnswer(int questionIndex, int answerIndex) =>
            ChangeQuiz(Questions[questionIndex].CorrectAnswer, answerIndex, v => Questions[questionIndex].CorrectAnswer = v);

        /// <summary>Text past the last answer adds an answer, as the add-answer row does.</summary>
        public void ChangeQuizAnswerText(int questionIndex, int answerIndex, string text)
        {
            var answers = Questions[questionIndex].Answers;
            text = Clip(text, MaxAnswerTextLength);
            if (answerIndex == answers.Count)
            {
                answers.Add(text);
                RefreshPanel();
            }
            else
            {
                ChangeQuiz(answers[answerIndex], text, v => answers[answerIndex] = v);
            }
        }

        /// <summary>Removing the correct answer leaves none marked; the mark of a later answer moves with it.</summary>
        public void RemoveQuizAnswer(int questionIndex, int answerIndex)
        {
            var question = Questions[questionIndex];
            question.Answers.RemoveAt(answerIndex);
            if (question.CorrectAnswer == answerIndex)
            {
                question.CorrectAnswer = -1;
            }
            else if (question.CorrectAnswer > answerIndex)
            {
                question.CorrectAnswer--;
            }
            RefreshPanel();
        }

        public void SwapQuizAnswerIndex(int questionIndex, int answerIndex, int otherAnswerIndex) =>
            MoveQuizAnswerIndex(questionIndex, answerIndex, otherAnswerIndex);

        /// <summary>Moves an answer to another place; the correct mark stays with its answer.</summary>
        public void MoveQuizAnswerIndex(int questionIndex, int oldAnswerIndex, int newAnswerIndex)
        {
            var question = Questions[questionIndex];
            var marks = question.Answers.Select((a, i) => i == question.CorrectAnswer).ToList();
            var answer = question.Answers[oldAnswerIndex];
            question.Answers.RemoveAt(oldAnswerIndex);
            question.Answers.Insert(newAnswerIndex, answer);
            var mark = marks[oldAnswerIndex];
            marks.RemoveAt(oldAnswerIndex);
            marks.Insert(newAnswerIndex, mark);
            question.CorrectAnswer = marks.IndexOf(true);
            RefreshPanel();
        }

        /// <summary>The quiz as the editor hands it to the panel.</summary>
        public QuizEventArgs GetQuizArgs() => new QuizEventArgs
        {
            QuizID = QuizID, QuizName = QuizName, QuizGraded = QuizGraded, QuizResults = QuizResults,
            Questions = Questions.Select(q => new QuizQuestionArgs
            {
                Type = q.Type, Text = q.Text, Answers = q.Answers.ToList(), CorrectAnswer = q.CorrectAnswer, IsTrue = q.IsTrue,
                DisplaysFeedback = q.DisplaysFeedback, IsCollapsed = q.IsCollapsed,
                CorrectFeedback = FeedbackArgs(q.CorrectFeedback), IncorrectFeedback = FeedbackArgs(q.IncorrectFeedback)
            }).ToList()
        };

        private static QuizFeedbackArgs FeedbackArgs(EditorQuizFeedback feedback) => new QuizFeedbackArgs
        {
            Text = feedback.Text, Action = feedback.Action, Url = feedback.Url, JumpTime = feedback.JumpTime, MarkerUuid = feedback.MarkerUuid
        };
    }
}
