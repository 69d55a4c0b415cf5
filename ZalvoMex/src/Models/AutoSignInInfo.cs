/*
 * Holds a company code, a user id and token sign-in info for automatic sign-in.
 */
using Formula.Domain;

namespace ZalvoMex.Models
{
    public class AutoSignInInfo
    {
        private readonly CompanyCode _companyCode;
        private readonly string _userId = null;
        private readonly TokenSignInInfo _tokenSignInInfo = null;
    }
}
