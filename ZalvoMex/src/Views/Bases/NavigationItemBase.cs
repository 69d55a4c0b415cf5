using System.Windows.Controls;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// An item of the navigation, which the special tooltip can be bound to.
    /// </summary>
    public class NavigationItemBase : ContentControl
    {
    }
}
