/*
 * Turns a platform login into the user info the launcher keeps, with an optional parent and a
 * stay-signed-in flag.
 */
using ZalvoMex.Models;
using Formula.Domain;
using Formula.Services.Platform.Data.Login;

namespace ZalvoMex.Services.SignIn
{
    public interface IUserInfoFactory
    {
        UserInfo Create(LoginResult loginResult, string parentGuid = null, bool isStaySignedIn = false);
    }
}
