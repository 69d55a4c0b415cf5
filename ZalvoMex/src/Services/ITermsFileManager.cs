/*
 * Asynchronously loads terms infos for the given ids and the path of a package agreement file.
 */
using ZalvoMex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface ITermsFileManager
    {
        Task<TermsInfo[]> GetTermsInfosAsync(IEnumerable<string> termsIds);

        Task<string> GetPCPackageAgreementFilePathAsync();
    }
}
