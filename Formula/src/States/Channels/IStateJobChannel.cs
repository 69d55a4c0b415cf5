namespace Formula.States.Channels
{
    /// <summary>
    /// A channel state jobs run in.
    /// </summary>
    public interface IStateJobChannel
    {
    }
}
