namespace Formula.View.Core
{
    /// <summary>
    /// Navigates between the launcher's views. No member of it is called yet.
    /// </summary>
    public interface INavigateService
    {
    }
}
