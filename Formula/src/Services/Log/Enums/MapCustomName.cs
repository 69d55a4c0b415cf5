namespace Formula.Services.Log.Enums
{
    /// <summary>
    /// Name of a custom MAP log.
    /// </summary>
    public enum MapCustomName
    {
    }
}
