namespace Formula.Data.Models
{
    /// <summary>
    /// The game data kept for one game id (IPurpleDataManager.GetGame).
    /// </summary>
    public class Game
    {
    }
}
