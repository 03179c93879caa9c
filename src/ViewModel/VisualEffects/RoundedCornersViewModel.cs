/*
 * Holds the rounded corners effect's settings for a properties panel: four on/off switches, one
 * per corner, and a radius. Each setter sends a changed value to IPropertiesPanel. A switch is
 * turned into 1.0 or 0.0, and the radius is passed unscaled. The Update methods copy the editor's
 * values and revertable flags in through the same setters, so a changed value is also sent back to
 * the panel. Three lazily created commands revert the whole effect, only the radius, or only the
 * four corners, each using the provider's revert setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class RoundedCornersViewModel : ViewModelBase, IRoundedCornersViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private bool _cornerRoundingTopLeft;
        private bool _cornerRoundingTopRight;
        private bool _cornerRoundingBottomLeft;
        private bool _cornerRoundingBottomRight;
        private double _cornerRoundingRadius;
        private bool _isCornerRoundingRadiusRevertable;
        private bool _isCornerRoundingCornersRevertable;
        private ICommand _revertCornerRoundingCommand;
        private ICommand _revertCornerRoundingRadiusCommand;
        private ICommand _revertCornerRoundingCornersCommand;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IHistoryFreezer HistoryFreezer { get; }

        public RoundedCornersViewModel(
            ITimelineSelectionState timelineSelectionState, 
            IPropertiesPanel propertiesPanel, 
            IGetPropertySetterProvider getPropertySetter, 
            IHistoryFreezer historyFreezer, 
            IEffectModifier effectModifier, 
            IPresetableEffectViewModel presetableEffectViewmodel)
        {
            // Each dependency is checked, so a null argument throws an ArgumentNullException that
            // names it.
            TimelineSelectionState = timelineSelectionState ?? 
                                     throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? 
                               throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? 
                                         throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? 
                             throw new ArgumentNullException(nameof(historyFreezer));
            EffectModifier = effectModifier ?? 
                             throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewmodel ??
                                        throw new ArgumentNullException(nameof(presetableEffectViewmodel));

            // Needs _propertiesPanel to be assigned first, because the bypass helper receives it
            // along with this effect's EffectDef.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Expression-bodied, so it is available in the constructor before any other state is set.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.CornerRoundingDef;

        #region Corner Rounding Properties

        public bool CornerRoundingTopLeft
        {
            get { return _cornerRoundingTopLeft; }
            set
            {
                // Only a real change reaches the panel. The switch is stored as a number: true is
                // sent as 1.0 and false as 0.0 for CornerRoundingTopLeft.
                if (SetProperty(ref _cornerRoundingTopLeft, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingTopLeft,
                        value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    // All four switches share the corners flag, so a notice is raised to make
                    // bindings re-read it; the flag's value itself is set only by
                    // UpdateRoundedCornersRevertableProperties.
                    OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
                }
            }
        }

        public bool CornerRoundingTopRight
        {
            get { return _cornerRoundingTopRight; }
            set
            {
                // Same 1.0/0.0 mapping as the top-left corner, for CornerRoundingTopRight.
                if (SetProperty(ref _cornerRoundingTopRight, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingTopRight,
                        value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
                }
            }
        }

        public bool CornerRoundingBottomLeft
        {
            get { return _cornerRoundingBottomLeft; }
            set
            {
                // Same 1.0/0.0 mapping, for CornerRoundingBottomLeft.
                if (SetProperty(ref _cornerRoundingBottomLeft, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingBottomLeft,
                        value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
                }
            }
        }

        public bool CornerRoundingBottomRight
        {
            get { return _cornerRoundingBottomRight; }
            set
            {
                // Same 1.0/0.0 mapping, for CornerRoundingBottomRight.
                if (SetProperty(ref _cornerRoundingBottomRight, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingBottomRight,
                        value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
                }
            }
        }

        public double CornerRoundingRadius
        {
            get { return _cornerRoundingRadius; }
            set
            {
                // The radius is sent as it is, with no percent conversion: a value of 12 reaches
                // the panel as 12.
                if (SetProperty(ref _cornerRoundingRadius, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingRadius,
                        value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    // Raises a notice for the radius flag without changing it; the flag is stored
                    // and set from the editor's revertable list.
                    OnPropertyChanged(nameof(IsCornerRoundingRadiusRevertable));
                }
            }
        }

        public bool IsCornerRoundingRadiusRevertable
        {
            get { return _isCornerRoundingRadiusRevertable; }
            set { SetProperty(ref _isCornerRoundingRadiusRevertable, value); }
        }

        /// <summary>
        /// One flag covers all four corners; it is true when any one of them is revertable.
        /// </summary>
        public bool IsCornerRoundingCornersRevertable
        {
            get { return _isCornerRoundingCornersRevertable; }
            set { SetProperty(ref _isCornerRoundingCornersRevertable, value); }
        }

        private void RevertCornerRounding()
        {
            // Lists the radius and all four corners, so this resets the whole effect rather than
            // one group.
            var cornerRoundingProperties = new List<PropertyType>
            {
                PropertyType.CornerRoundingRadius,
                PropertyType.CornerRoundingTopLeft,
                PropertyType.CornerRoundingTopRight,
                PropertyType.CornerRoundingBottomLeft,
                PropertyType.CornerRoundingBottomRight
            };

            // One call under the effect name "RoundCorners", unlike the separate per-property
            // calls in the two narrower commands.
            _propertiesPanel.RevertEffect("RoundCorners", cornerRoundingProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each command is built on first read and cached; its can-execute check always returns
        /// true, so the command itself never disables its control.
        /// </summary>
        public ICommand RevertCornerRoundingCommand =>
            _revertCornerRoundingCommand ??
            (_revertCornerRoundingCommand = new RelayCommand(() => RevertCornerRounding(), () => true));

        public ICommand RevertCornerRoundingRadiusCommand =>
            _revertCornerRoundingRadiusCommand ??
            (_revertCornerRoundingRadiusCommand = new RelayCommand(() =>
            {
                // Resets only the radius and leaves the corner switches as they are.
                _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingRadius,
                    _getPropertySetterProvider.GetRevertPropertySetter());
            }, () => true));

        public ICommand RevertCornerRoundingCornersCommand =>
            _revertCornerRoundingCornersCommand ??
            (_revertCornerRoundingCornersCommand = new RelayCommand(() =>
            {
                // Four separate reverts, one per corner, and each asks the provider for a fresh
                // revert setter.
                _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingTopLeft,
                    _getPropertySetterProvider.GetRevertPropertySetter());
                _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingTopRight,
                    _getPropertySetterProvider.GetRevertPropertySetter());
                _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingBottomLeft,
                    _getPropertySetterProvider.GetRevertPropertySetter());
                _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingBottomRight,
                    _getPropertySetterProvider.GetRevertPropertySetter());
            }, () => true));

        /// <summary>
        /// Shows the editor's values: a corner is rounded when its value is 1.
        /// </summary>
        public void UpdateRoundedCornersDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // A key missing from the dictionary leaves that switch unchanged. The test is exact
            // equality: 1 turns the corner on, while 0, 0.5 or 2 turn it off. Because the setters
            // pass changes on, a corner that flips here is also written back to the panel as 1.0
            // or 0.0.
            if (doubleProps.TryGetValue(PropertyType.CornerRoundingTopLeft, out var topLeft)) CornerRoundingTopLeft = topLeft == 1;
            if (doubleProps.TryGetValue(PropertyType.CornerRoundingTopRight, out var topRight)) CornerRoundingTopRight = topRight == 1;
            if (doubleProps.TryGetValue(PropertyType.CornerRoundingBottomLeft, out var bottomLeft)) CornerRoundingBottomLeft = bottomLeft == 1;
            if (doubleProps.TryGetValue(PropertyType.CornerRoundingBottomRight, out var bottomRight)) CornerRoundingBottomRight = bottomRight == 1;
            // The radius is copied unscaled and, if it differs, sent back to the panel through the
            // setter.
            if (doubleProps.TryGetValue(PropertyType.CornerRoundingRadius, out var radius)) CornerRoundingRadius = radius;
        }

        public void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The sequence is enumerated once per Contains call, up to five times in this method;
            // a null argument throws ArgumentNullException.
            IsCornerRoundingRadiusRevertable = revertableProperties.Contains(PropertyType.CornerRoundingRadius);
            // The checks short-circuit: if TopLeft is revertable, the other three corners are not
            // checked. The flag is true if any corner is revertable.
            IsCornerRoundingCornersRevertable = revertableProperties.Contains(PropertyType.CornerRoundingTopLeft)
                                                || revertableProperties.Contains(PropertyType.CornerRoundingTopRight)
                                                || revertableProperties.Contains(PropertyType.CornerRoundingBottomLeft)
                                                || revertableProperties.Contains(PropertyType.CornerRoundingBottomRight);
        }

        #endregion
    }
}
