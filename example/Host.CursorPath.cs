/*
 * Wires the cursor tab. CreateCursorPath turns on the custom-cursor feature, gives the recorded
 * cursor its own opacity, scale and smoothing values, and builds the cursor image, selection,
 * hotspot, replacement and smoothing models that feed CursorSectionViewModel. One
 * CursorPathEditCoordinator is shared by the view changer and the cursor section. CursorSection
 * also takes the fifteen cursor and click models, so CreateCursorEffects must already have run.
 * AddCursorPathViews adds controls acting as the editor: a select button, a list of path points
 * and a playhead slider kept in step with CursorImages.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EditorHost;
using FeatureSwitching;
using InteropDependencies.PropertiesPanel;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.CursorPath;
using WPFPropertiesPanel.CursorPath;
using WPFPropertiesPanel.CursorSmoothing;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Services;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The cursor tab: cursor opacity and scale, the cursor path, cursor smoothing and the cursor images.</summary>
    public partial class Host
    {
        public PropertiesPanelVisualStateViewModel PropertiesPanelVisualState { get; private set; }
        public PropertiesPanelViewChanger PropertiesPanelViewChanger { get; private set; }
        public CursorSectionViewModel CursorSection { get; private set; }

        partial void CreateCursorPath()
        {
            var panel = Editor.PropertiesPanel;
            var interop = Editor.Interop;
            // Dispatcher.CurrentDispatcher is the calling thread's dispatcher, so this method has
            // to run on the UI thread for the service to reach the WPF controls.
            var dispatcher = new DispatcherService(Dispatcher.CurrentDispatcher);
            var filters = new SupportedFileExtensionFilterBuilder();
            var dialogs = new CursorImageDialogDisplayer();
            // One coordinator instance goes to both PropertiesPanelViewChanger and CursorSection.
            var coordinator = new CursorPathEditCoordinator(interop);
            // Switched on before the cursor models that receive Editor.Features are constructed.
            Editor.Features.Switches[FeatureSwitchNames.CustomCursors] = true;
            // The recording's own cursor: fully opaque, at its size, not smoothed.
            panel.SetOwnValues(EditorCursor.RecordedCursor, (PropertyType.CursorMediaOpacity, 1.0), (PropertyType.CursorMediaScale, 1.0),
                               (PropertyType.CursorSmoothingEasing, 0.0), (PropertyType.CursorSmoothingLingering, 0.0),
                               (PropertyType.CursorSmoothingDelay, 0.0), (PropertyType.CursorSmoothingDuration, 0.0));

            // The same image instance is passed to the selection, hotspot and replacement models.
            var images = new CursorBitmapImages(interop, dispatcher);
            var selection = new CursorSelectionViewModel(interop, images, EventAggregator, Editor.Features, filters, dialogs);
            var editHotspot = new CursorEditHotspotViewModel(interop, EventAggregator, images);
            // Replacement takes the selection and hotspot models built just above, so they must
            // exist first.
            var replacement = new CursorReplacementViewModel(interop, filters, Editor.Features, SelectedTabManager, TimelineSelectionState, EventAggregator,
                                                             dialogs, images, selection, editHotspot);
            var smoothing = new CursorSmoothingViewModel(panel, PropertySetterProvider);
            PropertiesPanelVisualState = new PropertiesPanelVisualStateViewModel(EventAggregator);
            // Needs the visual-state model from the previous line.
            PropertiesPanelViewChanger = new PropertiesPanelViewChanger(TimelineSelectionState, PropertiesPanelVisualState, SelectedTabManager, coordinator);
            // CursorHighlight through RightClickWarp are null here unless CreateCursorEffects has
            // run.
            CursorSection = new CursorSectionViewModel(panel, PropertySetterProvider, interop, coordinator, Editor.Features, dispatcher, SelectedTabManager,
                                                       TimelineSelectionState, PropertiesPanelViewChanger, HeaderTitle, Editor.EditAllAnimations,
                                                       Editor.HistoryFreezer, CursorHighlight, CursorMagnify, CursorSpotlight, smoothing,
                                                       LeftClickRings, LeftClickRipple, LeftClickScope, LeftClickSound, LeftClickTarget, LeftClickWarp,
                                                       RightClickRings, RightClickRipple, RightClickScope, RightClickSound, RightClickTarget, RightClickWarp,
                                                       replacement);
        }

        /// <summary>Selects the recording: a video clip with a recorded cursor path of five points and two recorded cursors.</summary>
        private void SelectRecording() => Editor.Selection.Select(SelectionKind.VideoClip);

        partial void AddCursorPathViews(Panel views)
        {
            // The editor's part: selecting the recording, its cursor path points while the path is edited, and the playhead.
            var path = Editor.Interop.CursorPath;
            var images = Editor.Interop.CursorImages;
            var select = new Button { Content = "Editor: select the recording" };
            select.Click += (s, e) => SelectRecording();
            // Items 0 to 4 are the indexes of the recording's five path points; Extended mode
            // allows several to be selected at once.
            var points = new ListBox { SelectionMode = SelectionMode.Extended, ItemsSource = Enumerable.Range(0, 5).ToList() };
            // Every selection change sends the full current set, e.g. items 1 and 3 give [1, 3],
            // and an empty array once nothing is selected.
            points.SelectionChanged += (s, e) => path.SelectPoints(points.SelectedItems.Cast<int>().ToArray());
            // Leaving edit mode clears the list, which raises SelectionChanged and so sends an
            // empty array to SelectPoints.
            path.EditingModeChanged += (s, e) => { if (!path.IsEditing) points.UnselectAll(); };
            var playhead = new Slider { Minimum = 0, Maximum = 300, IsSnapToTickEnabled = true, TickFrequency = 1 };
            // The comparison stops an echo: when images.Changed sets the slider to the current
            // playhead, the value already matches and MovePlayhead is not called again.
            playhead.ValueChanged += (s, e) => { if ((long)e.NewValue != images.Playhead) images.MovePlayhead((long)e.NewValue); };
            images.Changed += (s, e) => playhead.Value = images.Playhead;
            views.Children.Add(select);
            views.Children.Add(new TextBlock { Text = "Editor: cursor path points (while editing)" });
            views.Children.Add(points);
            views.Children.Add(new TextBlock { Text = "Editor: playhead" });
            views.Children.Add(playhead);
            views.Children.Add(new ContentControl { Content = CursorSection });
        }
    }
}
