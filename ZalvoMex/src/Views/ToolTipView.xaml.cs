/*
 * Code-behind of the tooltip view that registers Style and Content dependency properties, of types
 * Style and string, on ToolTipView.
 */
using System.Windows;
using ZalvoMex.Core.Js;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// ToolTipView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ToolTipView
    {
        /// <summary>
        /// Registered without metadata, so both defaults are null until something sets them.
        /// </summary>
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(ToolTipView));
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(string), typeof(ToolTipView));

        public ToolTipView()
        {
            InitializeComponent();
        }
    }
}
