namespace ZalvoMex.Handlers
{
    /// <summary>
    /// The shared memory a started game reads its launcher's values from.
    /// </summary>
    public interface ISharedMemoryHandler
    {
    }
}
