/*
 * Shell phases in declared order: splash, sign-in, main, guide, logout.
 */
namespace ZalvoMex.Core.Enums
{
    public enum AppShellPhase
    {
        Splash,
        SignIn,
        Main,
        Guide,
        Logout,
    }
}
