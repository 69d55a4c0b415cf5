/*
 * Names three kinds of step in automatic sign-in.
 */
namespace ZalvoMex.Services.SignIn
{
    public enum AutoSignInStepType
    {
        Session,
        Restart,
        Token
    }
}
