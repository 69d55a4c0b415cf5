namespace Formula.Core.Handlers
{
    /// <summary>
    /// Handles a change of one setting property.
    /// </summary>
    public interface IPropertyHandler
    {
    }
}
