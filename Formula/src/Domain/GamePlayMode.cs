namespace Formula.Domain
{
    /// <summary>
    /// Mode a game is played in.
    /// </summary>
    public enum GamePlayMode
    {
    }
}
