// Stand-in for Microsoft.Xaml.Behaviors.Wpf and System.Windows.Interactivity (not served here): a behavior attaches to
// one element and is attached from XAML through Interaction.Behaviors. Behaviors are freezables held in a freezable
// collection, so bindings on them see the element's data context.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Animatable
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>The behaviors of an element: each is attached when added and detached when removed.</summary>
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        private DependencyObject _owner;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        internal void Attach(DependencyObject owner)
        {
            _owner = owner;
            foreach (var behavior in this)
            {
                behavior.Attach(owner);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Behavior behavior in e.OldItems ?? Array.Empty<Behavior>())
            {
                behavior.Detach();
            }
            if (_owner == null)
            {
                return;
            }
            foreach (Behavior behavior in e.NewItems ?? Array.Empty<Behavior>())
            {
                behavior.Attach(_owner);
            }
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }
            return behaviors;
        }
    }
}

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Microsoft.Xaml.Behaviors.Behavior<T> where T : DependencyObject
    {
    }
}
