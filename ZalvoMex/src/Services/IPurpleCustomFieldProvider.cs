/*
 * Asynchronously returns an AppConfigPurpleDataResult; Invalidate is its only synchronous member.
 */
using Formula.Services.Platform.Data;
using ZalvoMex.Services.SignIn;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IPurpleCustomFieldProvider
    {
        Task<AppConfigPurpleDataResult> GetAsync();

        void Invalidate();
    }
}
