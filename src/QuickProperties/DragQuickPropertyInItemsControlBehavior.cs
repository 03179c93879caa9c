using InteropDependencies.QuickProperties;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFPropertiesPanel.QuickProperties
{
	/// <summary>
	/// Inserts Drag drop data for the quick property that this behavior is attached to.
	/// </summary>
    public class DragQuickPropertyInItemsControlBehavior : Behavior<Thumb>
    {
		protected override void OnAttached()
		{

			AssociatedObject.DragStarted += AssociatedObject_DragStarted;
		}

		/// <summary>
		/// The DataContext is passed with an "as" cast, so a context that isn't a quick property
		/// yields drag data holding null.
		/// </summary>
		private void AssociatedObject_DragStarted(object sender, DragStartedEventArgs e)
		{
			DragDrop.DoDragDrop(AssociatedObject, new QuickPropertyEditorDragData(AssociatedObject.DataContext as IQuickPropertyEditorQuickProperty), DragDropEffects.Copy);
		}
	}
}
