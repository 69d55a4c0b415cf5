namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Special tooltip content.
    /// </summary>
    public class SpecialTooltipItem
    {
    }
}
