/*
 * A WPF StyleSelector subclass that holds a primary and a secondary style field.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.WebService;
using ZalvoMex.Views.Containers;

namespace ZalvoMex.Styles
{
    public class LnbStyleSelector : StyleSelector
    {
        private Style _primaryStyle;
        private Style _secondaryStyle;
    }
}
