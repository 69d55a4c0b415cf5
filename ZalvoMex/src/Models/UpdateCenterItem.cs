using System;
using System.Reactive.Linq;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Update center entry with its context, number and type.
    /// </summary>
    public class UpdateCenterItem : ReactiveObject {
        private IUpdateCenterContext _context;
        private int _number;
        private UpdateCenterItemType _updateCenterItemType;
        private bool _longestWaitTime;

        /// <summary>
        /// The entry's type follows its context: a build with a job and its progress is working, one
        /// with a job and no progress yet is pending, any other is updatable.
        /// </summary>
        public UpdateCenterItem(IUpdateCenterContext context, int number) {
            _context = context;
            _number = number;
            context.WhenAnyValue(x => x.ServiceStatus, x => x.ProgressInfo)
                   .Subscribe(x => UpdateCenterItemType = !IsWorking(x.Item1) ? UpdateCenterItemType.Updatable
                                                          : x.Item2 == null ? UpdateCenterItemType.Pending : UpdateCenterItemType.Working);
        }

        public IUpdateCenterContext Context => _context;

        /// <summary>
        /// The entry's place in the update center's order, from 1.
        /// </summary>
        public int Number => _number;

        public UpdateCenterItemType UpdateCenterItemType {
            get => _updateCenterItemType;
            private set {
                this.RaiseAndSetIfChanged(ref _updateCenterItemType, value);
                this.RaisePropertyChanged(nameof(IsInstallable));
                this.RaisePropertyChanged(nameof(IsUpdatable));
            }
        }

        /// <summary>
        /// Marks the pending entry that has waited longest.
        /// </summary>
        public bool LongestWaitTime { get => _longestWaitTime; set => this.RaiseAndSetIfChanged(ref _longestWaitTime, value); }

        public GameInfo GameInfo => _context.GameInfo;

        public bool IsInstallable => _updateCenterItemType == UpdateCenterItemType.Updatable && _context.ServiceStatus == GameServiceStatus.NotInstalled;

        public bool IsUpdatable => _updateCenterItemType == UpdateCenterItemType.Updatable && _context.ServiceStatus != GameServiceStatus.NotInstalled;

        /// <summary>
        /// A working entry downloads while the shown speed is above zero; the presenter sets it to
        /// zero when the job pauses.
        /// </summary>
        public bool IsPausable => _updateCenterItemType == UpdateCenterItemType.Working && _context.DownloadDeltaBytes > 0;

        public bool IsResumable => _updateCenterItemType == UpdateCenterItemType.Working && _context.DownloadDeltaBytes <= 0;

        /// <summary>
        /// A build in one of these statuses has its job at work.
        /// </summary>
        internal static bool IsWorking(GameServiceStatus status) =>
            status == GameServiceStatus.Installing || status == GameServiceStatus.Updating || status == GameServiceStatus.CheckingFiles;
    }
}
