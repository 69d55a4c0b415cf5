/*
 * Kind of target an update center entry refers to.
 */
namespace ZalvoMex.Services.UpdateCenter
{
    public enum UpdateTargetType
    {
        Purple,

        Game,

        Module
    }
}
