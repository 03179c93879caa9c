/*
 * A WPF user control that holds the settings of a quiz feedback action as dependency properties:
 * an action type and a URL as strings, a time as a long, a marker list with a selected marker, and
 * three flags named ShowUrl, ShowTime and ShowMarker that start false. The constructor loads the
 * control's markup through InitializeComponent, and every other member is a registered property
 * with a plain CLR wrapper. The values live in the dependency property system, so bindings or code
 * can set them. The warning about missing XML doc comments is off until the end of the file.
 */
#pragma warning disable 1591
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.ViewModel;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
  /// <summary>
  /// Interaction logic for PropertiesPanelQuizFeedbackActionOptions.xaml
  /// </summary>
  public partial class PropertiesPanelQuizFeedbackActionOptions : UserControl
  {
    public PropertiesPanelQuizFeedbackActionOptions()
    {
      InitializeComponent();
    }
    public static readonly DependencyProperty FeedbackActionTypeProperty = DependencyProperty.Register("FeedbackActionType", typeof(string), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(""));
    public string FeedbackActionType
    {
      // These wrappers only forward to GetValue and SetValue, and WPF bindings and XAML set the
      // registered property directly, so any logic added to the accessors would be skipped in
      // those cases.
      get { return (string)GetValue(FeedbackActionTypeProperty); }
      set { SetValue(FeedbackActionTypeProperty, value); }
    }
    public static readonly DependencyProperty UrlProperty = DependencyProperty.Register("Url", typeof(string), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(""));
    public string Url
    {
      get { return (string)GetValue(UrlProperty); }
      set { SetValue(UrlProperty, value); }
    }
    public static readonly DependencyProperty ShowUrlProperty = DependencyProperty.Register("ShowUrl", typeof(bool), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(false));
    public bool ShowUrl
    {
      get { return (bool)GetValue(ShowUrlProperty); }
      set { SetValue(ShowUrlProperty, value); }
    }
    public static readonly DependencyProperty ShowTimeProperty = DependencyProperty.Register("ShowTime", typeof(bool), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(false));
    public bool ShowTime
    {
      get { return (bool)GetValue(ShowTimeProperty); }
      set { SetValue(ShowTimeProperty, value); }
    }
    /// <summary>
    /// The default is written as 0L because the metadata default must match the registered long
    /// type exactly, and a plain 0 is an int, which would make registration throw.
    /// </summary>
    public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(long), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(0L));
    public long Time
    {
      get { return (long)GetValue(TimeProperty); }
      set { SetValue(TimeProperty, value); }
    }
    /// <summary>
    /// Markers starts as null, because a collection given as the metadata default would be one
    /// object shared by every instance of this control.
    /// </summary>
    public static readonly DependencyProperty MarkersProperty = DependencyProperty.Register("Markers", typeof(ObservableCollection<MarkerItem>), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(null));
    public ObservableCollection<MarkerItem> Markers
    {
      get { return (ObservableCollection<MarkerItem>)GetValue(MarkersProperty); }
      set { SetValue(MarkersProperty, value); }
    }
    /// <summary>
    /// SelectedMarker is stored separately from Markers, and nothing here checks that it is an item
    /// of that collection.
    /// </summary>
    public static readonly DependencyProperty SelectedMarkerProperty = DependencyProperty.Register("SelectedMarker", typeof(MarkerItem), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(null));
    public MarkerItem SelectedMarker
    {
      get { return (MarkerItem)GetValue(SelectedMarkerProperty); }
      set { SetValue(SelectedMarkerProperty, value); }
    }
    public static readonly DependencyProperty ShowMarkerProperty = DependencyProperty.Register("ShowMarker", typeof(bool), typeof(PropertiesPanelQuizFeedbackActionOptions), new PropertyMetadata(false));
    public bool ShowMarker
    {
      get { return (bool)GetValue(ShowMarkerProperty); }
      set { SetValue(ShowMarkerProperty, value); }
    }
  }
}

#pragma warning restore 1591
