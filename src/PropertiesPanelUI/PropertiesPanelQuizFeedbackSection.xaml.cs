/*
 * A WPF user control for the quiz feedback section; its constructor only loads its markup, and it
 * declares no members of its own.
 */
#pragma warning disable 1591
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
  /// <summary>
  /// Interaction logic for PropertiesPanelQuizFeedbackSection.xaml
  /// </summary>
  public partial class PropertiesPanelQuizFeedbackSection : UserControl
  {
    public PropertiesPanelQuizFeedbackSection()
    {
      InitializeComponent();
    }
  }
}

#pragma warning restore 1591
