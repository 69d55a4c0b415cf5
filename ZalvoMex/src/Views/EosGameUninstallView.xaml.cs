/*
 * Code-behind for the EOS game uninstall view. It only loads the layout defined in XAML, so its
 * behaviour comes from the markup and its bindings.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Formula.View.Core;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// EosGameUninstallView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class EosGameUninstallView : EosGameUninstallViewBase
    {
        public EosGameUninstallView()
        {
            InitializeComponent();
        }
    }
}
