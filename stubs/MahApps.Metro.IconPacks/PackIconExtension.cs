// Stands in for PackIconExtension<TPack, TKind> of MahApps.Metro.IconPacks (not served for net48): a XAML markup extension that gives an icon control of the set kind.
using System;
using System.Windows.Markup;

namespace MahApps.Metro.IconPacks
{
    /// <summary>
    /// Gives a new TPack control showing Kind each time WPF asks for the value.
    /// </summary>
    public class PackIconExtension<TPack, TKind> : MarkupExtension
        where TPack : PackIconControl<TKind>, new()
    {
        public PackIconExtension()
        {
        }

        public PackIconExtension(TKind kind)
        {
            Kind = kind;
        }

        public TKind Kind { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TPack { Kind = Kind };
        }
    }
}
