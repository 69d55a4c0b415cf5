namespace Formula.Services.Log.Models.Logis
{
    /// <summary>
    /// The category of a log key; each has one definition, and its log id and name come from the
    /// same-named LogisCategoryType.
    /// </summary>
    public enum LogisDefinitionCategory
    {
        Unknown,
        Active,
        Login,
        Main,
        Update,
        GameUpdate,
        Module,
        PurpleOn,
        Game,
        Deactive,
        ApiGate,
        Error,
        ErrorReport,
        Exception
    }
}
