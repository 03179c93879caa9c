/*
 * Chooses which property setter the panel uses, based on the shared edit-all-animations view
 * model's flag. In that mode reverts use the delayed setter, and ordinary edits are split by
 * property category.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using InteropDependencies.PropertiesPanel;
using System;

namespace WPFPropertiesPanel
{
    public class GetPropertySetterProvider : IGetPropertySetterProvider
    {
        private readonly IEditAllAnimationsViewModel _editAllAnimationsViewModel;

        public GetPropertySetterProvider(IEditAllAnimationsViewModel editAllAnimationsViewModel)
        {
            _editAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
        }

        public PropertySetter GetRevertPropertySetter()
        {
            return _editAllAnimationsViewModel.EditAllAnimations ? PropertySetter.DelayedPropertySetter : PropertySetter.RegularPropertySetter;
        }

        public PropertySetter GetPropertySetter(PropertyCategory propertyCategory)
        {
            // With the flag on, AnimationProperty gets the simple setter and every other category
            // gets the delayed one. With it off, every category gets the regular setter.
            if (_editAllAnimationsViewModel.EditAllAnimations)
            {
                return propertyCategory == PropertyCategory.AnimationProperty ? PropertySetter.SimplePropertySetter : PropertySetter.DelayedPropertySetter;
            }

            return PropertySetter.RegularPropertySetter;
        }
    }
}
