/*
 * Wraps one DynamicProperty for binding in the properties panel and passes edits through to it.
 * Most properties read straight from the wrapped definition on every access and are not cached.
 * Setting Value writes into the definition, calls the change callback and then raises a change
 * notification. Revert is exposed as a command that only calls the revert callback supplied by the
 * owner.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using Theming.Colors;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class DynamicPropertyViewModel : BindableBase, IHistoryFreezerProvider
    {
        private readonly DynamicProperty _propertyDef;
        private readonly Action _changePropertyAction;
        private readonly Action _revertPropertyAction;

        private bool _isRevertible;
        private ICommand _revertPropertyCommand;

        public IHistoryFreezer HistoryFreezer { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public DynamicPropertyViewModel(
            DynamicProperty propertyDef, 
            Action changePropertyAction,
            Action revertPropertyAction, 
            IHistoryFreezer historyFreezer, 
            IColorPickerStateViewModel colorPickerStateViewModel,
            IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            // Every argument is required; a null one throws, so the members below use them without
            // checks.
            _propertyDef = propertyDef ?? throw new ArgumentNullException(nameof(propertyDef));
            _changePropertyAction = changePropertyAction ?? throw new ArgumentNullException(nameof(changePropertyAction));
            _revertPropertyAction = revertPropertyAction ?? throw new ArgumentNullException(nameof(revertPropertyAction));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        }

        public string Name => _propertyDef.Name;

        public ParameterUserInterfaceType UserInterfaceType => _propertyDef.UserInterfaceType;

        public object DefaultValue => _propertyDef.DefaultValue;

        public object MinValue => _propertyDef.MinValue;

        public object MaxValue => _propertyDef.MaxValue;
       
        public bool IsIndeterminate => _propertyDef.IsIndeterminate;
     
        public bool IsRevertible
        {
            get { return _isRevertible; }
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one.
            set { SetProperty(ref _isRevertible, value); }
        }

        public object Value
        {
            get => _propertyDef.Value;

            set
            {
                // Both sides are object, so == compares references: a boxed value that is equal
                // but in a new box still counts as a change.
                if (_propertyDef.Value == value)
                {
                    return;
                }

                // The definition is updated before the callback runs, so the callback sees the new
                // value.
                _propertyDef.Value = value;
                _changePropertyAction();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The command is created on first access and the same instance is returned afterwards; it
        /// has no CanExecute condition.
        /// </summary>
        public ICommand RevertPropertyCommand => 
            _revertPropertyCommand ?? 
            (_revertPropertyCommand = new DelegateCommand(() => _revertPropertyAction()));
    }
}
