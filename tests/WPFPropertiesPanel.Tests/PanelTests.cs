/*
 * Builds the properties panel view model the way the program joins it, then checks what it shows
 * for each kind of selection made in the Editor. JoinedPanel creates the panel first and
 * afterwards sets its selection state, callout state, tab manager, view changer and effect
 * modifier. All of these share one selection state, one event aggregator and the editor's
 * PropertiesPanel. PanelTests gives the editor effects (one marked unsupported), transitions, two
 * behaviours with one name and a marker. Each test then calls Editor.Selection.Select and reads
 * back the panel, the selection state, the tabs or the visual state. PresetStandIn and
 * FileDialogAnswer are small interface implementations that the effect tests pass to their view
 * models.
 */
using System.Collections.Generic;
using System.Linq;
using EditorHost;
using InteropDependencies.Effects;
using Prism.Events;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Events;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The panel's view model as the example makes it: created first with the editor stand-in, then handed the
    /// selection logic; the editor's selection reaches it through UpdateUI.</summary>
    internal class JoinedPanel
    {
        public readonly Editor Editor = new Editor();
        public readonly PropertiesPanelViewModel Panel;
        public readonly TimelineSelectionState Selection;
        public readonly PropertiesPanelVisualStateViewModel VisualState;
        /// <summary>
        /// Initialised before the constructor body runs, so the selection state and the visual
        /// state receive the same aggregator. The marker focus test publishes on it.
        /// </summary>
        public readonly EventAggregator Events = new EventAggregator();

        public JoinedPanel()
        {
            // The panel is made before its collaborators and receives them afterwards through
            // property setters.
            Panel = new PropertiesPanelViewModel(Editor.PropertiesPanel, Editor.ProgramInfo, Editor.UrlLauncher, Editor.Interop);
            var callouts = new CalloutSelectionStateViewModel();
            Selection = new TimelineSelectionState(callouts, Editor.PropertiesPanel, Events);
            // The tab manager reads the same selection state that the panel is given.
            var tabs = new SelectedTabManager(Selection, new AvailableTabsState());
            VisualState = new PropertiesPanelVisualStateViewModel(Events);
            Panel.TimelineSelectionState = Selection;
            Panel.CalloutSelectionState = callouts;
            Panel.SelectedTabManager = tabs;
            // The view changer gets the same selection, visual state and tabs that the tests read
            // after each Select.
            Panel.PropertiesPanelViewChanger = new PropertiesPanelViewChanger(Selection, VisualState, tabs, new CursorPathEditCoordinator(Editor.Interop));
            Panel.EffectModifier = new EffectModifier(Editor.PropertiesPanel);
        }
    }

    /// <summary>The preset view model the effect view models hold; making a preset needs WPF's dialog.</summary>
    internal class PresetStandIn : WPFPropertiesPanel.Presets.IPresetableEffectViewModel
    {
        /// <summary>
        /// Returns no command, so anything bound to making a preset has nothing to run.
        /// </summary>
        public System.Windows.Input.ICommand MakeEffectPresetCommand => null;
    }

    /// <summary>The open-file dialog as the person answers it (the program's wrapper holds WPF's dialog): the files to
    /// choose, none for a cancel.</summary>
    internal class FileDialogAnswer : WPFSharedFiles.Dialogs.IOpenFileDialogWrapper
    {
        /// <summary>
        /// The files the dialog will return. Left empty, ShowDialog reports a cancel.
        /// </summary>
        public string[] FilesToChoose { get; set; } = new string[0];
        public bool Multiselect { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public string[] FileNames { get; private set; } = new string[0];
        public string FileName => FileNames.FirstOrDefault();

        /// <summary>
        /// Resets before returning itself, so settings from an earlier use do not carry into the
        /// next one.
        /// </summary>
        public object CreateFileDialog()
        {
            ResetFileDialog();
            return this;
        }

        public bool ShowDialog()
        {
            // Takes only the first file unless Multiselect was set, so two files offered with
            // Multiselect false give one name. The result is true only when at least one file is
            // chosen.
            FileNames = Multiselect ? FilesToChoose.ToArray() : FilesToChoose.Take(1).ToArray();
            return FileNames.Length > 0;
        }

        /// <summary>
        /// FilesToChoose is not reset, so the same answer holds for every later dialog.
        /// </summary>
        public void ResetFileDialog()
        {
            Multiselect = false;
            Filter = null;
            FilterIndex = 0;
            FileNames = new string[0];
        }
    }

    /// <summary>The panel's jobs for the editor's selection. (Callouts and texts carry WPF colours and are not loaded here.)</summary>
    public class PanelTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own editor and panel.
        /// </summary>
        private readonly JoinedPanel _joined = new JoinedPanel();
        private Editor Editor => _joined.Editor;
        private PropertiesPanelViewModel Panel => _joined.Panel;
        private TimelineSelectionState Selection => _joined.Selection;

        public PanelTests()
        {
            // Three known effect definitions plus a ZoomAndPan definition in the Visual category,
            // which the next line marks unsupported. The expected effect list has three entries,
            // so ZoomAndPan is not among them.
            Editor.PropertiesPanel.Effects.AddRange(new[] { EffectCollections.DropShadowDef, EffectCollections.DeviceFrameDef, EffectCollections.AudioCompressionDef,
                                                            new EffectDef { ModelName = "ZoomAndPan", Category = EffectCollections.Visual } });
            Editor.Selection.UnsupportedEffects.Add("ZoomAndPan");
            Editor.PropertiesPanel.AddTransition("Fade", true);
            // Two behaviours with the same name and different ids, which NumBehaviorsWithName
            // counts as 2.
            Editor.PropertiesPanel.AddBehavior(1, "sliding", false);
            Editor.PropertiesPanel.AddBehavior(2, "sliding", false);
            // The only marker, which a Marker selection shows.
            Editor.PropertiesPanel.Markers.Add(new InteropDependencies.PropertiesPanel.Marker { Name = "Intro", Id = new ObjectId(7), Uuid = "intro" });
        }

        [Fact]
        public void ShowsWhatIsSelectedAndNothingWhenNothingIs()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.True(Selection.VisualMediaSelected);
            Assert.False(Selection.NothingSelected);
            Editor.Selection.Select(SelectionKind.Transition);
            Assert.True(Selection.TransitionSelected);
            Assert.True(Panel.TransitionSelected);
            Editor.Selection.Select(SelectionKind.Quiz);
            Assert.True(Selection.SingleQuizSelected);
            Editor.Selection.Select(SelectionKind.Marker);
            Assert.Equal("Intro", Assert.Single(Panel.SelectedMarkers).Name);
            // Selecting nothing also empties the selected markers.
            Editor.Selection.Select(SelectionKind.Nothing);
            Assert.True(Selection.NothingSelected);
            Assert.Empty(Panel.SelectedMarkers);
        }

        /// <summary>As the example's editor adds a marker: first in its list, selected, then it asks for the marker's name.</summary>
        [Fact]
        public void AnAddedMarkerIsSelectedUnderItsNameWhichTakesTheFocus()
        {
            Editor.Selection.Select(SelectionKind.Marker);
            // The new marker is inserted first before the second Select, so the single selected
            // marker becomes Outro. Publishing the focus event then focuses its name and opens the
            // panel.
            Editor.PropertiesPanel.Markers.Insert(0, new InteropDependencies.PropertiesPanel.Marker { Name = "Outro", Id = new ObjectId(8), Uuid = "outro" });
            Editor.Selection.Select(SelectionKind.Marker);
            _joined.Events.GetEvent<FocusOnMarkerNameEvent>().Publish();
            var marker = Assert.Single(Panel.SelectedMarkers);
            Assert.Equal("Outro", marker.Name);
            Assert.True(marker.IsMarkerNameFocused);
            Assert.True(_joined.VisualState.IsPanelOpen);
        }

        /// <summary>The editor sends a selected marker's frame once: the marker shown keeps it over later updates.</summary>
        [Fact]
        public void TheSelectedMarkerIsKeptOverUpdatesAndNamedFromTheCurrentList()
        {
            Editor.Selection.Select(SelectionKind.Marker);
            var marker = Assert.Single(Panel.SelectedMarkers);
            // Renaming the editor's marker and forcing an update keeps the same marker object,
            // which takes on the new name.
            Editor.PropertiesPanel.Markers[0].Name = "Opening";
            Editor.PropertiesPanel.ForceUIUpdate();
            Assert.Same(marker, Assert.Single(Panel.SelectedMarkers));
            Assert.Equal("Opening", marker.Name);
        }

        [Fact]
        public void PicksTheTabOfTheSelectionAndKeepsTheOneThePersonChose()
        {
            Editor.Selection.Select(SelectionKind.AudioClip);
            Assert.Equal((int)MediaTabType.AudioTab, Panel.SelectedTabIndex);
            Assert.True(Panel.AudioEditingMode);
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal((int)MediaTabType.VisualTab, Panel.SelectedTabIndex);
            Assert.False(Panel.AudioEditingMode);
            // Once the person picks the behaviours tab, switching between media kinds does not
            // move the panel off it.
            Panel.SelectedTabIndex = (int)MediaTabType.BehaviorsTab;
            Editor.Selection.Select(SelectionKind.AudioClip);
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal((int)MediaTabType.BehaviorsTab, Panel.SelectedTabIndex);
        }

        [Fact]
        public void SeveralMediaAreOneMultipleSelectionThatOpensNoTab()
        {
            Editor.Selection.Select(SelectionKind.SeveralMedia);
            Assert.True(Selection.Multiselect);
            // A multiple selection leaves the panel closed, while a placeholder medium opens it on
            // the Placeholder tab.
            Assert.False(_joined.VisualState.IsPanelOpen);
            Editor.Selection.Select(SelectionKind.PlaceholderMedia);
            Assert.True(_joined.VisualState.IsPanelOpen);
            Assert.Equal((int)MediaTabType.Placeholder, Panel.SelectedTabIndex);
        }

        [Fact]
        public void ListsTheEffectsAndBehaviorsOfTheSelectionWithTheirCounts()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal(new[] { EffectType.DropShadow, EffectType.DeviceFrame, EffectType.VolumeLeveling }, Panel.ListEffectsOnSelectedMedia);
            // The counts go by name: one DropShadow, and two behaviours named sliding.
            Assert.Equal(1, Selection.NumEffectsWithName("DropShadow"));
            Assert.Equal(2, Selection.NumBehaviorsWithName("sliding"));
            Editor.Selection.Select(SelectionKind.Effect);
            Assert.Equal(new[] { EffectType.DropShadow }, Panel.ListEffectsSelected);
            Assert.True(Selection.ShowEffectsPanel);
            Editor.Selection.Select(SelectionKind.Behavior);
            Assert.True(Selection.ShowBehaviorsPanel);
        }

        [Fact]
        public void AnUnsupportedEffectShowsWhenSelectedOrWhenAllEffectsOfTheMediaShow()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            // The unsupported effect is reported, but its properties show only when all effects of
            // the medium are shown, or when it is the selected effect. The last effect added is
            // ZoomAndPan.
            Assert.True(Panel.UnsupportedEffectOnSelectedMedia);
            Assert.False(Panel.ShowUnsupportedEffectProperties);
            Panel.ShowAllEffectsOnMedia = true;
            Assert.True(Panel.ShowUnsupportedEffectProperties);
            Panel.ShowAllEffectsOnMedia = false;
            Editor.Selection.SelectedEffect = Editor.PropertiesPanel.Effects.Last();
            Editor.Selection.Select(SelectionKind.Effect);
            Assert.True(Panel.ShowUnsupportedEffectProperties);
        }

        [Fact]
        public void RemovesAnEffectFromTheSelectedMedia()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            // DeleteEffectCommand takes the effect definition as its parameter.
            Panel.DeleteEffectCommand.Execute(EffectCollections.DropShadowDef);
            Assert.DoesNotContain(EffectType.DropShadow, Panel.ListEffectsOnSelectedMedia);
            Assert.Equal(0, Selection.NumEffectsWithName("DropShadow"));
        }

        [Fact]
        public void RemovingTheEffectPickedOnTheTimelineSelectsNothing()
        {
            Editor.Selection.SelectedEffect = EffectCollections.DropShadowDef;
            Editor.Selection.Select(SelectionKind.Effect);
            Panel.DeleteEffectCommand.Execute(EffectCollections.DropShadowDef);
            Assert.True(Selection.NothingSelected);
            // After the delete, selecting the effect again lists nothing.
            Editor.Selection.Select(SelectionKind.Effect);
            Assert.Empty(Panel.ListEffectsSelected);
        }

        [Fact]
        public void RemovingTheLastBehaviorHidesTheBehaviorsTab()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            Panel.SelectedTabIndex = (int)MediaTabType.BehaviorsTab;
            // Behaviours are deleted by name with the behaviours category. Removing sliding leaves
            // none, which hides the behaviours tab and moves the selected tab back to the visual
            // one.
            Panel.DeleteEffectCommand.Execute(new EffectDef { ModelName = "sliding", Category = "categoryBehaviors" });
            Assert.False(Panel.SelectedTabManager.AvailableTabsState.ShowBehaviorsTab);
            Assert.Equal((int)MediaTabType.VisualTab, Panel.SelectedTabIndex);
        }

        [Fact]
        public void EditAllAnimationsButtonsFollowTheSelection()
        {
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.True(Panel.EditAllAnimationsButtonsAreVisible);
            Assert.True(Panel.EditAllAnimationsButtonIsVisibleForEffects);
            Assert.False(Panel.EditAllAnimationsButtonIsVisibleForAnnotations);
            Editor.Selection.Select(SelectionKind.Quiz);
            Assert.False(Panel.EditAllAnimationsButtonsAreVisible);
        }

        [Fact]
        public void ClearForgetsTheSelectionAndChangesNothingInTheEditor()
        {
            Editor.PropertiesPanel.AddTransition("Fade", false);
            Editor.Selection.Select(SelectionKind.Transition);
            var updates = 0;
            Editor.PropertiesPanel.UpdateUI += (s, e) => updates++;
            // Clear must not edit anything in the editor: the transition name stays Fade and no
            // UpdateUI is raised.
            Panel.Clear();
            Assert.Equal(("Fade", 0), (Editor.PropertiesPanel.TransitionName, updates));
            Assert.True(Selection.NothingSelected);
            Assert.Empty(Panel.ListEffectsOnSelectedMedia);
            Assert.False(Panel.EditAllAnimationsButtonsAreVisible);
        }

        [Fact]
        public void AnEffectListRaisesItsNoticeOnlyWhenItsItemsOrTheirOrderChange()
        {
            var notices = new List<string>();
            Editor.Selection.Select(SelectionKind.VideoClip);
            Panel.PropertyChanged += (s, e) => notices.Add(e.PropertyName);
            // Selecting the same clip again leaves the list unchanged and raises no notice,
            // whereas reversing the effect order does raise one.
            Editor.Selection.Select(SelectionKind.VideoClip);
            Assert.DoesNotContain("ListEffectsOnSelectedMedia", notices);
            Editor.PropertiesPanel.Effects.Reverse();
            Editor.PropertiesPanel.ForceUIUpdate();
            Assert.Contains("ListEffectsOnSelectedMedia", notices);
        }
    }
}
