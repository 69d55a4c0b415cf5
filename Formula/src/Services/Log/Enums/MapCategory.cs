namespace Formula.Services.Log.Enums
{
    /// <summary>
    /// Category of a custom MAP log.
    /// </summary>
    public enum MapCategory
    {
    }
}
