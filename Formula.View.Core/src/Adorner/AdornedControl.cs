using System.Windows.Controls;

namespace Formula.View.Core.Adorner
{
    /// <summary>
    /// Hosts the content over which adorners are shown.
    /// </summary>
    public class AdornedControl : ContentControl
    {
    }
}
