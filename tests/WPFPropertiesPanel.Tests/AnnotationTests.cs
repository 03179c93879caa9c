using System;
using System.Collections.Generic;
using System.Linq;
using EditorHost;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.Text;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>
    /// The annotations that load without WPF (spotlight or pixelate, keystroke callouts, callout text, the remix shape lists), as the
    /// example creates them with the editor stand-in. Remix shapes, arrows and lines, sketch motion and the text section name WPF
    /// colours and are not loaded here.
    /// </summary>
    public class AnnotationTests
    {
        private readonly Editor _editor = new Editor();
        private readonly CalloutSelectionStateViewModel _callouts = new CalloutSelectionStateViewModel();
        private readonly TimelineSelectionState _selection;
        private readonly GetPropertySetterProvider _setters;
        private readonly PresetableAnnotationViewModel _presets;

        public AnnotationTests()
        {
            _selection = new TimelineSelectionState(_callouts, Panel, new EventAggregator());
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _presets = new PresetableAnnotationViewModel(Panel, _selection, _editor.Analytics);
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        private SpotlightOrPixelateViewModel Spotlight() =>
            new SpotlightOrPixelateViewModel(Panel, _setters, _presets, _callouts, _editor.HistoryFreezer);

        private KeystrokeCalloutsViewModel Keystrokes() =>
            new KeystrokeCalloutsViewModel(Panel, new PropertyReverter(Panel, _setters), _presets, _callouts);

        private CalloutTextViewModel CalloutText() =>
            new CalloutTextViewModel(_selection, Panel, _editor.HistoryFreezer, new HeaderTitleViewModel(), _callouts, new ThemePickerFactory(),
                                     new ThemeColorPaletteFactory(), _presets, new TextSectionStandIn());

        /// <summary>Hands the editor's state to the view model on each UpdateUI, as the example does.</summary>
        private void OnUpdateUI(Action update) => Panel.UpdateUI += (sender, args) => update();

        private bool Changed(CalloutType callout, PropertyType property) => Panel.IsCalloutValueChanged(callout, new[] { property });

        [Fact]
        public void SpotlightIntensityGoesToTheEditorAsAFractionAndReverts()
        {
            var spotlight = Spotlight();
            OnUpdateUI(() => spotlight.UpdateProperties(new SpotlightOrPixelateEventArgs
            {
                Intensity = Math.Round((double)Panel.CalloutValue(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity) * 100, 6),
                IsIntensityRevertable = Changed(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity)
            }));
            spotlight.Intensity = 40;
            Assert.Equal(0.4, (double)Panel.CalloutValues[(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity)], 10);
            Assert.Equal(PropertySetter.RegularPropertySetter, Panel.LastPropertySetter);
            Assert.True(spotlight.IsIntensityRevertable);

            spotlight.RevertIntensityCommand.Execute(null);
            Assert.Empty(Panel.CalloutValues);
            Assert.Equal(50, spotlight.Intensity);
            Assert.False(spotlight.IsIntensityRevertable);
        }

        [Fact]
        public void SpotlightKeepsItsIntensityWhileTheEditorIsNotReadyAndDelaysItWhileAllAnimationsAreEdited()
        {
            var spotlight = Spotlight();
            Panel.IsReady = false;
            spotlight.Intensity = 70;
            Assert.Equal(70, spotlight.Intensity);
            Assert.Empty(Panel.CalloutValues);

            Panel.IsReady = true;
            _editor.EditAllAnimations.EditAllAnimations = true;
            spotlight.Intensity = 10;
            Assert.Equal(PropertySetter.DelayedPropertySetter, Panel.LastPropertySetter);
        }

        [Fact]
        public void KeystrokeTextAndStyleGoToTheEditorAndRevertApart()
        {
            var keystrokes = Keystrokes();
            OnUpdateUI(() => keystrokes.UpdateKeystrokeCalloutSectionProperties(new KeystrokeCalloutEventArgs
            {
                KeyStyle = CalloutConverter.FilenametoKeystyleMap[Panel.CalloutShape(CalloutType.Keystrokes).FileName],
                Key = (string)Panel.CalloutValue(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText),
                IsShapeRevertable = Panel.CalloutShapes.ContainsKey(CalloutType.Keystrokes),
                IsKeyRevertable = Changed(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText)
            }));
            keystrokes.Keystrokes = "Ctrl+S";
            var style = keystrokes.KeystrokeCallouts[1];
            keystrokes.SelectedCallout = style;
            Assert.Equal("Ctrl+S", Panel.CalloutValues[(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText)]);
            Assert.Equal((CalloutConverter.LegacyCalloutShapeToFileMap[style.CalloutShape], style.Type), Panel.CalloutShapes[CalloutType.Keystrokes]);
            Assert.True(keystrokes.IsKeystrokeCalloutShapeRevertable && keystrokes.IsKeystrokeCalloutKeyRevertable && keystrokes.IsKeystrokeCalloutRevertable);

            keystrokes.RevertShapeCommand.Execute(null);
            Assert.Empty(Panel.CalloutShapes);
            Assert.Equal(keystrokes.KeystrokeCallouts[0], keystrokes.SelectedCallout);
            Assert.Equal("Ctrl+S", keystrokes.Keystrokes);
            keystrokes.RevertKeystrokeCommand.Execute(null);
            Assert.Empty(Panel.CalloutValues);
            Assert.Equal(string.Empty, keystrokes.Keystrokes);
            Assert.False(keystrokes.IsKeystrokeCalloutRevertable);
        }

        [Fact]
        public void CalloutTextOptionsGoToTheEditorAndRevertTogether()
        {
            var text = CalloutText();
            text.AutoRotateText = true;
            text.EnableFontLigatures = false;
            text.AutoResizeText = false;
            Assert.True(Panel.CalloutText.AutoRotate);
            Assert.False(Panel.CalloutText.Ligatures);
            Assert.False(Panel.CalloutText.AutoResize);

            text.RevertCalloutTextCommand.Execute(null);
            Assert.Equal(new EditorCalloutText(), Panel.CalloutText);
        }

        [Fact]
        public void CalloutTextSendsNoMixedValueNorAutoResizeBeforeTheEditorIsReady()
        {
            var text = CalloutText();
            var changed = new List<string>();
            text.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            text.AutoRotateText = true;
            text.AutoRotateText = null;
            Assert.Null(text.AutoRotateText);
            Assert.True(Panel.CalloutText.AutoRotate);
            Assert.Equal(2, changed.Count(name => name == nameof(CalloutTextViewModel.AutoRotateText)));

            Panel.IsReady = false;
            text.AutoResizeText = false;
            Assert.False(text.AutoResizeText);
            Assert.True(Panel.CalloutText.AutoResize);
        }

        /// <summary>The editor reports each option of its callout text, revertable while it differs from the text as created. It sends
        /// that update beside the callouts' WPF colours, so the test hands the view model the editor's update on each UpdateUI.</summary>
        [Fact]
        public void CalloutTextUpdateSetsEachOptionAndEachRevertFlagRefreshesTheSectionRevert()
        {
            var text = CalloutText();
            OnUpdateUI(() => text.UpdateAutoRotateAndResizeProperties(Panel.CalloutText.RemixCalloutArgs()));
            var changed = new List<string>();
            text.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);

            text.AutoResizeText = false;
            Assert.Equal(new bool?[] { true, false, false }, new[] { text.EnableFontLigatures, text.AutoRotateText, text.AutoResizeText });
            Assert.Equal((false, false, true), (text.IsEnableFontLigaturesRevertable, text.IsAutoRotateTextRevertable, text.IsAutoResizeTextRevertable));
            Assert.True(text.IsCalloutTextSectionRevertable);
            Assert.Contains(nameof(CalloutTextViewModel.IsCalloutTextSectionRevertable), changed);

            changed.Clear();
            text.RevertCalloutTextCommand.Execute(null);
            Assert.Equal(new bool?[] { true, false, true }, new[] { text.EnableFontLigatures, text.AutoRotateText, text.AutoResizeText });
            Assert.False(text.IsAutoResizeTextRevertable);
            Assert.False(text.IsCalloutTextSectionRevertable);
            Assert.Contains(nameof(CalloutTextViewModel.IsCalloutTextSectionRevertable), changed);
        }

        [Fact]
        public void OnlyRemixCalloutFlagsRefreshTheRemixSelection()
        {
            var changed = new List<string>();
            _callouts.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            _callouts.HasKeystrokeCallout = true;
            Assert.DoesNotContain(nameof(CalloutSelectionStateViewModel.RemixCalloutSelected), changed);

            _callouts.HasRemixLineCallout = true;
            Assert.True(_callouts.RemixCalloutSelected);
            Assert.False(_callouts.RemixCalloutWithTextSelected);
            Assert.Contains(nameof(CalloutSelectionStateViewModel.RemixCalloutWithTextSelected), changed);
            _callouts.HasRemixTextOnlyCallout = true;
            Assert.True(_callouts.RemixCalloutWithTextSelected);
        }

        /// <summary>Stands in for the text section, which names WPF colours and cannot load here; it records nothing.</summary>
        private class TextSectionStandIn : ITextViewModel
        {
            public void Initialize() { }
            public void UpdateTextProperties(TextUpdateEventArgs args) { }
        }
    }
}
