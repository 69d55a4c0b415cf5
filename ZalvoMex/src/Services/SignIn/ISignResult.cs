/*
 * Common success flag of the sign-in, web sign-in and sign-up results.
 */
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignResult : IResult
    {
        bool IsSuccess { get; }
    }
}
