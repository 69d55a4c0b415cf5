// Stands in for System.Windows.Interactivity's TriggerAction<T>: an action on one element, run by Invoke.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : Animatable
        where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject associatedObject) => AssociatedObject = (T)associatedObject;

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
