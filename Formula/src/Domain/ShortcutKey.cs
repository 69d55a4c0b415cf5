namespace Formula.Domain
{
    /// <summary>
    /// A keyboard shortcut.
    /// </summary>
    public class ShortcutKey
    {
    }
}
