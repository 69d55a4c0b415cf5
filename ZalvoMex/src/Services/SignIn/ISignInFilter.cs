/*
 * Declares a filter that takes user infos and returns a sequence.
 */
using System.Collections.Generic;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignInFilter
    {
        IEnumerable<ZalvoMex.Models.UserInfo> Filter(IEnumerable<ZalvoMex.Models.UserInfo> userInfos);
    }
}
