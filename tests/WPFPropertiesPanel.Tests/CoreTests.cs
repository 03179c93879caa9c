/*
 * Drives the panel's core selection and tab logic, the property reverter, the setter choice and a
 * few small view models against one Editor per test. The constructor joins a
 * TimelineSelectionState to the editor's PropertiesPanel and an EventAggregator, then hands it to
 * a SelectedTabManager. Tests move the tab choice by setting flags on _selection and then calling
 * UpdateSelectedTabs. xUnit builds a new instance for each test, so no field state carries over
 * between them.
 */
using System.Collections.Generic;
using System.Linq;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The Core classes as the editor joins them: one editor stand-in, the selection state and tab logic on it.</summary>
    public class CoreTests
    {
        /// <summary>
        /// Each test reads what the view models wrote through this object's PropertiesPanel,
        /// EditAllAnimations, Analytics and ProjectRates.
        /// </summary>
        private readonly Editor _editor = new Editor();
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// Kept as a field because the text-tab test flips TextOnlyCalloutSelected on it directly
        /// after it has been handed to the selection state.
        /// </summary>
        private readonly CalloutSelectionStateViewModel _callouts = new CalloutSelectionStateViewModel();
        private readonly TimelineSelectionState _selection;
        private readonly SelectedTabManager _tabs;

        public CoreTests()
        {
            _selection = new TimelineSelectionState(_callouts, _editor.PropertiesPanel, _events);
            _tabs = new SelectedTabManager(_selection, new AvailableTabsState());
        }

        [Fact]
        public void SelectionPicksTheTabByPrecedence()
        {
            // With both visual and audio media selected and no hand choice, Visual wins, and
            // SelectedTabIndex holds the VisualTab value cast to int.
            _selection.VisualMediaSelected = true;
            _selection.AudioMediaSelected = true;
            _tabs.UpdateSelectedTabs(new BasicEventArgs());
            Assert.Equal(MediaTabType.Visual, _tabs.GetCurrentTab());
            Assert.Equal((int)MediaTabType.VisualTab, _tabs.SelectedTabIndex);

            // An annotation with a text-only callout, plus HasCalloutText in the update, moves the
            // current tab to Text ahead of Visual and makes the Text tab available.
            _selection.AnnotationSelected = true;
            _callouts.TextOnlyCalloutSelected = true;
            _tabs.UpdateSelectedTabs(new BasicEventArgs { HasCalloutText = true });
            Assert.Equal(MediaTabType.Text, _tabs.GetCurrentTab());
            Assert.True(_tabs.AvailableTabsState.ShowTextTab);

            // No UpdateSelectedTabs call follows, yet GetCurrentTab is expected to report
            // QuickProperties straight from the flag, ahead of Text.
            _selection.MediaWithQuickPropertiesSelected = true;
            Assert.Equal(MediaTabType.QuickProperties, _tabs.GetCurrentTab());
        }

        [Fact]
        public void TabChosenByHandIsKeptOnlyWhileTheSelectionCanShowIt()
        {
            _selection.VisualMediaSelected = true;
            _selection.AudioMediaSelected = true;
            // Collects every SelectedTabChanged event so the test can tell a hand choice from one
            // the update made.
            var changes = new List<SelectedTabChangedEventArgs>();
            _tabs.SelectedTabChanged += (s, e) => changes.Add(e);

            // Setting the index counts as a hand choice: the next update keeps Audio and raises
            // exactly one change, with ManuallySelectingTab set.
            _tabs.SelectedTabIndex = (int)MediaTabType.AudioTab;
            _tabs.UpdateSelectedTabs(new BasicEventArgs());
            Assert.Equal(MediaTabType.Audio, _tabs.GetCurrentTab());
            Assert.True(changes.Single().ManuallySelectingTab);

            // Once audio is deselected the Audio tab can't be shown, so the update falls back to
            // Visual and the last event is not marked manual.
            _selection.AudioMediaSelected = false;
            _tabs.UpdateSelectedTabs(new BasicEventArgs());
            Assert.Equal((int)MediaTabType.Visual, _tabs.SelectedTabIndex);
            Assert.False(changes.Last().ManuallySelectingTab);

            // A hand choice of Behaviors waits: Visual stays until an update carries
            // ShowBehaviorsTab, and then Behaviors is taken.
            _tabs.SetManuallySelectedTab(MediaTabType.Behaviors);
            Assert.Equal(MediaTabType.Visual, _tabs.GetCurrentTab());
            _tabs.UpdateSelectedTabs(new BasicEventArgs { ShowBehaviorsTab = true });
            Assert.Equal(MediaTabType.Behaviors, _tabs.GetCurrentTab());
        }

        /// <summary>
        /// Each row maps an effect category and model to the tab it should open; a CursorPath model
        /// opens Cursor even under the visual effects category, and for the unknown category the
        /// tab stays Visual, as fallBack computes.
        /// </summary>
        [Theory]
        [InlineData("CursorPath", "categoryVisualEffects", MediaTabType.Cursor)]
        [InlineData("Glow", "categoryClickEffects", MediaTabType.Cursor)]
        [InlineData("Glow", "categoryAudioEffects", MediaTabType.Audio)]
        [InlineData("Glow", "categoryUnknown", MediaTabType.Undefined)]
        public void ChosenEffectPicksItsTab(string model, string category, MediaTabType expected)
        {
            _selection.VisualMediaSelected = true;
            _selection.AudioMediaSelected = true;
            // The update starts on Visual with cursor properties shown, so the rows expecting
            // Cursor or Audio must move away from Visual.
            _tabs.UpdateSelectedTabs(new BasicEventArgs { ShowBasicCursorProperties = true });

            _tabs.SetManuallySelectedTabForEffect(category, model);
            var fallBack = expected == MediaTabType.Undefined ? MediaTabType.Visual : expected;
            Assert.Equal(fallBack, _tabs.GetCurrentTab());
        }

        [Fact]
        public void RevertUsesTheSetterOfEditAllAnimations()
        {
            var panel = _editor.PropertiesPanel;
            // The reverter asks the provider for a setter, so the EditAllAnimations flag decides
            // which setter the panel records.
            var reverter = new PropertyReverter(panel, new GetPropertySetterProvider(_editor.EditAllAnimations));
            panel.Values[PropertyType.TintDesaturate] = 0.5;
            panel.Values[PropertyType.TonalBlendingRangeShadowEnd] = 0.2;
            panel.Values[PropertyType.Intensity] = 0.7;

            // With EditAllAnimations on, reverting Tonal removes the two values that belong to
            // that effect and leaves Intensity, and it does so through the delayed setter.
            _editor.EditAllAnimations.EditAllAnimations = true;
            reverter.RevertEffect("Tonal");
            Assert.Equal(new[] { PropertyType.Intensity }, panel.Values.Keys);
            Assert.Equal(PropertySetter.DelayedPropertySetter, panel.LastPropertySetter);

            _editor.EditAllAnimations.EditAllAnimations = false;
            // An unknown effect name removes nothing; reverting Intensity alone then empties the
            // values, through the regular setter because EditAllAnimations is now off.
            reverter.RevertEffect("NoSuchEffect");
            Assert.Single(panel.Values);
            reverter.RevertPropertyCommand.Execute(PropertyType.Intensity);
            Assert.Empty(panel.Values);
            Assert.Equal(PropertySetter.RegularPropertySetter, panel.LastPropertySetter);

            // Ease-in values are keyed by effect name and reverted by that same name.
            panel.EaseIn["Tonal"] = 1;
            reverter.RevertEaseInCommand.Execute("Tonal");
            Assert.Empty(panel.EaseIn);
        }

        [Fact]
        public void SetterFollowsCategoryOnlyWhileEditingAllAnimations()
        {
            var provider = new GetPropertySetterProvider(_editor.EditAllAnimations);
            // With EditAllAnimations off an animation property gets the regular setter; with it
            // on, animation properties get the simple setter and effects get the delayed one.
            Assert.Equal(PropertySetter.RegularPropertySetter, provider.GetPropertySetter(PropertyCategory.AnimationProperty));
            _editor.EditAllAnimations.EditAllAnimations = true;
            Assert.Equal(PropertySetter.SimplePropertySetter, provider.GetPropertySetter(PropertyCategory.AnimationProperty));
            Assert.Equal(PropertySetter.DelayedPropertySetter, provider.GetPropertySetter(PropertyCategory.Effect));
        }

        [Fact]
        public void AnnotationPresetIsRefusedWhileSeveralItemsAreSelected()
        {
            // Executing the command once adds one annotation preset and reports one new preset to
            // Analytics.
            var presets = new PresetableAnnotationViewModel(_editor.PropertiesPanel, _selection, _editor.Analytics);
            presets.MakeAnnotationPresetCommand.Execute(null);
            Assert.Equal(1, _editor.PropertiesPanel.AnnotationPresetCount);
            Assert.Equal(1, _editor.Analytics.NewPresetCount);

            // With Multiselect set, CanExecute turns false.
            _selection.Multiselect = true;
            Assert.False(presets.MakeAnnotationPresetCommand.CanExecute(null));
        }

        [Fact]
        public void ExpanderTogglesFromExpanded()
        {
            // A new expander starts expanded, so a single toggle collapses it.
            var expander = new PropertiesExpander();
            Assert.True(expander.IsExpanded);
            expander.ToggleExpanderCommand.Execute(null);
            Assert.False(expander.IsExpanded);
        }

        [Fact]
        public void TimelineLengthInWholeMinutes()
        {
            // The test expects 30 × 119 = 3570 to come out as 1 whole minute.
            var length = new TimelineLengthViewModel(_editor.ProjectRates) { TimelineLength = 30 * 119 };
            Assert.Equal(1, length.TimelineLengthMinutes);
        }

        [Fact]
        public void ComparersOnEqualAndUnequalInput()
        {
            // The default tolerance treats the 0.8 gap between 99.6 and 100.4 as equal, while an
            // explicit third argument of 1 treats 1.24 and 1.26 as different.
            Assert.True(ValuesComparer.AreValuesCloseEnough(99.6, 100.4));
            Assert.False(ValuesComparer.AreValuesCloseEnough(1.24, 1.26, 1));
            // Collections compare by content in order, whatever their concrete type; two nulls
            // count as not the same.
            Assert.True(CollectionContentComparer.IsSameCollection(new[] { 1, 2 }, new List<int> { 1, 2 }));
            Assert.False(CollectionContentComparer.IsSameCollection(new[] { 1, 2 }, new[] { 2, 1 }));
            Assert.False(CollectionContentComparer.IsSameCollection<int>(null, null));
        }
    }
}
