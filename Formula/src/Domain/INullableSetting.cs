namespace Formula.Domain
{
    /// <summary>
    /// A setting whose values may be missing.
    /// </summary>
    public interface INullableSetting
    {
    }
}
