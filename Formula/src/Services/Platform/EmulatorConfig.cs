namespace Formula.Services.Platform
{
    /// <summary>
    /// The setting item of an emulator, which a launcher running on one (a cloud PC) is given.
    /// </summary>
    public static class EmulatorConfig
    {
        public const string Key = "EmulatorConfig";
    }
}
