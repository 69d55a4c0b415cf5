/*
 * Holds the fields of an automatic sign-in: exception, market type, company code, country code and
 * auto-login text.
 */
using System;
using Formula.Domain;

namespace ZalvoMex.Messages
{
    public class AutoSignInMessage
    {
        private Exception _exception;
        private AccountMarketType _accountMarketType;
        private CompanyCode _companyCode;
        private string _accountCountryCode = null;
        private string _autoLogin = null;

    }
}
