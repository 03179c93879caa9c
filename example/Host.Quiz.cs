using System.Windows.Controls;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.PropertiesPanelUI;

namespace WPFPropertiesPanel.Example
{
    /// <summary>
    /// The quiz sections, for the quiz the editor stand-in holds: the panel's view model owns the quiz (name, graded,
    /// results and the questions) and shows the editor's quiz on each UpdateUI.
    /// </summary>
    public partial class Host
    {
        partial void CreateQuiz()
        {
            // The selected quiz: a multiple-choice question whose second answer is correct, and a true/false question.
            var questions = Editor.PropertiesPanel.Questions;
            questions.Add(new EditorQuizQuestion { Type = QuestionType.MultipleChoice, Text = "Which tab shows a clip's effects?", CorrectAnswer = 1,
                                                   Answers = { "Audio", "Visual", "Cursor" } });
            questions.Add(new EditorQuizQuestion { Type = QuestionType.TrueFalse, Text = "A callout can have text." });
        }

        partial void AddQuizViews(Panel views)
        {
            var quiz = new StackPanel { DataContext = Panel };
            quiz.Children.Add(new PropertiesPanelQuizGeneralSection());
            var questions = new ItemsControl();
            questions.SetBinding(ItemsControl.ItemsSourceProperty, "Questions");
            quiz.Children.Add(questions);
            var add = new Button { Content = "Add question" };
            add.SetBinding(Button.CommandProperty, "AddQuestionCommand");
            quiz.Children.Add(add);
            views.Children.Add(quiz);
        }
    }
}
