namespace Formula.Updaters.Data
{
    /// <summary>
    /// How a game is executed.
    /// </summary>
    public class GameExecutionInfo
    {
        public string ExeFileName { get; set; }

        public string ExeArgument { get; set; }

        public string GameArgument { get; set; }

        public string GameLanguagePack { get; set; }

        public uint ExeEnableFlag { get; set; }
    }
}
