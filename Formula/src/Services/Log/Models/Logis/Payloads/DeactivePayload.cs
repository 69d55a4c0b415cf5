namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the launcher shut-down logs; it carries only its key.
    /// </summary>
    public class DeactivePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
    }
}
