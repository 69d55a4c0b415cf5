namespace ZalvoMex.Managers.Purple.Cdp.Response
{
    /// <summary>
    /// One place in the order of the user's games: the game group, by its code family.
    /// </summary>
    public class PurchaseGameOrder
    {
        public string CodeFamily { get; set; }
    }
}
