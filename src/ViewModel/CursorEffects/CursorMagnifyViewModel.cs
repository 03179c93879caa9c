/*
 * Backs the properties panel for the cursor magnify effect: it holds the size, zoom, shadow,
 * softness, ease-in and ease-out values and pushes each change to the injected IPropertiesPanel.
 * Each numeric setter stores the value and forwards it only when SetProperty reports a change,
 * passing a setter obtained from IGetPropertySetterProvider for the Effect category. Revert
 * commands ask the panel to restore values. Panel state comes back in through
 * UpdateRevertableProperties, which sets the per-property revertable flags, and through
 * UpdateEaseInOutProperties, which refreshes the ease values. The constructor requires every
 * dependency to be non-null and builds the bypass and expander helpers itself.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public class CursorMagnifyViewModel : ViewModelBase, ICursorMagnifyViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Target of every value change and revert request this view model makes.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object that goes with each call:
        /// GetPropertySetter(PropertyCategory.Effect) for edits and GetRevertPropertySetter() for
        /// reverts, fetched anew for each operation rather than stored.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Every argument is checked, and an ArgumentNullException naming the first null one is
        /// thrown before any helper is built, so no partly wired instance is returned.
        /// </summary>
        public CursorMagnifyViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, Effects.IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel, InteropDependencies.Project.IHistoryFreezer historyFreezer, Presets.IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef is expression-bodied and reads no instance state, so it is usable here;
            // the bypass view model is tied to the same panel and to the magnify definition.
            BypassableEffectViewModel = new Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        
        /// <summary>
        /// These dependencies are only exposed; no member of this class calls them.
        /// </summary>
        public Effects.IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public InteropDependencies.Project.IHistoryFreezer HistoryFreezer { get; }
        public Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public Presets.IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Evaluated on each read and returns the shared CursorMagnifyDef from EffectCollections.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.CursorMagnifyDef;

        public double Size
        {
            get => _size;
            set
            {
                // Only when SetProperty reports a change is the panel called, so assigning the
                // current size again sends nothing.
                if (SetProperty(ref _size, value))
                {
                    // Size goes to the panel unscaled, unlike softness.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifySize, _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _size;

        /// <summary>
        /// Set from outside by UpdateRevertableProperties; the setter only stores the flag and
        /// raises change notification.
        /// </summary>
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }
        private bool _isSizeRevertable;

        public double Zoom
        {
            get => _zoom;
            set
            {
                if (SetProperty(ref _zoom, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyZoom, _zoom,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _zoom;

        public bool IsZoomRevertable
        {
            get => _isZoomRevertable;
            set => SetProperty(ref _isZoomRevertable, value);
        }
        private bool _isZoomRevertable;

        public double Shadow
        {
            get => _shadow;
            set
            {
                if (SetProperty(ref _shadow, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyShadow, _shadow,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _shadow;

        public bool IsShadowRevertable
        {
            get => _isShadowRevertable;
            set => SetProperty(ref _isShadowRevertable, value);
        }
        private bool _isShadowRevertable;

        public double Softness
        {
            get => _softness;
            set
            {
                if (SetProperty(ref _softness, value))
                {
                    // Softness is held here as a percentage and sent as a fraction: 50 becomes
                    // 0.5, 100 becomes 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifySoftness,
                        _softness / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _softness;

        public bool IsSoftnessRevertable
        {
            get => _isSoftnessRevertable;
            set => SetProperty(ref _isSoftnessRevertable, value);
        }
        private bool _isSoftnessRevertable;

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Ease values use a dedicated call keyed by the effect name instead of the
                    // property-setter path used for the numeric properties.
                    _propertiesPanel.ChangeEffectEaseIn("CursorMagnify", _easeIn);
                    // IsEaseInRevertable is computed from EaseIn and has no setter of its own, so
                    // its change has to be announced here for bound views to refresh.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }
        /// <summary>
        /// True whenever EaseIn differs from the default, using exact double comparison.
        /// </summary>
        public bool IsEaseInRevertable => EaseIn != EffectPropertiesDefines.EaseInDefault;
        private double _easeIn;

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("CursorMagnify", _easeOut);
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }
        public bool IsEaseOutRevertable => EaseOut != EffectPropertiesDefines.EaseOutDefault;
        private double _easeOut;

        /// <summary>
        /// Restores size, zoom, shadow and softness in one RevertEffect call; the ease values are
        /// not in this list and are reset by their own commands.
        /// </summary>
        private void RevertAll()
        {
            var properties = new List<PropertyType>()
            {
                PropertyType.CursorMagnifySize,
                PropertyType.CursorMagnifyZoom,
                PropertyType.CursorMagnifyShadow,
                PropertyType.CursorMagnifySoftness,
            };

            _propertiesPanel.RevertEffect("CursorMagnify", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }
        /// <summary>
        /// Created on first read and cached, so every read returns the same command instance; its
        /// can-execute check always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));
        private ICommand _revertAllCommand;

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(()=>
        {
            // Reverts only the size property, using the revert setter rather than the edit setter.
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifySize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertSizeCommand;

        public ICommand RevertZoomCommand => _revertZoomCommand ?? (_revertZoomCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifyZoom, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertZoomCommand;

        public ICommand RevertShadowCommand => _revertShadowCommand ?? (_revertShadowCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifyShadow, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertShadowCommand;

        public ICommand RevertSoftnessCommand => _revertSoftnessCommand ?? (_revertSoftnessCommand = new RelayCommand(()=>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifySoftness, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertSoftnessCommand;

        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(()=>
        {
            // Sends the default straight to the panel; this command does not touch _easeIn, which
            // changes only through the EaseIn setter, for example from UpdateEaseInOutProperties.
            _propertiesPanel.ChangeEffectEaseIn("CursorMagnify", EffectPropertiesDefines.EaseInDefault);
        }, () => true));
        private ICommand _revertEaseInCommand;

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(()=>
        {
            _propertiesPanel.ChangeEffectEaseOut("CursorMagnify", EffectPropertiesDefines.EaseOutDefault);
        }, () => true));
        private ICommand _revertEaseOutCommand;

        /// <summary>
        /// Each flag becomes true only if its property type appears in the sequence; an empty
        /// sequence clears all four. The sequence is enumerated once per Contains call.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.CursorMagnifySize);
            IsSoftnessRevertable = revertableProperties.Contains(PropertyType.CursorMagnifySoftness);
            IsZoomRevertable = revertableProperties.Contains(PropertyType.CursorMagnifyZoom);
            IsShadowRevertable = revertableProperties.Contains(PropertyType.CursorMagnifyShadow);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigning through the setters means a differing value is also passed to
            // ChangeEffectEaseIn or ChangeEffectEaseOut and raises the matching revertable
            // notification; an equal value changes nothing.
            EaseIn = args.CursorMagnifyEaseIn;
            EaseOut = args.CursorMagnifyEaseOut;
        }
    }
}
