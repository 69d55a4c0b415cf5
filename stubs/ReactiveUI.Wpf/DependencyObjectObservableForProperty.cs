// Stands in for ReactiveUI.Wpf's observation of dependency properties: WhenAnyValue on a WPF object follows the property's changes.
using System;
using System.ComponentModel;
using Expression = System.Linq.Expressions.Expression;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;

namespace ReactiveUI
{
    public class DependencyObjectObservableForProperty : ICreatesObservableForProperty
    {
        /// <summary>
        /// Above plain property observation, below INotifyPropertyChanged, for a dependency object's dependency property.
        /// </summary>
        public int GetAffinityForObject(Type type, string propertyName, bool beforeChanged = false) =>
            typeof(DependencyObject).IsAssignableFrom(type) && FindProperty(type, propertyName) != null ? 4 : 0;

        /// <summary>
        /// A change after each change of the property's value; ReactiveUI reads the value itself.
        /// </summary>
        public IObservable<IObservedChange<object, object>> GetNotificationForProperty(object sender, Expression expression, string propertyName,
                                                                                       bool beforeChanged = false, bool suppressWarnings = false)
        {
            var descriptor = DependencyPropertyDescriptor.FromProperty(FindProperty(sender.GetType(), propertyName), sender.GetType());
            return Observable.Create<IObservedChange<object, object>>(observer =>
            {
                EventHandler handler = (s, e) => observer.OnNext(new ObservedChange<object, object>(sender, expression, null));
                descriptor.AddValueChanged(sender, handler);
                return Disposable.Create(() => descriptor.RemoveValueChanged(sender, handler));
            });
        }

        private static DependencyProperty FindProperty(Type type, string propertyName) =>
            type.GetField(propertyName + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as DependencyProperty;
    }
}
