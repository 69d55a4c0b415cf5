namespace Formula.Data.Game
{
    /// <summary>
    /// Games the launcher knows by pod.
    /// </summary>
    public enum GamePods
    {
    }
}
