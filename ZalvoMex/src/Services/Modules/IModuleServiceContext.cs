/*
 * A module's observable state: its update mode, pod, service status, why its updates are disabled,
 * last error handler, auto-run option and whether it is enabled. ModuleStateHandler writes these
 * properties, and ModuleServiceMenuStatusHandler watches ServiceStatus through ReactiveUI.
 */
using System.ComponentModel;
using Formula.Data.Modules;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleServiceContext : IReactiveObject, INotifyPropertyChanged, INotifyPropertyChanging, IEnableLogger
    {
        UpdateMode UpdateMode { get; set; }
        ModulePods ModulePod { get; set; }
        string GameId { get; }
        ModuleServiceStatus ServiceStatus { get; set; }
        DisabledUpdateType DisabledUpdateType { get; set; }
        IUpdateErrorHandler LastErrorHandler { get; set; }
        ModuleExecuteOption AutoRunOption { get; set; }
        bool IsEnabled { get; set; }
    }
}
