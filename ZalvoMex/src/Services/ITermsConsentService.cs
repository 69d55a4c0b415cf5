using Formula.Services.Platform.Data;
using ZalvoMex.Services.SignIn;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Shows terms to a user for an app group when needed, with optional confirm, cancel and pass
    /// callbacks, and updates consent for the given terms ids.
    /// </summary>
    public interface ITermsConsentService
    {
        Task ShowTermsIfNeedAsync(IPurpleUser user, TermsType termsType, string appGroupCode, Action confirmHandler = null, Action cancelHandler = null, Action passHandler = null);

        Task<bool> UpdateConsentAsync(string appGroupCode, IEnumerable<string> targetTermsIds);
    }
}
