namespace Formula.View.Core
{
    /// <summary>
    /// Tells the views that the display language changed. No member of it is called yet.
    /// </summary>
    public class LanguageChangedHandler
    {
    }
}
