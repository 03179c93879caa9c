/*
 * Holds the outline edges effect's settings for a properties panel and passes each user edit on to
 * IPropertiesPanel. Intensity and desaturation are kept here as percentages and sent to the panel
 * as fractions. Ease in and ease out are sent unchanged, under the effect name "Sketch". The
 * Update methods take values and revertable flags from the editor and run them through the same
 * setters, so a changed value is also sent back to the panel. Reverting the whole effect goes
 * through RevertOutlineEdgesCommand, which resets both outline properties in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class OutlineEdgesViewModel : BindableBase, IHistoryFreezerProvider, IOutlineEdgesViewModel
    {
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IPropertiesPanel _propertiesPanel;
        private double _intensity;
        private double _desaturation;
        private bool _isIntensityRevertable;
        private bool _isDesaturationRevertable;
        private double _easeIn;
        private double _easeOut;
        private ICommand _revertOutlineEdgesCommand;
        /// <summary>
        /// The two properties that RevertOutlineEdges resets together; the list is built once per
        /// instance and never changed.
        /// </summary>
        private readonly List<PropertyType> _outlineProperties = new List<PropertyType>
        {
            PropertyType.OutLineIntensity,
            PropertyType.OutlineDesaturation
        };

        public OutlineEdgesViewModel(
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel,
            IHistoryFreezer historyFreezer,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IPropertyReverter propertyReverter)
        {
            // Each dependency is checked, so a null argument throws ArgumentNullException before
            // anything else is built.
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));

            // Must come after the _propertiesPanel assignment, because the bypass helper receives
            // that field; EffectDef is a computed property, so it can be used here.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.OutlineEdgesDef;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPropertyReverter PropertyReverter { get; }

        public double Intensity
        {
            get => _intensity;
            set
            {
                // SetProperty returns true only when the value changes, so only real edits reach
                // the panel. The UI works in percent: setting 50 sends 0.5 for OutLineIntensity.
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.OutLineIntensity, (value / 100), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public double Desaturation
        {
            get => _desaturation;
            set
            {
                // Same percent-to-fraction step as Intensity: 100 is sent as 1.
                if (SetProperty(ref _desaturation, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.OutlineDesaturation, (value / 100), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public bool IsDesaturationRevertable
        {
            get { return _isDesaturationRevertable; }
            set { SetProperty(ref _isDesaturationRevertable, value); }
        }

        /// <summary>
        /// Computed from the current value rather than stored, so the EaseIn and EaseOut setters
        /// raise its change notice themselves.
        /// </summary>
        public bool IsEaseInRevertable => EaseIn != EffectPropertiesDefines.EaseInDefault;
        public bool IsEaseOutRevertable => EaseOut != EffectPropertiesDefines.EaseOutDefault;

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Unlike Intensity and Desaturation, the value goes to the panel unscaled,
                    // under the effect name "Sketch".
                    _propertiesPanel.ChangeEffectEaseIn("Sketch", _easeIn);

                    RaisePropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("Sketch", _easeOut);

                    RaisePropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// Created on first read and then cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand RevertOutlineEdgesCommand =>
            _revertOutlineEdgesCommand ??
            (_revertOutlineEdgesCommand = new DelegateCommand(RevertOutlineEdges));

        public void RevertOutlineEdges()
        {
            // Both entries of _outlineProperties are reverted in one call, using the setter that
            // the provider returns for reverts.
            _propertiesPanel.RevertEffect("Sketch", _outlineProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Shows the editor's intensity and desaturation fractions as percentages.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // A key missing from the dictionary leaves the current value alone. The editor's 0.25
            // becomes 25 here, and because the setter passes changes on, 0.25 is then sent back to
            // the panel.
            if (doubleProps.TryGetValue(PropertyType.OutLineIntensity, out var intensity)) Intensity = intensity * 100;
            if (doubleProps.TryGetValue(PropertyType.OutlineDesaturation, out var desaturation)) Desaturation = desaturation * 100;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Each flag is true only when its property appears in the sequence, which is
            // enumerated once per check; a null argument throws ArgumentNullException.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.OutLineIntensity);
            IsDesaturationRevertable = revertableProperties.Contains(PropertyType.OutlineDesaturation);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Both values go through the setters, so each changed value is also sent to the panel,
            // and its revertable flag is re-read by bindings.
            EaseIn = args.OutlineEaseIn;
            EaseOut = args.OutlineEaseOut;
        }
    }
}
