namespace Formula.View.Core.Extensions
{
    /// <summary>
    /// Helpers of toggle buttons. No member of it is called yet.
    /// </summary>
    public static class ToggleButtonExtensions
    {
    }
}
