using System;
using System.Reactive.Disposables;
using System.Windows;
using MvvmDialogs;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure.Dialogs
{
    /// <summary>
    /// Opens a web form as a dialog of its own, on the UI thread, through the dialog service.
    /// </summary>
    public class WebformPresenter : IWebformPresenter
    {
        private readonly IDialogService _dialogService;
        private readonly Func<WebformViewModel> _webformFactory;

        public WebformPresenter(IDialogService dialogService, Func<WebformViewModel> webformFactory)
        {
            _dialogService = dialogService;
            _webformFactory = webformFactory;
        }

        /// <summary>
        /// The form closes with a true result when the handle is disposed; closed by the user, it
        /// tells the caller.
        /// </summary>
        public IDisposable Show(string address, string title, int width, int height, Action closed)
        {
            var dispatcher = Application.Current.Dispatcher;
            var webform = _webformFactory();
            dispatcher.InvokeAsync(() =>
            {
                webform.Title = title;
                webform.Width = width;
                webform.Height = height;
                webform.Load(address);
                if (_dialogService.ShowDialog(null, webform) != true)
                    closed();
                webform.Dispose();
            });
            return Disposable.Create(() => dispatcher.InvokeAsync(() => webform.DialogResult = true));
        }
    }
}
