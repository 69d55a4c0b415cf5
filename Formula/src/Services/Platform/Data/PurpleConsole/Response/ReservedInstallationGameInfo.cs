namespace Formula.Services.Platform.Data.PurpleConsole.Response
{
    /// <summary>
    /// A game reserved for installation.
    /// </summary>
    public class ReservedInstallationGameInfo
    {
        public string AppGroupCode { get; set; }

        public bool IsCompleted { get; set; }
    }
}
