namespace ZalvoMex.Core.DataAccess.Contents
{
    /// <summary>
    /// The special tooltip, as the launcher content gives it.
    /// </summary>
    public class SpecialTooltipContentInfo
    {
    }
}
