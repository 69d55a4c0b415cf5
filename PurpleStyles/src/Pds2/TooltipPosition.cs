/*
 * Lists tooltip placements relative to a target, with None last at value 4.
 */
namespace PurpleStyles.Pds2
{
    public enum TooltipPosition
    {
        Left = 0,
        Right,
        Top,
        Bottom,
        None
    }
}
