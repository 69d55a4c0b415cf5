namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Internet cafe the PC belongs to, as the API returns it.
    /// </summary>
    public class InternetCafeResult
    {
        public bool IsInternetCafe { get; set; }

        public string InternetCafeId { get; set; }
    }
}
