namespace Formula.Data.Modules
{
    /// <summary>
    /// Modules the launcher runs.
    /// </summary>
    public enum ModulePods
    {
        PurpleZone,
        PurpleBox,
        PurpleOn,
        CALVENIX,
        PurpleMobile,
        PurpleAdb,
        PurpleNote,
    }
}
