/*
 * Turns revert requests from the panel UI into calls on IPropertiesPanel. Each property or effect
 * revert asks the setter provider for the revert setter when it runs, so the edit-all-animations
 * mode in force at that moment decides how values are written back. Commands are created on first
 * read and then reused. Ease-in and ease-out reverts pass only the effect name and take no setter.
 */
using System;
using System.Collections.Generic;

using InteropDependencies.PropertiesPanel;
using InteropDependencies.Annotations;
using WPFCommonViewModel.Command;
using System.Windows.Input;

namespace WPFPropertiesPanel
{
    public class PropertyReverter : IPropertyReverter
    {
        private ICommand _revertPropertiesCommand;
        private ICommand _revertPropertyCommand;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        public PropertyReverter(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
        }

        /// <summary>
        /// Each RelayCommand is typed to its command parameter: a sequence of property types, a
        /// single property type, or an effect model name for the two ease commands.
        /// </summary>
        public ICommand RevertPropertiesCommand => _revertPropertiesCommand ?? (_revertPropertiesCommand = new RelayCommand<IEnumerable<PropertyType>>(RevertProperties));
        public ICommand RevertPropertyCommand => _revertPropertyCommand ?? (_revertPropertyCommand = new RelayCommand<PropertyType>(RevertProperty));
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand<string>(RevertEaseIn));
        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand<string>(RevertEaseOut));

        public void RevertEffect(string effectModelName)
        {
            // An effect name with no entry is ignored without error. "Tonal", for example, reverts
            // the ten tint properties plus its blending-range parameters in one call.
            if (PropertyComponentsProvider.EffectTypeToEffectProperties.TryGetValue(effectModelName, out var properties))
            {
                _propertiesPanel.RevertEffect(effectModelName, properties, _getPropertySetterProvider.GetRevertPropertySetter());
            }
        }

        public void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType)
        {
            // Callout properties go through a separate panel call that also takes the callout
            // type, so the same property type can be reverted per callout kind.
            _propertiesPanel.RevertCalloutSectionPropertyValue(propertyType, calloutType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperties(IEnumerable<PropertyType> properties)
        {
            _propertiesPanel.RevertPropertyValues(properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType property)
        {
            _propertiesPanel.RevertPropertyValue(property, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertEaseIn(string effectModelName)
        {
            _propertiesPanel.RevertEffectEaseIn(effectModelName);
        }

        private void RevertEaseOut(string effectModelName)
        {
            _propertiesPanel.RevertEffectEaseOut(effectModelName);
        }
    }
}
