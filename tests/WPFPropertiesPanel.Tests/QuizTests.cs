/*
 * Checks the quiz part of the panel view model against the editor object. Setting a panel property
 * or running a question or answer command writes to the editor, and the asserts read either side.
 * Each test starts from one marker and two questions, the first with answers A, B and C and B
 * marked correct, selected as a quiz so the panel loads them.
 */
using System.Linq;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The quiz as the example joins it: the panel's view model owns it and shows the editor stand-in's quiz on
    /// each UpdateUI; its questions and answers send each change to the editor.</summary>
    public class QuizTests
    {
        private readonly JoinedPanel _joined = new JoinedPanel();
        private EditorPropertiesPanel Editor => _joined.Editor.PropertiesPanel;
        private PropertiesPanelViewModel Panel => _joined.Panel;
        private QuizQuestion First => Panel.Questions[0];

        public QuizTests()
        {
            // The marker's Uuid, "intro", is what a feedback jump to it sends to the editor.
            Editor.Markers.Add(new Marker { Name = "Intro", Id = new ObjectId(7), Uuid = "intro" });
            // CorrectAnswer is an index, so 1 marks B.
            Editor.Questions.Add(new EditorQuizQuestion { Text = "First", Answers = { "A", "B", "C" }, CorrectAnswer = 1 });
            Editor.Questions.Add(new EditorQuizQuestion { Text = "Second", Type = QuestionType.TrueFalse });
            // Selecting the quiz is what makes the panel load the questions the tests read.
            _joined.Editor.Selection.Select(SelectionKind.Quiz);
        }

        private QuestionAnswers Answer(int index) => First.QuestionAnswers[index];

        [Fact]
        public void NamesTheQuizAndSetsGradedAndResults()
        {
            // The quiz name starts as "Quiz", and each setter below writes through to the editor.
            Assert.Equal("Quiz", Panel.QuizName);
            Panel.QuizName = "Final";
            Panel.QuizGraded = false;
            Panel.QuizResults = false;
            Assert.Equal(("Final", false, false), (Editor.QuizName, Editor.QuizGraded, Editor.QuizResults));
            Panel.PreviewQuizCommand.Execute(null);
            Assert.Equal(1, Editor.QuizPreviews);
        }

        [Fact]
        public void AddsEditsReordersAndDeletesQuestions()
        {
            Panel.AddQuestionCommand.Execute(null);
            Assert.Equal(3, Panel.Questions.Count);
            First.QuestionText = "Renamed";
            Assert.Equal("Renamed", Editor.Questions[0].Text);
            // The first question can't move up, and the last one, just added, can't move down.
            Assert.False(First.MoveQuestionUpCommand.CanExecute(null));
            Assert.False(Panel.Questions[2].MoveQuestionDownCommand.CanExecute(null));
            First.MoveQuestionDownCommand.Execute(null);
            Assert.Equal(new[] { "Second", "Renamed" }, Panel.Questions.Take(2).Select(q => q.QuestionText));
            // Deletes the question added above, leaving the editor with its original two.
            Panel.Questions[2].DeleteQuizQuestionCommand.Execute(null);
            Assert.Equal(2, Editor.Questions.Count);
            First.PanelIsCollapsed = true;
            Assert.True(Editor.Questions[0].IsCollapsed);
        }

        [Fact]
        public void ChangingTheTypeStartsTheAnswersAgain()
        {
            First.SelectedQuestionType = QuestionType.FillInTheBlank;
            Assert.Equal(new[] { EditorPropertiesPanel.DefaultQuizAnswerText }, Editor.Questions[0].Answers);
            Assert.Equal(QuestionType.FillInTheBlank, First.SelectedQuestionType);
            // One default answer, plus the add-answer entry that follows it.
            Assert.Equal(2, First.QuestionAnswers.Count);
            Assert.True(First.QuestionAnswers[1].IsAddAnswerItem);
        }

        [Fact]
        public void AddsEditsReordersRemovesAndMarksAnswers()
        {
            // Index 3 is the add-answer entry after A, B and C. Typing into it makes a fourth
            // answer, cut to MaxAnswerTextLength on both sides.
            First.QuestionAnswers[3].AnswerTextChangedCommand.Execute(null);
            First.QuestionAnswers[3].AnswerText = new string('x', 300);
            Assert.Equal(EditorPropertiesPanel.MaxAnswerTextLength, Editor.Questions[0].Answers[3].Length);
            Assert.Equal(EditorPropertiesPanel.MaxAnswerTextLength, Answer(3).AnswerText.Length);
            Answer(0).AnswerText = "A2";
            // Moving B down swaps it with C, and the correct index follows B from 1 to 2.
            Answer(1).MoveAnswerDownCommand.Execute(null);
            Assert.Equal(new[] { "A2", "C", "B" }, Editor.Questions[0].Answers.Take(3));
            Assert.Equal(2, Editor.Questions[0].CorrectAnswer);
            Assert.True(Answer(2).IsCorrect);
            // Only one answer is correct at a time, so marking A2 clears B's mark.
            Answer(0).IsCorrect = true;
            Assert.Equal(0, Editor.Questions[0].CorrectAnswer);
            Assert.False(Answer(2).IsCorrect);
            // Deleting the correct answer leaves none marked, which the editor holds as -1.
            Answer(0).DeleteAnswerCommand.Execute(null);
            Assert.Equal(-1, Editor.Questions[0].CorrectAnswer);
            Assert.Equal(new[] { "C", "B" }, First.QuestionAnswers.Take(2).Select(a => a.AnswerText));
            Answer(1).AnswerText = "";
            Assert.Equal(new[] { "C" }, Editor.Questions[0].Answers.Take(1));
        }

        [Fact]
        public void AtTheMostAnswersTheLastButOneStillMovesDown()
        {
            // Answers are written straight to the editor from index 3 up to the limit, and the
            // panel's answers still follow them.
            for (int i = 3; i < EditorPropertiesPanel.MaxQuizAnswers; i++)
            {
                Editor.ChangeQuizAnswerText(0, i, "Answer " + i);
            }
            // At MaxQuizAnswers there is no add-answer entry, so the last real answer can't move
            // down while the one before it can.
            Assert.DoesNotContain(First.QuestionAnswers, a => a.IsAddAnswerItem);
            Assert.True(Answer(EditorPropertiesPanel.MaxQuizAnswers - 2).MoveAnswerDownCommand.CanExecute(null));
            Assert.False(Answer(EditorPropertiesPanel.MaxQuizAnswers - 1).MoveAnswerDownCommand.CanExecute(null));
        }

        [Fact]
        public void FeedbackAndItsActionGoToTheEditor()
        {
            First.DisplayFeedback = true;
            First.CorrectFeedback = "Well done";
            First.CorrectFeedbackAction = FeedbackActionType.JumpToMarker;
            // The marker is chosen from the panel's own list, and the editor gets its Uuid.
            First.CorrectMarker = Panel.Markers.Single();
            First.IncorrectFeedbackAction = FeedbackActionType.JumpToTime;
            First.IncorrectTime = 12.5;
            var question = Editor.Questions[0];
            Assert.True(question.DisplaysFeedback);
            Assert.Equal(("Well done", FeedbackActionType.JumpToMarker, "intro"), (question.CorrectFeedback.Text, question.CorrectFeedback.Action, question.CorrectFeedback.MarkerUuid));
            Assert.Equal((FeedbackActionType.JumpToTime, 12.5), (question.IncorrectFeedback.Action, question.IncorrectFeedback.JumpTime));
            // Changing the incorrect action to a URL leaves the correct side's marker as it was.
            First.IncorrectFeedbackAction = FeedbackActionType.GoToUrl;
            First.IncorrectUrl = "http://example.com";
            Assert.Equal("http://example.com", question.IncorrectFeedback.Url);
            Assert.Same(Panel.Markers.Single(), First.CorrectMarker);
        }
    }
}
