namespace Formula.Infrastructure.LogD.Enums
{
    /// <summary>
    /// The button a logged entity was reached through.
    /// </summary>
    public enum EntityButtonType
    {
        None,
        Unknown,
    }
}
