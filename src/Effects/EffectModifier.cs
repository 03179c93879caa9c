/*
 * Turns an effect definition into a request to the properties panel passed to the constructor to
 * remove effects by that definition's model name.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.Effects
{
    public class EffectModifier : IEffectModifier
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private ICommand _deleteEffectCommand;

        public EffectModifier(IPropertiesPanel propertiesPanel)
        {
            // A null panel fails here, at construction, instead of later when the command runs.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        }

        private void DeleteEffect(EffectDef effectDef)
        {
            _propertiesPanel.RemoveEffectsWithName(effectDef.ModelName);
        }

        /// <summary>
        /// Built on first read and cached, so every later read returns the same command; its
        /// predicate always allows execution.
        /// </summary>
        public ICommand DeleteEffectCommand =>
            _deleteEffectCommand ?? (_deleteEffectCommand =
                    new RelayCommand<EffectDef>(DeleteEffect, c => true));
    }
}
