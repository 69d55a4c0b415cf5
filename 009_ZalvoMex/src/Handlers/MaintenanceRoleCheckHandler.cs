using System;
using System.Threading.Tasks;
using Formula.Core;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Whether the signed-in user holds a maintenance role (Admin, GM, GA); without a signed-in
    /// user, none.
    /// </summary>
    public class MaintenanceRoleCheckHandler
    {
        private readonly Lazy<IActivationProcessor<MainUser>> _mainUserProcessor;

        public MaintenanceRoleCheckHandler(Lazy<IActivationProcessor<MainUser>> mainUserProcessor)
        {
            _mainUserProcessor = mainUserProcessor;
        }

        public Task<bool> HasMaintenanceRoleAsync() =>
            _mainUserProcessor.Value?.Current?.GetHasMaintenanceRoleAsync() ?? Task.FromResult(false);
    }
}
