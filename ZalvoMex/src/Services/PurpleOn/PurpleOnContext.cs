/*
 * Holds the companion feature's observable state: whether any game supports it, the notifications
 * received, the link status and the group ids of the supporting games. Setters go through
 * RaiseAndSetIfChanged, so bound views and WhenAnyValue subscribers see each change.
 * PurpleOnService writes the group ids and the support flag. The status handler chain writes
 * Status.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Formula.Agents.PurpleOn.Models;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using Formula.Agents.PurpleOn;
using log4net;
using System.Windows;
using System.Reactive.Linq;
using Splat;
using AutoMapper;
using Formula.Domain;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using Formula.Core;
using Formula.Core.Extensions;
using ZalvoMex.Services.Dialog;
using Formula.Services.Log.Handlers;
using Formula.Core.Handlers;
using Formula.Data.Models;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.UpdateCenter;
using DynamicData;
using Formula.Data.Game;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Script;
using System.Collections.ObjectModel;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Observable state of the companion feature, used for binding. It holds support status,
    /// notifications and the connection status.
    /// </summary>
    public class PurpleOnContext : ReactiveUI.ReactiveObject
    {
        #region Services
        private readonly ILogHandler _logHandler;
        #endregion Services

        #region Private Fields

        /// <summary>
        /// Whether the companion feature is supported.
        /// </summary>
        private bool _isSupportPurpleOn;
        /// <summary>
        /// Notifications shown to the user.
        /// </summary>
        private IList<PurpleOnNotification> _messages;
        private PurpleOnStatus _status;
        #endregion
        #region Group Ids
        /// <summary>
        /// Group ids known to the context.
        /// </summary>
        private IEnumerable<GroupId> _groupIds;
        #endregion Group Ids

        public PurpleOnContext(ILogHandler logHandler)
        {
            _logHandler = logHandler;
            // Created once and never replaced; Messages exposes this same instance, so items added
            // later show up in lists already bound to it.
            _messages = new ObservableCollection<PurpleOnNotification>();
            // Starts empty rather than null, so a Contains check made before the first assignment
            // simply finds nothing.
            _groupIds = new GroupId[0];
        }

        public bool IsSupportPurpleOn
        {
            get => _isSupportPurpleOn;
            set => this.RaiseAndSetIfChanged(ref _isSupportPurpleOn, value);
        }

        public IList<PurpleOnNotification> Messages => _messages;

        public PurpleOnStatus Status
        {
            get => _status;
            set
            {
                // The debug line is written only for a real change, and before the property is
                // raised.
                if (_status != value)
                    _logHandler.Debug($"[PurpleOnContext] status {value}");
                this.RaiseAndSetIfChanged(ref _status, value);
            }
        }

        public IEnumerable<GroupId> GroupIds
        {
            get => _groupIds;
            // RaiseAndSetIfChanged compares with default equality, which for an array is by
            // reference, so assigning a new array always raises, even when it holds the same ids.
            set => this.RaiseAndSetIfChanged(ref _groupIds, value);
        }
    }
}
