namespace Formula.Services.Platform.Data.Character
{
    /// <summary>
    /// Character of a game user.
    /// </summary>
    public class GameCharacterData
    {
        public string CharacterId { get; set; }

        public string Name { get; set; }
    }
}
