using Formula.Data.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Gets tokens from the two gates and signs in to them.
    /// </summary>
    public interface ISignInProvider
    {
        /// <summary>
        /// Cligate에 로그인 하기 위해서 사용되는 토큰을 가져옵니다.
        /// </summary>
        /// <returns>Cligate에 로그인 하기 위해서 사용되는 토큰입니다.</returns>
        Task<string> GetTokenFromCliGateAsync();

        /// <summary>
        /// Token used for the API gate sign-in.
        /// </summary>
        Task<string> GetTokenFromApiGateAsync();

        /// <summary>
        /// Cligate에 로그인 합니다.
        /// </summary>
        /// <param name="token">인증 토큰</param>
        /// <returns>로그인 결과입니다.</returns>
        Task<SignInResult> SignInToCliGateAsync(string token, string providerCode = "np");

        /// <summary>
        /// Apigate에 로그인 합니다.
        /// </summary>
        /// <param name="token">인증 토큰</param>
        /// <returns>로그인 결과입니다.</returns>
        Task<SignInResult> SignInToApiGateAsync(string token, bool isStaySignedIn);
        /// <summary>
        /// Session-based sign-in for a stored user session.
        /// </summary>
        Task<SessionSecretSignInResult> SignInToApiGateAsync(string userId, ZalvoMex.Models.UserSession userSession);

        /// <summary>
        /// 진행중인 로그인 요청을 취소합니다.
        /// </summary>
        void CancelSignIn();
    }
}
