/*
 * Keeps key/value settings in a config file in the given directory, read and written through
 * System.Configuration's mapped exe configuration. Save and DeleteConfiguration only queue work:
 * each is chained onto the previous task under a lock, so file operations run one after another in
 * call order. Get first waits for whatever is queued, so a read sees every earlier save.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Reads and writes PurpleDome.config; saves go through one task guarded by a lock so writes do
    /// not overlap.
    /// </summary>
    public class AppConfigurationService : IAppConfigurationService
    {
        private const string PurpleDomeConfig = "PurpleDome.config";

        private const string ConfigurationElement = "configuration";

        private readonly IDictionary<string, string> _defaultDictionary = new Dictionary<string, string>();

        private readonly object _saveTaskLock = new object();

        private Task _saveTask = Task.CompletedTask;

        private readonly string _path;

        public AppConfigurationService(string directory)
        {
            _path = Path.Combine(directory, PurpleDomeConfig);
        }

        public void Save(string key, string value)
        {
            lock (_saveTaskLock)
            {
                // ContinueWith runs even when the previous step faulted, so one failed write does
                // not stop later ones. That step's exception is not observed.
                _saveTask = _saveTask.ContinueWith(_ => Write(key, value));
            }
        }

        /// <summary>
        /// The value in the file once the pending saves are written; else the default, or null.
        /// </summary>
        public string Get(string key)
        {
            WaitForSaves();
            try
            {
                // A missing file gives no setting and creates no file; Open would create one.
                var setting = File.Exists(_path) ? Open().AppSettings.Settings[key] : null;
                if (setting != null)
                    return setting.Value;
            }
            catch (ConfigurationErrorsException)
            {
            }
            // A key found in neither the file nor the default dictionary gives null.
            return _defaultDictionary.TryGetValue(key, out var value) ? value : null;
        }

        public void DeleteConfiguration()
        {
            lock (_saveTaskLock)
            {
                // Queued like a save: writes queued before it land first, and a save queued after
                // it recreates the file through Open.
                _saveTask = _saveTask.ContinueWith(_ => File.Delete(_path));
            }
        }

        private void Write(string key, string value)
        {
            Configuration configuration;
            try
            {
                configuration = Open();
            }
            catch (ConfigurationErrorsException)
            {
                // A broken file is started over.
                File.WriteAllText(_path, $"<{ConfigurationElement} />");
                configuration = Open();
            }
            // The key is removed first so that it holds only the new value.
            configuration.AppSettings.Settings.Remove(key);
            configuration.AppSettings.Settings.Add(key, value);
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        private Configuration Open()
        {
            if (!File.Exists(_path))
                File.WriteAllText(_path, $"<{ConfigurationElement} />");
            // The file is opened as if it were an executable's config, so its settings are read
            // from its appSettings section.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = _path }, ConfigurationUserLevel.None);
        }

        private void WaitForSaves()
        {
            Task saveTask;
            lock (_saveTaskLock)
            {
                // The task is copied under the lock and waited on outside it. Saves queued during
                // the wait are not waited for, and new saves are not blocked by a reader.
                saveTask = _saveTask;
            }
            ((IAsyncResult)saveTask).AsyncWaitHandle.WaitOne();
        }
    }
}
