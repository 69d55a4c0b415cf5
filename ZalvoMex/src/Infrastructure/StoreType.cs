namespace ZalvoMex.Infrastructure
{
    /// <summary>
    /// A store the launcher can be started from; such a start carries the store's flag on the
    /// command line.
    /// </summary>
    public sealed class StoreType
    {
        public static readonly StoreType MicrosoftStore = new StoreType("--microsoft-store");
        public static readonly StoreType InternetCafeStore = new StoreType("--internet-cafe-store");

        private StoreType(string storeParameter)
        {
            StoreParameter = storeParameter;
        }

        public string StoreParameter { get; }
    }
}
