/*
 * The states an uninstall reports, including one while its uninstall script runs.
 */
namespace ZalvoMex.Services.Game
{
    public enum GameUninstallStatus
    {
        Uninstalling,
        Error,
        Success,
        UninstallScriptExecuting
    }
}
