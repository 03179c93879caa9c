using System;
using System.Windows;
using System.Windows.Interactivity;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.AttachedProperties;
using WPFPropertiesPanel.PropertiesPanelUI;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <summary>
    /// A Behavior that can monitor the start and end time of Color picking operation for attched ColorPicker control
    /// </summary>
    public class ColorPickerStateReporter : Behavior<ColorPicker>
    {
        private ColorPicker _AttachedElement;
        private FreezeType _FreezeType;
        private System.Windows.Media.Color _PreviousColor;
        private PropertiesPanelViewModel _PropertiesVM;
        /// <summary>
        /// Found lazily, because the control is not in the visual tree at attach time. It is cached
        /// only once found, so a null result is looked up again on the next call.
        /// </summary>
        private PropertiesPanelViewModel PropertiesVM
        {
            get
            {
                if (_PropertiesVM != null)
                {
                    return _PropertiesVM;
                }
                _PropertiesVM = AssociatedObject.FindVisualAncestor<PropertiesPanel>()?.DataContext as PropertiesPanelViewModel;
                return _PropertiesVM;
            }
        }

        /// <summary>
        /// Called after the Behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            _AttachedElement = AssociatedObject;
            _AttachedElement.ColorPickerStarted += ColorPickerStarted;
            _AttachedElement.ColorPickerEnded += ColorPickerEnded;
            // Read once at attach, so later changes to the category on the picker are not seen.
            _FreezeType = (FreezeType)_AttachedElement.GetValue(FreezeCategory.CategoryProperty);
        }

        //Delegate procedure to be called when ColorPicker control's popup is activate or loses focus
        private void ColorPickerStarted(object sender, EventArgs e)
        {
            // Without a view model the edit is not started, so the matching end is skipped too.
            if (PropertiesVM == null)
            {
                return;
            }
            // Recorded so ColorPickerEnded can tell whether anything actually changed.
            _PreviousColor = _AttachedElement.Color;
            PropertiesVM.IsColorPickerOpen = true;
            PropertiesVM.StartControlEdit(_FreezeType);
        }

        //Delegate procedure to be called when ColorPicker control's popup's mouse up event
        private void ColorPickerEnded(object sender, EventArgs e)
        {
            if (PropertiesVM == null)
            {
                return;
            }
            var colorIsChanged = _PreviousColor != _AttachedElement.Color;
            PropertiesVM.IsColorPickerOpen = false;
            // The second argument is true when the final color equals the one recorded at start.
            PropertiesVM.EndControlEdit(_FreezeType, !colorIsChanged);
            PropertiesVM.GiveFocusBackIfInEditingMode();
        }
    }
}
