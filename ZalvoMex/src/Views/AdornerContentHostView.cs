using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views
{
    using System;
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Windows;
    using System.Windows.Controls;

    using Formula.Utilities;

    public partial class AdornerContentHostView : AdornerContentHostViewBase
    {
        /// <summary>
        /// The view model now shown in the adorner host.
        /// </summary>
        private CALVENIXViewModelBase _currentViewModel;

        public AdornerContentHostView()
        {
            InitializeComponent();
            this.WhenAnyValue(x => x.ViewModel.ContentViewModel).Subscribe(ShowContent);
            // Taken away with content still shown: the adorner closed other than by its close button.
            Unloaded += (sender, e) => ViewModel?.ClosedCommand.Execute(null);
        }

        /// <summary>
        /// Shows the view of the content view model in the host, and tells the view model once it is shown.
        /// </summary>
        private void ShowContent(CALVENIXViewModelBase viewModel)
        {
            if (viewModel == _currentViewModel)
            {
                return;
            }

            _currentViewModel = viewModel;
            var view = viewModel == null ? null : ViewLocator.Current.ResolveView(viewModel);
            if (view != null)
            {
                view.ViewModel = viewModel;
            }

            ViewHost.Content = view;
            if (view != null)
            {
                ViewModel.LoadedCommand.Execute(null);
            }
        }
    }
}
