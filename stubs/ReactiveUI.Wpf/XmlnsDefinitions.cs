// Stands in for ReactiveUI.Wpf's XAML namespace: http://reactiveui.net names the ReactiveUI namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://reactiveui.net", "ReactiveUI")]
