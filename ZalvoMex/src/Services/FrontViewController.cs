/*
 * Runs the registered front views in order: each is asked whether it needs showing, and those that
 * do go through pre-show, show and post-show while the status moves from Ready to Showing. A view
 * leaves the shared list when its turn ends, whether it showed, was passed over or threw, so the
 * loop moves on. CloseFrontView cancels the loop's token and closes every view still listed, which
 * ends the awaited ShowAsync of a view built on FrontViewModelBase. The run ends as Finished if
 * any view showed and as Skip if none did, and each change of status raises StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services
{
    public interface IFrontViewController
    {
        FrontViewStatus Status { get; }

        event EventHandler<FrontViewStatusArgs> StatusChanged;

        void Register(params IFrontViewModel[] viewModels);

        void UnRegisterAll();

        Task ShowFrontViewsAsync();

        void CloseFrontView();

        void Clear();
    }

    public enum FrontViewStatus
    {
        /// <summary>
        /// 준비중
        /// </summary>
        Ready,

        /// <summary>
        /// 스킵됨
        /// </summary>
        Skip,

        /// <summary>
        /// 들어가는 중
        /// </summary>
        Showing,

        /// <summary>
        /// 들어감
        /// </summary>
        Finished
    }

    public class FrontViewStatusArgs : EventArgs
    {
        private readonly FrontViewStatus _status;

        public FrontViewStatusArgs(FrontViewStatus status)
        {
            _status = status;
        }

        public FrontViewStatus Status => _status;
    }

    public class FrontViewController : IFrontViewController, IDisposable
    {
        /// <summary>
        /// Every read and change of this list takes the lock on the list itself, since registering,
        /// closing and the show loop all touch it.
        /// </summary>
        private readonly List<IFrontViewModel> _controlViewModels;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Replaced by each ShowFrontViewsAsync call; CloseFrontView cancels whichever was made
        /// last.
        /// </summary>
        private CancellationTokenSource _cts;
        private bool _disposed;
        private EventHandler<FrontViewStatusArgs> _statusChanged;
        private FrontViewStatus _status;

        public FrontViewController(ILogHandler logHandler)
        {
            _controlViewModels = new List<IFrontViewModel>();
            _logHandler = logHandler;
        }

        public FrontViewStatus Status => _status;

        public event EventHandler<FrontViewStatusArgs> StatusChanged
        {
            add => _statusChanged += value;
            remove => _statusChanged -= value;
        }

        public void Register(params IFrontViewModel[] viewModels)
        {
            lock (_controlViewModels)
                _controlViewModels.AddRange(viewModels);
        }

        public void UnRegisterAll()
        {
            lock (_controlViewModels)
                _controlViewModels.Clear();
        }

        /// <summary>
        /// Shows the registered views in their order, each that says it needs showing, one after
        /// the other; each view leaves the list once its turn is over, so it shows once.
        /// </summary>
        public async Task ShowFrontViewsAsync()
        {
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            var isShown = false;
            SetStatus(FrontViewStatus.Ready);
            // The first view is read again on each pass, so views registered while the loop runs
            // are shown too; with an empty list the loop never runs and the status goes from Ready
            // to Skip.
            while (!token.IsCancellationRequested && FirstRegistered() is IFrontViewModel viewModel)
            {
                try
                {
                    // The continue still runs the finally, so a view that needs no showing is
                    // removed as well.
                    if (!await viewModel.CheckIfNeedShowAsync())
                        continue;

                    isShown = true;
                    SetStatus(FrontViewStatus.Showing);
                    await viewModel.PreShowAsync();
                    await viewModel.ShowAsync();
                    await viewModel.PostShowAsync();
                }
                catch (Exception e)
                {
                    // A failing view is logged and dropped, and the views after it still get their
                    // turn.
                    _logHandler.WriteError($"Front view {viewModel.GetType().Name} failed: {e}");
                }
                finally
                {
                    lock (_controlViewModels)
                        _controlViewModels.Remove(viewModel);
                }
            }

            // Example: with three views where only the second needs showing, the status goes
            // Ready, Showing, Finished; if none needs showing, Ready then Skip.
            SetStatus(isShown ? FrontViewStatus.Finished : FrontViewStatus.Skip);
        }

        /// <summary>
        /// Ends the showing: the view on screen closes and the rest are not shown.
        /// </summary>
        public void CloseFrontView()
        {
            // Cancelling stops the loop before its next view; closing the listed views ends the
            // one being awaited, whose finally then removes it.
            _cts?.Cancel();
            lock (_controlViewModels)
                _controlViewModels.ToList().ForEach(x => x.Close());
        }

        public void Clear()
        {
            CloseFrontView();
            UnRegisterAll();
            SetStatus(FrontViewStatus.Ready);
        }

        private IFrontViewModel FirstRegistered()
        {
            lock (_controlViewModels)
                return _controlViewModels.FirstOrDefault();
        }

        private void SetStatus(FrontViewStatus status)
        {
            // Setting the status it already has raises no event, so listeners hear only real
            // changes.
            if (_status == status)
                return;

            _status = status;
            _statusChanged?.Invoke(this, new FrontViewStatusArgs(status));
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            _cts?.Dispose();
        }
    }
}
