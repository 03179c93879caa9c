using System;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// The bypass switch of one effect: the command asks the editor to flip the effect's bypass,
    /// and UpdateIsBypassed reads the state back from the editor.
    /// </summary>
    public class BypassableEffectViewModel : BindableBase, IBypassableEffectViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly EffectDef _effectDef;
        private bool _isBypassed;
        private ICommand _setBypassAttributeValuesCommand;

        public BypassableEffectViewModel(IPropertiesPanel propertiesPanel, EffectDef effectDef)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _effectDef = effectDef ?? throw new ArgumentNullException(nameof(effectDef));
        }

        public bool IsBypassed
        {
            get { return _isBypassed; }
            private set { SetProperty(ref _isBypassed, value); }
        }

        /// <summary>
        /// Sends the opposite of the current state; IsBypassed follows when the editor reports back.
        /// </summary>
        public ICommand SetBypassAttributeValuesCommand => _setBypassAttributeValuesCommand ?? (_setBypassAttributeValuesCommand =
            new DelegateCommand(() => _propertiesPanel.SetEffectBypassAttributeValues(_effectDef.ModelName, !IsBypassed)));

        public void UpdateIsBypassed()
        {
            IsBypassed = _propertiesPanel.IsEffectBypassed(_effectDef.ModelName);
        }
    }
}
