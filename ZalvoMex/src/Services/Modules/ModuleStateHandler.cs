/*
 * Writes module events into each pod's context, found through the context manager; every method
 * ignores a pod without a context. Automatic updates switch the update mode to Update and back to
 * None, and status changes are copied as they come. The launcher's self-update status decides
 * whether the module may update, and why not.
 */
using Formula.Data.Modules;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    public class ModuleStateHandler : IModuleStateHandler
    {
        private readonly IModuleServiceContextManager _moduleServiceContextManager;

        public ModuleStateHandler(IModuleServiceContextManager moduleServiceContextManager)
        {
            _moduleServiceContextManager = moduleServiceContextManager;
        }

        /// <summary>
        /// An automatic update of a module that runs on its own afterwards runs it in the
        /// background. Its status is the updater's to tell.
        /// </summary>
        public void AutoUpdateStarted(ModulePods modulePod, bool autoRun)
        {
            var context = _moduleServiceContextManager.Get(modulePod);
            if (context == null)
                return;
            // The mode is set even when autoRun is false; only the run option depends on it.
            context.UpdateMode = UpdateMode.Update;
            if (autoRun)
                context.AutoRunOption = ModuleExecuteOption.Background;
        }

        public void AutoUpdateCompleted(ModulePods modulePod)
        {
            var context = _moduleServiceContextManager.Get(modulePod);
            if (context != null)
                context.UpdateMode = UpdateMode.None;
        }

        public void ModuleServiceStatusChanged(ModulePods modulePod, ModuleServiceStatus moduleServiceStatus)
        {
            var context = _moduleServiceContextManager.Get(modulePod);
            if (context != null)
                context.ServiceStatus = moduleServiceStatus;
        }

        /// <summary>
        /// While the launcher checks or updates itself, the modules are not updated.
        /// </summary>
        public void ModuleDisabledStatusChanged(ModulePods modulePod, SelfUpdateStatus selfUpdateStatus)
        {
            var context = _moduleServiceContextManager.Get(modulePod);
            if (context == null)
                return;
            // For example, CheckFiles disables updates with PurpleCheck and Updating disables them
            // with PurpleUpdate. Any other status enables the module again.
            switch (selfUpdateStatus)
            {
                case SelfUpdateStatus.CheckVersion:
                case SelfUpdateStatus.CheckFiles:
                    context.DisabledUpdateType = DisabledUpdateType.PurpleCheck;
                    break;
                case SelfUpdateStatus.CopyFiles:
                case SelfUpdateStatus.Updating:
                    context.DisabledUpdateType = DisabledUpdateType.PurpleUpdate;
                    break;
                default:
                    context.DisabledUpdateType = DisabledUpdateType.None;
                    break;
            }
            // IsEnabled is derived from the type just set, so the two agree after this call.
            context.IsEnabled = context.DisabledUpdateType == DisabledUpdateType.None;
        }
    }
}
