/*
 * Kinds of exit; None, being 0, is the default, and the others restart or reinstall.
 */
namespace ZalvoMex.Core.Enums
{
    public enum ExitType
    {
        None,
        Restart,
        RestartWithSignIn,
        Reinstall,
    }
}
