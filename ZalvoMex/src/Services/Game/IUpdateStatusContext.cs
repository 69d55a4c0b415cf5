/*
 * Observable state of one game's install, update and run controls: statuses, progress, update
 * mode, tooltip and required OS version. It extends INotifyPropertyChanged and ReactiveUI's
 * IReactiveObject, so property changes can be observed. The four Disabled properties are read-only
 * here.
 */
using System;
using System.ComponentModel;
using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using ReactiveUI;

namespace ZalvoMex.Services.Game
{
    public interface IUpdateStatusContext : INotifyPropertyChanged, IReactiveObject
    {
        /// <summary>
        /// One event for each read-only Disabled property with the same stem.
        /// </summary>
        event EventHandler DisabledInstallTypeChanged;
        event EventHandler DisabledUpdateTypeChanged;
        event EventHandler DisabledRunTypeChanged;
        event EventHandler DisabledUninstallTypeChanged;

        GameInfo GameInfo { get; }
        IProgressContext ProgressContext { get; set; }

        /// <summary>
        /// GameServiceStatus and GameCommonStatus are two separate settable statuses of the same
        /// type.
        /// </summary>
        GameServiceStatus GameServiceStatus { get; set; }
        GameServiceStatus GameCommonStatus { get; set; }
        DisabledInstallType DisabledInstallType { get; }
        DisabledUpdateType DisabledUpdateType { get; }
        DisabledRunType DisabledRunType { get; }
        DisabledUninstallType DisabledUninstallType { get; }
        GamePlayingStatus GamePlayingStatus { get; set; }

        PlayStatus PlayStatus { get; set; }
        UpdateMode UpdateMode { get; set; }
        string GameId { get; set; }
        SelfUpdateStatus SelfUpdateStatus { get; set; }
        string TooltipMessage { get; set; }
        WindowsVersion? RequireOSVersion { get; set; }
    }
}
