namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the module run and update logs.
    /// </summary>
    public class ModulePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string PurpleBoxParameter { get; set; }
        public string GameId { get; set; }
        public bool IsForce { get; set; }
        public string ModuleExecuteOption { get; set; }
    }
}
