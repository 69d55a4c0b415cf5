/*
 * Declares the parsed command-line options. Properties with a setter, such as AutoRun or
 * AutoLogin, can change after parsing, while the others are read-only. String properties carry
 * option values, bool ones carry flags, and the enum-typed ones carry account details.
 */
using Formula.Domain;

namespace ZalvoMex.Infrastructure
{
    public interface IExecutingOptions
    {
        bool AllowMultiLauncher { get; }
        bool AllowProxy { get; }
        bool Root { get; }
        string GameId { get; }
        string AppGroupCode { get; set; }
        string GameDetail { get; set; }
        bool NoSelfUpdate { get; }
        Formula.Core.ServiceNetwork ServiceNetwork { get; }
        bool AutoRun { get; set; }
        bool ClearCache { get; }
        bool ShowDevTools { get; }
        bool NoPurpleMobileConfig { get; }
        bool ClearStorage { get; }
        string PushCommand { get; set; }
        bool MinorUpdate { get; }
        bool NoServiceNetworkApi { get; }
        string TargetRef { get; }
        bool DisableRoleCheck { get; }
        bool NoContentConfig { get; }
        bool NoModuleUpdate { get; }
        bool RestartSignIn { get; set; }
        bool UseCefAccessibility { get; }
        bool DisableAutoUpdate { get; }
        string UninstallGameId { get; }
        bool DisableWhitelist { get; }
        string AutoLogin { get; set; }
        AccountMarketType AccountMarketType { get; set; }
        CompanyCode AccountCompanyCode { get; set; }
        string AccountCountryCode { get; set; }
        bool Background { get; set; }
        bool DisableAutoRun { get; }
        bool GPG { get; }
        /// <summary>
        /// A nullable bool, which gives three states where the other flags have two.
        /// </summary>
        bool? LabZone { get; }
        bool Verbose { get; }
    }
}
