// Stand-in for the maker's dialog wrappers (WPFCommonFiles.Interfaces): the main window, and a reusable dialog
// that asks for one line of text in a plain window.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Interfaces
{
    public interface IApplicationMainWindowWrapper
    {
        Window Window { get; }
    }

    public partial interface IReusableDialogWrapper
    {
        string ShowModal(Window owner, string title, string label, IEnumerable<ValidationRule> validationRules, int maxLength, string initialText);
    }

    public class ApplicationMainWindowWrapper : IApplicationMainWindowWrapper
    {
        public Window Window => Application.Current?.MainWindow;
    }

    public partial class ReusableDialogWrapper : IReusableDialogWrapper
    {
        /// <summary>Returns the text typed, or null when the dialog is cancelled; OK stays disabled while a rule fails.</summary>
        public string ShowModal(Window owner, string title, string label, IEnumerable<ValidationRule> validationRules, int maxLength, string initialText)
        {
            var rules = validationRules?.ToList() ?? new List<ValidationRule>();
            var textBox = new TextBox { Text = initialText, MaxLength = maxLength };
            var error = new TextBlock();
            var ok = new Button { Content = "OK", IsDefault = true };
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = label });
            panel.Children.Add(textBox);
            panel.Children.Add(error);
            panel.Children.Add(ok);
            var window = new Window { Title = title, Owner = owner, Content = panel, SizeToContent = SizeToContent.WidthAndHeight };
            textBox.TextChanged += (s, e) =>
            {
                var failed = rules.Select(r => r.Validate(textBox.Text, CultureInfo.CurrentCulture)).FirstOrDefault(r => !r.IsValid);
                error.Text = failed?.ErrorContent as string;
                ok.IsEnabled = failed == null;
            };
            ok.Click += (s, e) => window.DialogResult = true;
            return window.ShowDialog() == true ? textBox.Text : null;
        }
    }
}
