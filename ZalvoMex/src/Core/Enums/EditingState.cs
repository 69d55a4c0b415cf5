/*
 * Three editing states; Normal, being 0, is the default.
 */
namespace ZalvoMex.Core.Enums
{
    public enum EditingState
    {
        Normal,
        Edit,
        Error,
    }
}
