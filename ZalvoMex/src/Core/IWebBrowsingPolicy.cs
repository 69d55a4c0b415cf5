/*
 * A contract giving internal-browsing URI patterns, an asynchronous config update, and a clear.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Core
{
    public interface IWebBrowsingPolicy
    {
        IEnumerable<string> InternalBrowsingUriPatterns { get; }

        Task UpdateConfigAsync();

        void Clear();
    }
}
