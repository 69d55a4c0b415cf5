using System;
using System.IO;
using System.Linq;

namespace Security.Tests
{
    /// <summary>
    /// What a test's starts of 009 change outside the test, put back on Dispose: the settings files beside the
    /// program (a start keeps its user key in PurpleDome.config; tests write their hosts into LauncherAppConfig.json
    /// and ModuleConfig.json), the data folder, one of the test's own (Mono takes it from XDG_DATA_HOME), and the
    /// navigation a test played (the view side registers it), so that no later test's services take it, and the signed-in
    /// sub-users, which a later test's game users would otherwise list.
    /// </summary>
    internal sealed class TestSettings : IDisposable
    {
        private static readonly string[] Files = { "LauncherAppConfig.json", "PurpleDome.config", "ModuleConfig.json" };
        private readonly string[] _shipped = Files.Select(x => File.ReadAllText(PathOf(x))).ToArray();
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        /// <summary>
        /// A substitute of the navigation makes Mono look into the menu items' WPF-bearing types, which then stay
        /// unloadable in the process; the entry flow, which holds a menu and which the activation tests' navigator
        /// returns, is loaded before any test makes one. The agent stand-in grows the thread pool, which holds every
        /// pool thread for seconds: grown before the first test's start, it leaves no earlier test's work to run late
        /// into a later test's services.
        /// </summary>
        static TestSettings()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ZalvoMex.Models.EntryFlow).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PurpleAgent.AgentServer).TypeHandle);
        }

        public TestSettings()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
        }

        public static string PathOf(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

        /// <summary>
        /// Writes LauncherAppConfig.json with the given settings (JSON members) for the live network's region 0.
        /// </summary>
        public static void WriteLauncherAppConfig(string settings) =>
            File.WriteAllText(PathOf("LauncherAppConfig.json"), "{ \"Live\": { \"0\": { " + settings + " } } }");

        /// <summary>
        /// The settings of the platform's hosts.
        /// </summary>
        public static string PlatformHosts(string host) => $"\"ApiGateHost\": \"{host}\", \"CliGateHost\": \"{host}\"";

        public void Dispose()
        {
            for (var i = 0; i < Files.Length; i++)
                File.WriteAllText(PathOf(Files[i]), _shipped[i]);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            if (Directory.Exists(_dataHome))
                Directory.Delete(_dataHome, true);
            Splat.Locator.CurrentMutable.UnregisterAll(typeof(ZalvoMex.Services.INavigationViewContext));
            ZalvoMex.Services.UserContext.SubUsers.Clear();
        }
    }
}
