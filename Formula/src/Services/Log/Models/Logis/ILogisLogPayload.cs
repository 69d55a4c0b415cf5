namespace Formula.Services.Log.Models.Logis
{
    /// <summary>
    /// A typed log payload; its key picks the category definition that maps it into a log record.
    /// </summary>
    public interface ILogisLogPayload
    {
        LogisLogKeys Key { get; }
    }
}
