namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Game character API.
    /// </summary>
    public interface IGameCharacterDataService
    {
    }
}
