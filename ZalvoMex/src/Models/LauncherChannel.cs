/*
 * The two channels a launcher can be on: live and beta.
 */
namespace ZalvoMex.Models
{
    public enum LauncherChannel
    {
        Live,

        Beta
    }
}
