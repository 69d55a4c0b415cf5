namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Coin balance of a currency group.
    /// </summary>
    public class CoinBalanceInfo
    {
        public int CurrencyGroupId { get; set; }

        public long Balance { get; set; }
    }
}
