using Formula.Core.Types;
using Newtonsoft.Json;

namespace Formula.Data.Models
{
    /// <summary>
    /// One step of a Purple script (a *.pisf file in the game's folder, a JSON array of steps):
    /// a registry flag to set, or an external process to run, at the point its execution type
    /// names. Paths and arguments may hold the tokens %INSTALLDIR%, %USER_MYDOCS%,
    /// %LOCALAPPDATA% and %PURPLEPATH%.
    /// </summary>
    public class PurpleScriptItem
    {
        public ScriptExecutionType ExecutionType { get; set; }

        /// <summary>
        /// Full name of the registry key (HKEY_CURRENT_USER\...) whose value RegistryValueName is
        /// set to the flag value.
        /// </summary>
        public string RegistryKey { get; set; }

        public string RegistryValueName { get; set; }

        /// <summary>
        /// Program of the external process to run.
        /// </summary>
        public string FilePath { get; set; }

        public string Arguments { get; set; }

        /// <summary>
        /// Seconds the process may run; 0 takes the processor's default.
        /// </summary>
        public int TimeoutSeconds { get; set; }

        /// <summary>
        /// When true, the game's registry entries are kept.
        /// </summary>
        public bool PreventGameRegistryDeletion { get; set; }

        /// <summary>
        /// Folder of the game the script was read from, which %INSTALLDIR% stands for.
        /// </summary>
        [JsonIgnore]
        public string InstallDirectory { get; set; }
    }
}
