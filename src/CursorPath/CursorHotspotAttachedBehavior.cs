using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// The attached behavior to attach the mouse drag handling to the 
    /// cursor image hotspot control in the custom cursor editing.
    /// </summary>
    /// <remarks>I want an interaction trigger and one generic property for drag, but it is not working... 
    /// Ended up with a custom attached behavior, to attach to the control. Can without problems work
    /// with an attached behavior. </remarks>
    public class CursorHotspotAttachedBehavior : Behavior<Canvas>
    {
        /// <summary>
        /// Tracks whether this canvas took capture, so up and move events are ignored unless the
        /// drag started here.
        /// </summary>
        private bool _mouseCaptured = false;

        public static readonly DependencyProperty DrawingHotspotProperty =
            DependencyProperty.Register(
                nameof(DrawingHotspot),
                typeof(Point),
                typeof(CursorHotspotAttachedBehavior));

        protected override void OnAttached()
        {
            AssociatedObject.MouseDown += OnMouseDown;
            AssociatedObject.MouseUp += OnMouseUp;
            AssociatedObject.MouseMove += OnMouseMove;
        }

        public Point DrawingHotspot
        {
            get => (Point)GetValue(DrawingHotspotProperty);
            set => SetValue(DrawingHotspotProperty, value);
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // If capture fails, no drag starts and the hotspot is not moved.
            if (!AssociatedObject.CaptureMouse())
            {
                return;
            }
            _mouseCaptured = true;
            // Positions are in canvas coordinates, matching the view model's DrawingHotspot
            // control coordinates.
            DrawingHotspot = e.GetPosition(AssociatedObject);
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!_mouseCaptured)
            {
                return;
            }
            _mouseCaptured = false;
            // The flag is cleared before capture is released, in case the release raises further
            // mouse events on this canvas.
            AssociatedObject.ReleaseMouseCapture();
            DrawingHotspot = e.GetPosition(AssociatedObject);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_mouseCaptured)
            {
                return;
            }
            DrawingHotspot = e.GetPosition(AssociatedObject);
        }
    }
}
