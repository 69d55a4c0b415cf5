namespace Formula.Services.Log.Models.Logis.Params
{
    /// <summary>
    /// An exception that carries extra parameters for its log record.
    /// </summary>
    public interface IExceptionParam
    {
    }
}
