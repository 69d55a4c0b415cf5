/*
 * Declares four account operations; the result CreateMultiAccounts builds is what
 * SendAccountsToProxy takes.
 */
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnAccountSyncService
    {
        void UpdateGameUserInfo();
        MultiAccountsResult CreateMultiAccounts();
        void SendAccountsToServer();
        void SendAccountsToProxy(MultiAccountsResult accounts);
    }
}
