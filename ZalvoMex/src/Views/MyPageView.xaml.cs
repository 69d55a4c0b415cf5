using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Akavache;
using DynamicData.Binding;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MyPageView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MyPageView : MyPageViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Each showing of the page opens its view model.
        /// </summary>
        public MyPageView()
        {
            InitializeComponent();
            Loaded += (sender, e) => ViewModel?.OnOpened();
        }

        /// <summary>
        /// Nothing of the page closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
