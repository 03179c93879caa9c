// Stand-in for the maker's live-preview combo box of WPFCommonControls: an attached behavior that drives a ComboBox's
// ILivePreviewable view model (its DataContext). While the list is open the view model is in live preview and applies
// each item the person highlights (none while the combo box held no item when the list opened); when the list closes it
// applies the held item again, then the one the combo box holds now (the one picked), leaves live preview and refreshes
// its view. So a list closed without a pick, or with a pick the view model passes over, leaves the held item applied.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonFiles.AttachedBehaviors;

namespace WPFCommonControls
{
    public static class LivePreview
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(LivePreview), new PropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject element) => (bool)element.GetValue(IsEnabledProperty);

        public static void SetIsEnabled(DependencyObject element, bool value) => element.SetValue(IsEnabledProperty, value);

        private static void OnIsEnabledChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (!(element is ComboBox comboBox) || !(bool)e.NewValue)
            {
                return;
            }
            object held = null;
            comboBox.DropDownOpened += (sender, args) =>
            {
                held = comboBox.SelectedItem;
                if (comboBox.DataContext is ILivePreviewable previewable)
                {
                    previewable.IsLivePreviewActive = true;
                }
            };
            // The combo box moves keyboard focus to the item the mouse or the arrow keys highlight.
            comboBox.AddHandler(UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((sender, args) =>
            {
                if (comboBox.IsDropDownOpen && held != null && args.OriginalSource is ComboBoxItem item && comboBox.DataContext is ILivePreviewable previewable)
                {
                    previewable.RunLivePreview(comboBox.ItemContainerGenerator.ItemFromContainer(item));
                }
            }));
            comboBox.DropDownClosed += (sender, args) =>
            {
                if (comboBox.DataContext is ILivePreviewable previewable)
                {
                    previewable.RunLivePreview(held);
                    previewable.RunLivePreview(comboBox.SelectedItem);
                    // Out of live preview first, so that the refresh reaches the view.
                    previewable.IsLivePreviewActive = false;
                    previewable.SyncLiveProperties();
                }
            };
        }
    }
}
