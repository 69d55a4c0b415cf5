/*
 * Saves and reads configuration values by key, and deletes the whole configuration.
 */
namespace ZalvoMex.Services
{
    public interface IAppConfigurationService
    {
        void Save(string key, string value);

        string Get(string key);

        void DeleteConfiguration();
    }
}
