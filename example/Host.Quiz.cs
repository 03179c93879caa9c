using System.Windows.Controls;
using WPFPropertiesPanel.PropertiesPanelUI;

namespace WPFPropertiesPanel.Example
{
    /// <summary>
    /// The quiz sections. Their view models (the quiz owner with its name, graded and results, and QuizQuestion) come
    /// with the panel's view model, so the sections are shown without one: the quiz name's empty-text check works,
    /// the rest waits for the panel.
    /// </summary>
    public partial class Host
    {
        partial void AddQuizViews(Panel views)
        {
            var quiz = new StackPanel { DataContext = null };
            quiz.Children.Add(new PropertiesPanelQuizGeneralSection());
            quiz.Children.Add(new PropertiesPanelQuizQuestionHeader());
            quiz.Children.Add(new PropertiesPanelQuizFeedbackSection());
            views.Children.Add(quiz);
        }
    }
}
