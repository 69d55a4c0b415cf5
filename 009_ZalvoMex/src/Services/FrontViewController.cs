using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services
{
    /// <summary>
    /// View models are registered first and then shown by ShowFrontViewsAsync. Status reports
    /// progress, and StatusChanged announces each change.
    /// </summary>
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

    /// <summary>
    /// The members have the values Ready 0, Skip 1, Showing 2 and Finished 3. Reordering them
    /// changes any stored or compared number.
    /// </summary>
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
    }

    /// <summary>
    /// This class owns _cts and is IDisposable, so disposing it is its job. _disposed records that
    /// disposal has happened.
    /// </summary>
    public class FrontViewController : IFrontViewController, IDisposable
    {
        private readonly List<IFrontViewModel> _controlViewModels;
        private readonly ILogHandler _logHandler;
        private CancellationTokenSource _cts;
        private bool _disposed;
        /// <summary>
        /// This backing delegate for StatusChanged is null while no handler is attached.
        /// </summary>
        private EventHandler<FrontViewStatusArgs> _statusChanged;
        private FrontViewStatus _status;
    }
}
