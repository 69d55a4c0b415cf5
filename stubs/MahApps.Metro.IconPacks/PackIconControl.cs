// Stands in for PackIconControl<TKind> of MahApps.Metro.IconPacks (not served for net48): keeps the Kind and the data the factory's dictionary holds for it.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    /// <summary>
    /// An icon control: Data is the entry of the factory's dictionary for Kind, or null when the
    /// dictionary has none (the default kind). It draws no icon: it is a blank placeholder of the icon's size (16).
    /// </summary>
    public class PackIconControl<TKind> : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(
                nameof(Kind),
                typeof(TKind),
                typeof(PackIconControl<TKind>),
                new PropertyMetadata(default(TKind), (d, e) => ((PackIconControl<TKind>)d).UpdateData()));

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(nameof(Data), typeof(string), typeof(PackIconControl<TKind>));

        private readonly Lazy<IDictionary<TKind, string>> _dataIndex;

        public PackIconControl(Func<IDictionary<TKind, string>> dataIndexFactory)
        {
            if (dataIndexFactory == null) throw new ArgumentNullException(nameof(dataIndexFactory));
            _dataIndex = new Lazy<IDictionary<TKind, string>>(dataIndexFactory);
            Width = Height = 16;
        }

        public TKind Kind
        {
            get => (TKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }

        public string Data
        {
            get => (string)GetValue(DataProperty);
            private set => SetValue(DataProperty, value);
        }

        private void UpdateData()
        {
            Data = _dataIndex.Value.TryGetValue(Kind, out var data) ? data : null;
        }
    }
}
