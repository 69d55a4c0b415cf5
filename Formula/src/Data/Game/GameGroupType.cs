namespace Formula.Data.Game
{
    /// <summary>
    /// Kind of a game group.
    /// </summary>
    public enum GameGroupType
    {
        Live,
        Development,
    }
}
