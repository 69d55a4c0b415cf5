using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Holds all terms configurations, looks one up by id or a set by terms type, refreshes them
    /// asynchronously and clears them.
    /// </summary>
    public interface ITermsConfigManager
    {
        IReadOnlyCollection<TermsConfig> AllTermsConfigs { get; }

        TermsConfig GetTermsConfig(string termsId);

        Task<TermsConfig[]> GetTermsConfigsAsync(TermsType termsType);

        Task UpdateConfigAsync();

        void Clear();
    }
}
