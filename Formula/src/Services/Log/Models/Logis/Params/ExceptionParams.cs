namespace Formula.Services.Log.Models.Logis.Params
{
    /// <summary>
    /// Extra parameters sent with an exception when it is logged.
    /// </summary>
    public class ExceptionParams
    {
    }
}
