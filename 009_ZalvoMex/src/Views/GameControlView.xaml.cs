using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

using PurpleStyles.Controls;
using Formula.Core.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Configuration;
using Formula.Core;
using ZalvoMex.Controls;
using CefSharp;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using DynamicData;
using DynamicData.Binding;
using Formula.Core.IoC;
using Formula.Core.Utilities;
using Formula.Data;
using Formula.Data.Agent;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Localizations;
using Formula.Data.Model.Online;
using Formula.Data.WeChat;
using Formula.Services.Analytics;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using FaqType = Formula.Data.GameBuilds.FaqType;
using LanguageType = Formula.Data.LanguageType;
using MessageType = ZalvoMex.Configuration.MessageType;
using ZalvoMex.Core.Agent;
using ZalvoMex.Core.Agent.Commands;
using ZalvoMex.Core.Agent.Queries;
using ZalvoMex.Core.Agent.Services;
using ZalvoMex.Services;
using ZalvoMex.Services.Analytics;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Install.PhysicalDisk;
using ReactiveUI;
using ShutDownConfig = ZalvoMex.Configuration.ShutDownConfig;
using NotificationConfig = ZalvoMex.Configuration.NotificationConfig;
using Formula.Infrastructure.LogD;
using Formula.Services.GameControlDataSupplier;
using IoRedirectionPackage = Formula.Data.GameServices.IoRedirectionPackage;
using IO = System.IO;
using System.Windows.Annotations;
using Formula.Domain.WeChat;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;
using ZalvoMex.Models.Command;
using PlayingCulture = Formula.Core.PlayingCulture;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Plugin;
using Formula.Rx;
using ZalvoMex.Enums;
using ZalvoMex.Models.SubStreamManager;
using ZalvoMex.Properties;
using ZalvoMex.Services.eos;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;
    
    public partial class GameControlView : GameControlViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Both handlers are created once and live as long as the view.
        /// </summary>
        private readonly AppSettingProcessor _appSettingProcessor;
        
        private readonly StoryBoardBeginHandler _storyBoardBeginHandler;
    }
}
