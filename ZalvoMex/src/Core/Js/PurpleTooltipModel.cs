namespace ZalvoMex.Core.Js
{
    /// <summary>
    /// The tooltip model that ToolTipViewModel holds. The files name none of its members.
    /// </summary>
    public class PurpleTooltipModel
    {
    }
}
