/*
 * Lets an element in the quick-property editor act as a drop target for reordering the properties
 * in the bound Items collection. Attaching hooks the element's drag events, and each handler
 * ignores drags whose data is not a QuickPropertyEditorDragData. DragEnter builds a
 * QuickPropertyReorderLogic from Items, the element's DataContext as drop target and the dragged
 * property; DragOver, DragLeave and Drop all reuse that one instance, so they rely on DragEnter
 * having run first for the same drag.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    [ExcludeFromCodeCoverage]
    public class ReorderQuickPropertiesBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The default collection is created once at registration and shared by every behavior
        /// whose Items is never set.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(nameof(Items), typeof(ObservableCollection<IQuickPropertyEditorQuickProperty>), typeof(ReorderQuickPropertiesBehavior), new PropertyMetadata(new ObservableCollection<IQuickPropertyEditorQuickProperty>()));

        private QuickPropertyReorderLogic _reorderLogic;

        public ObservableCollection<IQuickPropertyEditorQuickProperty> Items
        {
            get => (ObservableCollection<IQuickPropertyEditorQuickProperty>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.DragEnter += AssociatedObject_DragEnter;
            AssociatedObject.DragOver += AssociatedObject_DragOver;
            AssociatedObject.DragLeave += AssociatedObject_DragLeave;
            AssociatedObject.Drop += AssociatedObject_Drop;
        }

        private bool CanHandle(DragEventArgs e)
        { 
            // Asks for the data by its type; the is test also rejects a null result.
            return e.Data.GetData(typeof(QuickPropertyEditorDragData)) is QuickPropertyEditorDragData;
        }

        private IQuickPropertyEditorQuickProperty GetDropTarget()
        {
            // The drop target is the element's DataContext; it is null when the context does not
            // implement the interface.
            return AssociatedObject.DataContext as IQuickPropertyEditorQuickProperty;
        }

        private IQuickPropertyEditorQuickProperty GetMovingItem(IDataObject dataObject)
        {
            var dragData = dataObject.GetData(typeof(QuickPropertyEditorDragData)) as QuickPropertyEditorDragData;
            // Only called after CanHandle succeeded, so the cast result is not null here.
            return dragData.QuickProperty;
        }

        private void AssociatedObject_DragEnter(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
            {
                return;
            }

            _reorderLogic = new QuickPropertyReorderLogic(Items, GetDropTarget(), GetMovingItem(e.Data));

            // An invalid drag reports no allowed effect and marks the event handled so no further
            // handler processes it.
            if (!_reorderLogic.IsValidDrag())
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // The highlight is set only for valid drags; DragLeave clears it through
            // ResetDropZones.
            _reorderLogic.SetDropHighlightZone();

            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }

        private void AssociatedObject_DragOver(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
            {
                return;
            }

            // Asks the same logic object built at DragEnter on every move instead of rebuilding
            // it.
            if (!_reorderLogic.IsValidDrag())
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }

        private void AssociatedObject_DragLeave(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
            {
                return;
            }

            _reorderLogic.ResetDropZones();
            e.Handled = true;
        }

        private void AssociatedObject_Drop(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
            {
                return;
            }

            // The reorder itself is done by the logic built at DragEnter.
            _reorderLogic.MoveDropTarget();

            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }
    }
}
