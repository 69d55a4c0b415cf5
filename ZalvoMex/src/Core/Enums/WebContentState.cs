/*
 * States of web content: validity, loading progress, or a timeout.
 */
namespace ZalvoMex.Core.Enums
{
    public enum WebContentState
    {
        Valid,
        Invalid,
        Loading,
        Loaded,
        Timeout,
    }
}
