using Formula.Services.Platform.Data.Login;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Makes the user record of a sign-in from the platform's login result.
    /// </summary>
    public class UserInfoFactory : IUserInfoFactory
    {
        /// <summary>
        /// The record holds no parent or stay-signed-in flag: the sub-user's parent and the saved
        /// session are kept by the user services.
        /// </summary>
        public UserInfo Create(LoginResult loginResult, string parentGuid = null, bool isStaySignedIn = false) =>
            new UserInfo(loginResult.UserId, loginResult.Nickname, loginResult.Country, loginResult.Age);
    }
}
