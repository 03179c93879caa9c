/*
 * Shows a drop-shadow effect's settings for editing and writes each edit back through
 * IPropertiesPanel. Values move both ways: the Update methods take the editor's stored values
 * (radians, fractions, 0..1 channels) and assign them in display units (degrees, percentages, a
 * Color), and each setter, when SetProperty reports a change, converts the value back and forwards
 * it with a setter from IGetPropertySetterProvider. The quick-direction picker is tied to offset
 * and angle. Offset or angle changes refresh the picker, and choosing a direction rewrites angle
 * or offset. Revert commands ask the panel to restore one property, a group, or the whole effect.
 */
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class DropShadowViewModel : ViewModelBase, IDropShadowViewModel, IHistoryFreezerProvider
    {
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Maps between Direction values and angles in degrees, in both directions; the degree
        /// result is assigned to DropShadowAngle, whose setter converts it to radians.
        /// </summary>
        private readonly IDropShadowAngleToDirectionConverter _dropShadowAngleToDirectionConverter;

        /// <summary>
        /// Black until the first UpdateDropShadowDoubleProperties call that carries colour
        /// channels.
        /// </summary>
        private Color _dropShadowColor = Colors.Black;
        private bool _isDropShadowAngleRevertable;
        private bool _isDropShadowOffsetRevertable;
        private bool _isDropShadowColorRevertable;
        private bool _isDropShadowOpacityRevertable;
        private bool _isDropShadowBlurRevertable;
        private bool _isDropShadowEaseInRevertable;
        private bool _isDropShadowEaseOutRevertable;
        private Direction _quickDropShadowAngle;
        private bool _showQuickDropShadowAngle;
        private bool _showDropShadowColorSwatch = true;
        private double _dropShadowOffset;
        private double _dropShadowAngle;
        private double _dropShadowOpacity;
        private double _dropShadowBlur;
        private double _dropShadowEaseIn;
        private double _dropShadowEaseOut;
        /// <summary>
        /// Offset restored when a direction other than MiddleMiddle is picked while the offset is
        /// 0. It starts at 4.0, so picking a direction before MiddleMiddle has ever cleared a
        /// non-zero offset gives an offset of 4.
        /// </summary>
        private double _previousDropShadowOffsetCache = 4.0;

        private ICommand _revertDropShadowCommand;
        private ICommand _revertDropShadowColorCommand;
        private ICommand _revertDropShadowOffsetCommand;
        private ICommand _revertDropShadowAngleCommand;
        private ICommand _revertDropShadowOpacityCommand;
        private ICommand _revertDropShadowBlurCommand;
        private ICommand _revertDropShadowEaseInCommand;
        private ICommand _revertDropShadowEaseOutCommand;

        public DropShadowViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IHistoryFreezer historyFreezer, IDropShadowAngleToDirectionConverter dropShadowAngleToDirectionConverter, IColorPickerStateViewModel colorPickerStateViewModel,
            IEffectModifier effectModifier, IThemeColorPaletteFactory themeColorPaletteFactory, IPresetableEffectViewModel presetableEffectViewmodel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _dropShadowAngleToDirectionConverter = dropShadowAngleToDirectionConverter ?? throw new ArgumentNullException(nameof(dropShadowAngleToDirectionConverter));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));

            // Reads the EffectDef property, so it must run after _propertiesPanel has been
            // assigned above.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef
        {
            get { return EffectCollections.DropShadowDef; }
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public bool IsDropShadowAngleRevertable
        {
            get { return _isDropShadowAngleRevertable; }
            set { SetProperty(ref _isDropShadowAngleRevertable, value); }
        }

        public bool IsDropShadowOffsetRevertable
        {
            get { return _isDropShadowOffsetRevertable; }
            set { SetProperty(ref _isDropShadowOffsetRevertable, value); }
        }

        public bool IsDropShadowColorRevertable
        {
            get { return _isDropShadowColorRevertable; }
            set { SetProperty(ref _isDropShadowColorRevertable, value); }
        }

        public bool IsDropShadowOpacityRevertable
        {
            get { return _isDropShadowOpacityRevertable; }
            set { SetProperty(ref _isDropShadowOpacityRevertable, value); }
        }

        public bool IsDropShadowBlurRevertable
        {
            get { return _isDropShadowBlurRevertable; }
            set { SetProperty(ref _isDropShadowBlurRevertable, value); }
        }

        public bool IsDropShadowEaseInRevertable
        {
            get { return _isDropShadowEaseInRevertable; }
            set { SetProperty(ref _isDropShadowEaseInRevertable, value); }
        }

        public bool IsDropShadowEaseOutRevertable
        {
            get { return _isDropShadowEaseOutRevertable; }
            set { SetProperty(ref _isDropShadowEaseOutRevertable, value); }
        }

        public Direction QuickDropShadowAngle
        {
            get { return _quickDropShadowAngle; }
            set
            {
                // Reacts to a real change only. UpdateQuickDropShadowUI writes the backing field
                // directly so its refresh does not come back through here.
                if (SetProperty(ref _quickDropShadowAngle, value))
                {
                    ChangeQuickDropShadowAngle(QuickDropShadowAngle);
                }
            }
        }

        public bool ShowQuickDropShadowAngle
        {
            get { return _showQuickDropShadowAngle; }
            set { SetProperty(ref _showQuickDropShadowAngle, value); }
        }

        public Color DropShadowColor
        {
            get { return _dropShadowColor; }
            set
            {
                if (SetProperty(ref _dropShadowColor, value))
                {
                    // Bytes become 0..1 fractions: R 128 gives 128/255 ≈ 0.502, 255 gives 1.0. All
                    // four channels are sent in one call.
                    var colorComponents = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.DropShadowColorRed, (double) value.R / 255},
                        {PropertyType.DropShadowColorGreen, (double) value.G / 255},
                        {PropertyType.DropShadowColorBlue, (double) value.B / 255},
                        {PropertyType.DropShadowColorAlpha, (double) value.A / 255}
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(colorComponents, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    // Only raises the notification so bindings re-read the flag. The flag itself
                    // is set in UpdateDropShadowRevertableProperties.
                    OnPropertyChanged("IsDropShadowColorRevertable");
                }
            }
        }

        public bool ShowDropShadowColorSwatch
        {
            get { return _showDropShadowColorSwatch; }
            set { SetProperty(ref _showDropShadowColorSwatch, value); }
        }

        public double DropShadowOffset
        {
            get { return _dropShadowOffset; }
            set
            {
                if (SetProperty(ref _dropShadowOffset, value))
                {
                    // The offset is sent unscaled, and then the picker is refreshed with the
                    // current angle; an offset of 0 makes it show MiddleMiddle.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOffset, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    UpdateQuickDropShadowUI(_dropShadowAngle);
                    OnPropertyChanged("IsDropShadowOffsetRevertable");
                }
            }
        }

        public double DropShadowAngle
        {
            get { return _dropShadowAngle; }
            set
            {
                if (SetProperty(ref _dropShadowAngle, value))
                {
                    // The panel takes radians: 90 degrees is sent as π/2 ≈ 1.5708, and 180 as π.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowAngle, value * (Math.PI / 180), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    UpdateQuickDropShadowUI(_dropShadowAngle);
                    OnPropertyChanged("IsDropShadowAngleRevertable");
                }
            }
        }

        public double DropShadowOpacity
        {
            get { return _dropShadowOpacity; }
            set
            {
                if (SetProperty(ref _dropShadowOpacity, value))
                {
                    // Percent to fraction: 75 is sent as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOpacity, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    OnPropertyChanged("IsDropShadowOpacityRevertable");
                }
            }
        }

        public double DropShadowBlur
        {
            get { return _dropShadowBlur; }
            set
            {
                if (SetProperty(ref _dropShadowBlur, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowBlur, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    OnPropertyChanged("IsDropShadowBlurRevertable");
                }
            }
        }

        public double DropShadowEaseIn
        {
            get
            {
                return _dropShadowEaseIn;
            }
            set
            {
                if (SetProperty(ref _dropShadowEaseIn, value))
                {
                    // Ease values go through a separate call keyed by the effect name, with no
                    // property setter.
                    _propertiesPanel.ChangeEffectEaseIn("DropShadow", _dropShadowEaseIn);
                    OnPropertyChanged("IsDropShadowEaseInRevertable");
                }
            }
        }

        public double DropShadowEaseOut
        {
            get
            {
                return _dropShadowEaseOut;
            }
            set
            {
                if (SetProperty(ref _dropShadowEaseOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("DropShadow", _dropShadowEaseOut);
                    OnPropertyChanged("IsDropShadowEaseOutRevertable");
                }
            }
        }

        /// <summary>
        /// Turns a picker choice into offset and angle edits. MiddleMiddle clears the offset,
        /// MiddleLeft hides the picker, and any other direction sets the angle. Then, for every
        /// direction except MiddleMiddle, a zero offset is restored from the cache.
        /// </summary>
        private void ChangeQuickDropShadowAngle(Direction direction)
        {
            // Returns without any edit while the panel reports a UI update in progress.
            if (_propertiesPanel.IsUIUpdating())
            {
                return;
            }

            // With offset 6, the cache becomes 6 and the offset 0. If the offset is already 0,
            // nothing in this method changes.
            if (direction == Direction.MiddleMiddle && DropShadowOffset != 0) // MiddleMiddle is "None" on the quick drop shadow UI
            {
                _previousDropShadowOffsetCache = DropShadowOffset;
                DropShadowOffset = 0.0;
            }
            else if (Equals(direction, Direction.MiddleLeft))
            {
                // The angle is left as it is for this direction.
                ShowQuickDropShadowAngle = false;
            }
            else if (direction != Direction.MiddleMiddle)
            {
                // The setter converts this degree value to radians for the panel and refreshes the
                // picker.
                DropShadowAngle = _dropShadowAngleToDirectionConverter.GetAngleFromDirection(direction);
            }

            // Picking a direction after MiddleMiddle brings the offset back, for example from 0 to
            // the cached 6.
            if (direction != Direction.MiddleMiddle && DropShadowOffset == 0)
            {
                DropShadowOffset = _previousDropShadowOffsetCache;
            }
        }

        /// <summary>
        /// Chooses what the picker shows. It shows MiddleMiddle when there is no offset, and
        /// otherwise the direction the converter reports as closest to the angle.
        /// </summary>
        private void UpdateQuickDropShadowUI(double angle)
        {
            if (DropShadowOffset == 0)
            {
                // Goes through the setter, so ChangeQuickDropShadowAngle(MiddleMiddle) runs; with
                // the offset already 0, that call changes nothing.
                QuickDropShadowAngle = Direction.MiddleMiddle;
                return;
            }

            // Set without the setter, so ChangeQuickDropShadowAngle does not snap the exact angle
            // to the chosen direction's angle.
            _quickDropShadowAngle = _dropShadowAngleToDirectionConverter.GetClosestDirectionToAngle(angle);
            OnPropertyChanged("QuickDropShadowAngle");
        }

        /// <summary>
        /// Shows the editor's values: the colour from its four channels (0..1), the angle in degrees, the opacity as a percentage.
        /// </summary>
        public void UpdateDropShadowDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Once Red is present, the indexer also needs Alpha, Green and Blue. A missing key
            // throws KeyNotFoundException.
            if (doubleProps.ContainsKey(PropertyType.DropShadowColorRed))
                DropShadowColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.DropShadowColorAlpha], doubleProps[PropertyType.DropShadowColorRed],
                                                                   doubleProps[PropertyType.DropShadowColorGreen], doubleProps[PropertyType.DropShadowColorBlue]);
            // Each value goes through its setter, so values that differ from the current ones are
            // also sent back to the panel. Offset is set before angle, and each one refreshes the
            // picker.
            if (doubleProps.TryGetValue(PropertyType.DropShadowOffset, out var offset)) DropShadowOffset = offset;
            // Radians to degrees: π/4 becomes 45.
            if (doubleProps.TryGetValue(PropertyType.DropShadowAngle, out var angle)) DropShadowAngle = angle * 180 / Math.PI;
            // Fraction to percent: 0.5 becomes 50.
            if (doubleProps.TryGetValue(PropertyType.DropShadowOpacity, out var opacity)) DropShadowOpacity = opacity * 100;
            if (doubleProps.TryGetValue(PropertyType.DropShadowBlur, out var blur)) DropShadowBlur = blur;
        }

        /// <summary>
        /// Colour counts as revertable if any one of its four channels is listed. The ease flags
        /// are left untouched here.
        /// </summary>
        public void UpdateDropShadowRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsDropShadowAngleRevertable = revertableProperties.Contains(PropertyType.DropShadowAngle);
            IsDropShadowOffsetRevertable = revertableProperties.Contains(PropertyType.DropShadowOffset);
            IsDropShadowColorRevertable = revertableProperties.Intersect(DropShadowColorComponents()).Any();
            IsDropShadowOpacityRevertable = revertableProperties.Contains(PropertyType.DropShadowOpacity);
            IsDropShadowBlurRevertable = revertableProperties.Contains(PropertyType.DropShadowBlur);
        }

        /// <summary>
        /// The ease setters forward changed values to the panel before the flags are set.
        /// </summary>
        public void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args)
        {
            DropShadowEaseIn = args.DropShadowEaseIn;
            IsDropShadowEaseInRevertable = args.DropShadowEaseInRevertable;
            DropShadowEaseOut = args.DropShadowEaseOut;
            IsDropShadowEaseOutRevertable = args.DropShadowEaseOutRevertable;
        }

        /// <summary>
        /// Builds a new list on each call, so callers can change their copy freely.
        /// </summary>
        public List<PropertyType> DropShadowColorComponents()
        {
            return new List<PropertyType>
            {
                PropertyType.DropShadowColorRed,
                PropertyType.DropShadowColorGreen,
                PropertyType.DropShadowColorBlue,
                PropertyType.DropShadowColorAlpha
            };
        }

        private void RevertDropShadow()
        {
            // Eight properties: offset, angle, opacity, blur and the four colour channels. The
            // ease values are not part of this revert.
            IEnumerable<PropertyType> dropShadowProperties = new List<PropertyType> { PropertyType.DropShadowOffset, PropertyType.DropShadowAngle, PropertyType.DropShadowOpacity, PropertyType.DropShadowBlur }.Concat(DropShadowColorComponents());
            _propertiesPanel.RevertEffect("DropShadow", dropShadowProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Created on first access and cached, so bindings always get the same instance.
        /// </summary>
        public ICommand RevertDropShadowCommand
        {
            get { return _revertDropShadowCommand ?? (_revertDropShadowCommand = new RelayCommand(RevertDropShadow, CanRevertDropShadow)); }
        }

        public ICommand RevertDropShadowColorCommand
        {
            get { return _revertDropShadowColorCommand ?? (_revertDropShadowColorCommand = new RelayCommand(RevertDropShadowColor, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowOffsetCommand
        {
            get { return _revertDropShadowOffsetCommand ?? (_revertDropShadowOffsetCommand = new RelayCommand(RevertDropShadowOffset, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowAngleCommand
        {
            get { return _revertDropShadowAngleCommand ?? (_revertDropShadowAngleCommand = new RelayCommand(RevertDropShadowAngle, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowOpacityCommand
        {
            get { return _revertDropShadowOpacityCommand ?? (_revertDropShadowOpacityCommand = new RelayCommand(RevertDropShadowOpacity, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowBlurCommand
        {
            get { return _revertDropShadowBlurCommand ?? (_revertDropShadowBlurCommand = new RelayCommand(RevertDropShadowBlur, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowEaseInCommand
        {
            get { return _revertDropShadowEaseInCommand ?? (_revertDropShadowEaseInCommand = new RelayCommand(RevertDropShadowEaseIn, CanRevertDropShadowProperty)); }
        }

        public ICommand RevertDropShadowEaseOutCommand
        {
            get { return _revertDropShadowEaseOutCommand ?? (_revertDropShadowEaseOutCommand = new RelayCommand(RevertDropShadowEaseOut, CanRevertDropShadowProperty)); }
        }

        /// <summary>
        /// Returns true, so the command is always enabled.
        /// </summary>
        private bool CanRevertDropShadow()
        {
            return true;
        }

        /// <summary>
        /// All four channels are reverted together, matching how DropShadowColor writes them.
        /// </summary>
        private void RevertDropShadowColor()
        {
            _propertiesPanel.RevertPropertyValues(DropShadowColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertDropShadowOffset()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOffset, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertDropShadowAngle()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowAngle, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertDropShadowOpacity()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertDropShadowBlur()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowBlur, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Returns true, so every per-property revert command is always enabled.
        /// </summary>
        private bool CanRevertDropShadowProperty()
        {
            return true;
        }

        /// <summary>
        /// Keyed by effect name, like ChangeEffectEaseIn, with no property setter.
        /// </summary>
        private void RevertDropShadowEaseIn()
        {
            _propertiesPanel.RevertEffectEaseIn("DropShadow");
        }

        private void RevertDropShadowEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut("DropShadow");
        }
    }
}
