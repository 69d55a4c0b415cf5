namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Internet cafe multi-charge state of a game.
    /// </summary>
    public class InternetCafeMultiChargeInfo
    {
        public string AppGroupCode { get; set; }

        public bool IsCharge { get; set; }
    }
}
