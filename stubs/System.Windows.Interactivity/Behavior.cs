// Stands in for System.Windows.Interactivity's Behavior and Behavior<T>: attached to one element, told when it is attached and detached.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A Freezable, so that bindings on a behavior in an element's collection see the element's
    /// DataContext.
    /// </summary>
    public abstract class Behavior : Animatable
    {
        protected DependencyObject AssociatedObjectBase { get; private set; }

        public void Attach(DependencyObject associatedObject)
        {
            AssociatedObjectBase = associatedObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObjectBase = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        protected T AssociatedObject => (T)AssociatedObjectBase;
    }
}
