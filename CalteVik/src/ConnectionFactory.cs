using CalteVik.Stomp;

namespace CalteVik
{
    /// <summary>
    /// コネクションを生成する
    /// </summary>
    public static class ConnectionFactory
    {
        /// <summary>
        /// コネクションを生成する
        /// </summary>
        public static IConnection Create()
        {
            // Each call returns a fresh, unconnected instance; ConnectAsync must be called with a
            // config before use.
            return new Connection();
        }
    }
}
